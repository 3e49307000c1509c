/*
 * Records the outcome of one dial attempt and renders it as a one-line summary. The engine type is
 * fixed at construction. Result codes, status flags, handle and connection details are filled in
 * afterwards through public properties and fields. ToString reads the engine type to pick which of
 * the three engine-specific codes to print.
 */
using System;
using System.Text;
using Welvetro.MSystemHlp.OS;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.Ras;
using Welvetro.MSystemHlp.WLAN;

namespace MCommon.Dialer
{
    public class DialResult
    {
        /// <summary>
        /// Readonly, so a result keeps its engine after construction, which ToString relies on.
        /// </summary>
        public readonly DialerEngineType Type;

        public DialResult(DialerEngineType Type)
        {
            this.Type = Type;
        }

        public RasError RasResult { get; set; }
        public SystemErrorCodes WLanResult { get; set; }
        public WLANERRES TalvoZoHSResult { get; set; }
        public SystemErrorCodes error;

        public WlanReasonCode WLanDialReason;

        public bool IsDialFinished { get; set; }

        public bool HasDialError { get; set; }
        public DialError DialError;
        public IntPtr DialingHandle { get; set; }

        public MACAddress ConnectedWLanBssid { get; set; }

        public string DeviceID { get; set; }
        public string DeviceName { get; set; }
        public string WLanName { get; set; }

        public int DialRequestReferer { get; set; }

        /// <summary>
        /// The output shape is Type-#Referer-DialError:EngineCode e:error fin:bool err:bool, so a
        /// Ras result with referer 7 begins "Ras-#7-".
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Type.ToString());
            sb.Append("-#");
            sb.Append(DialRequestReferer.ToString());
            sb.Append("-");
            sb.Append(DialError.ToString());
            sb.Append(":");
            // Only the code matching Type is appended. A Type value without a case appends nothing
            // after the colon, and the text continues straight with " e:".
            switch (Type)
            {
                case DialerEngineType.Ras:
                    sb.Append(RasResult.ToString());
                    break;
                case DialerEngineType.WLanHS:
                    sb.Append(WLanResult.ToString());
                    break;

                case DialerEngineType.TalvoZoHS:
                    sb.Append(TalvoZoHSResult.ToString());
                    break;

                case DialerEngineType.invalid:
                    sb.Append("<invalid>");
                    break;
            }

            sb.Append(" e:");
            sb.Append(error.ToString());

            sb.Append(" fin:");
            sb.Append(IsDialFinished.ToString());

            sb.Append(" err:");
            sb.Append(HasDialError.ToString());

            return sb.ToString();
        }
        
    }
}
