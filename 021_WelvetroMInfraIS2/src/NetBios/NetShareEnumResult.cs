/*
 * Records the result of a share enumeration against one target: the shares found, the target's IP
 * and UNC, the info level, and the time the result was built. ToString lays these out as a
 * multi-line text block for logging.
 */
namespace Welvetro.MInfraIS2.NetBios
{
    using System;
    using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;

    /// <summary>
    /// holds results of NetShareEnum
    /// </summary>
	[DataContract]
	public sealed class NetShareEnumResult
    {
        /// <summary>
        /// share infos
        /// </summary>
		[DataMember(Order=1)]
		public ShareInfo[] shareInfos;
        /// <summary>
        /// ip of requested target
        /// </summary>
		[DataMember(Order=2)]
        public IPAddress IP;
        /// <summary>
        /// UNC of requested target
        /// </summary>
		private string _unc;
        /// <summary>
        /// time of request
        /// </summary>
		private DateTime _timeStamp;
        /// <summary>
        /// level of share info
        /// </summary>
		[DataMember(Order=5)]
		public NetShareEnumLevel Level;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="infos"></param>
        /// <param name="Target"></param>
        /// <param name="TargetUnc"></param>
        /// <param name="level"></param>
		public NetShareEnumResult(ShareInfo[] infos, IPAddress Target, string TargetUnc, NetShareEnumLevel level)
		{
			this.shareInfos = infos;
			this.IP = Target;
			this.UNC = TargetUnc;
			// The stamp is taken when this object is constructed, in local time rather than UTC.
			this.TimeStamp = System.DateTime.Now;
			this.Level = level;
		}

		/// <summary>
		/// UNC and TimeStamp get Orders 3 and 4 through properties, so on the wire they sit between
		/// the IP field and the Level field.
		/// </summary>
		[DataMember(Order=3)]
		public string UNC { get { return this._unc; } set { this._unc = value; } }
		[DataMember(Order=4)]
		public DateTime TimeStamp { get { return this._timeStamp; } set { this._timeStamp = value; } }

		public override string ToString()
		{
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            string strReturn = "";

            builder.Append("NetShareEnumResult: IP: ");
            builder.Append(this.IP);
            builder.Append("   UNC: ");
            builder.Append(this.UNC);

            // Each share goes on its own line, indented by two tabs, followed by one closing line
            // break. A null array skips this block, and an empty array adds only the break. Level
            // is never printed.
            if (this.shareInfos != null)
            {
                foreach (ShareInfo sh in this.shareInfos)
                {
                    builder.Append(Environment.NewLine);
                    builder.Append("\t\t");
                    builder.Append(sh.ToString());
                }
                builder.Append(Environment.NewLine);
            }
            builder.Append("      Timestamp: ");
            builder.Append(this.TimeStamp);
            strReturn = builder.ToString();

			return strReturn;
		}
    }
}
