using System;
using System.Runtime.InteropServices;
using Welvetro.CommonUtils;

namespace Welvetro.DeskbandUtilities
{
    /// <summary>
    /// Shows and hides the program's deskband in the taskbar through the shell's ITrayDeskBand
    /// (Windows 7 and later). Where the shell object or the deskband is missing every call
    /// answers false.
    /// </summary>
    public class DeskbandUtilitiesShell
    {
        /// <summary>Class id under which the deskband component registers with the shell.</summary>
        public static readonly Guid DeskbandClsid = new Guid("5D1F3B2A-7C41-4E0B-9F3A-3B6E0C1D2A47");

        private static readonly Guid CLSID_TrayDeskBand = new Guid("E6442437-6C68-4f52-94DD-2CFED267EFB9");

        [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("6D67E846-5B9C-4db8-9CBC-DDE12F4254F1")]
        private interface ITrayDeskBand
        {
            [PreserveSig] int ShowDeskBand([In] ref Guid clsid);
            [PreserveSig] int HideDeskBand([In] ref Guid clsid);
            [PreserveSig] int IsDeskBandShown([In] ref Guid clsid);
            [PreserveSig] int DeskBandRegistrationChanged();
        }

        private readonly ITrace _tracer;

        private DeskbandUtilitiesShell(ITrace tracer)
        {
            _tracer = tracer;
        }

        public static DeskbandUtilitiesShell Create(ITrace tracer)
        {
            ParameterTester.TestObjectArgumentsOnNull(tracer);
            return new DeskbandUtilitiesShell(tracer);
        }

        public bool ShowDeskband()
        {
            return Call((tray, clsid) => tray.ShowDeskBand(ref clsid) == 0);
        }

        public bool HideDeskband()
        {
            return Call((tray, clsid) => tray.HideDeskBand(ref clsid) == 0);
        }

        /// <summary>S_OK means shown, S_FALSE hidden.</summary>
        public bool IsDeskbandShown()
        {
            return Call((tray, clsid) => tray.IsDeskBandShown(ref clsid) == 0);
        }

        private bool Call(Func<ITrayDeskBand, Guid, bool> call)
        {
            object tray = null;
            try
            {
                Type t = Type.GetTypeFromCLSID(CLSID_TrayDeskBand, false);
                if (t == null) return false;
                tray = Activator.CreateInstance(t);
                var deskband = tray as ITrayDeskBand;
                return deskband != null && call(deskband, DeskbandClsid);
            }
            catch (Exception e)
            {
                _tracer.Writeline("DeskbandUtilitiesShell: {0}", e.Message);
                return false;
            }
            finally
            {
                if (tray != null && Marshal.IsComObject(tray)) Marshal.ReleaseComObject(tray);
            }
        }
    }
}
