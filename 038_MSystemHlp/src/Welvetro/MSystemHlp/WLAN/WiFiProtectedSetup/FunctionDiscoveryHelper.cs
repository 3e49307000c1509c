using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Welvetro.MSystemHlp.WLAN.WiFiProtectedSetup
{
    /// <summary>
    /// Windows Function Discovery (fdProxy) for WPS access points: the COM interfaces the WPS
    /// helpers call, and the events a running query signals.
    /// </summary>
    public static class FunctionDiscoveryHelper
    {
        /// <summary>Category of the Windows Connect Now (WPS) provider.</summary>
        internal const string FCTN_CATEGORY_WCN = "Provider\\Microsoft.Networking.WCN";
        internal const int FD_EVENTID_SEARCHCOMPLETE = 1000;
        internal const int E_PENDING = unchecked((int)0x8000000A);

        internal static readonly Guid CLSID_FunctionDiscovery = new Guid("C72BE2EC-8E90-452c-B29A-AB8FF1C071FC");
        internal static readonly Guid SID_WcnProvider = new Guid("C100BECA-D33A-4a4b-BF23-BBEF4663D017");
        internal static readonly Guid IID_IWCNDevice = new Guid("C100BE9C-D33A-4a4b-BF23-BBEF4663D017");

        internal enum QueryUpdateAction
        {
            QUA_ADD = 0,
            QUA_REMOVE = 1,
            QUA_CHANGE = 2,
        }

        [StructLayout(LayoutKind.Sequential)]
        internal struct PROPERTYKEY
        {
            public Guid fmtid;
            public uint pid;
        }

        /// <summary>The access point's network name (SSID) among an instance's properties.</summary>
        internal static readonly PROPERTYKEY PKEY_WCN_SSID = new PROPERTYKEY { fmtid = new Guid("88190b8b-4684-11da-a26a-0002b3988e81"), pid = 32 };

        [ComImport, Guid("4df99b70-e148-4432-b004-4c9eeb535a5e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IFunctionDiscovery
        {
            [PreserveSig] int GetInstanceCollection([MarshalAs(UnmanagedType.LPWStr)] string pszCategory, [MarshalAs(UnmanagedType.LPWStr)] string pszSubCategory,
                                                    [MarshalAs(UnmanagedType.Bool)] bool fIncludeAllSubCategories, out IFunctionInstanceCollection ppIFunctionInstanceCollection);
            [PreserveSig] int GetInstance([MarshalAs(UnmanagedType.LPWStr)] string pszFunctionInstanceIdentity, out IFunctionInstance ppIFunctionInstance);
            [PreserveSig] int CreateInstanceCollectionQuery([MarshalAs(UnmanagedType.LPWStr)] string pszCategory, [MarshalAs(UnmanagedType.LPWStr)] string pszSubCategory,
                                                            [MarshalAs(UnmanagedType.Bool)] bool fIncludeAllSubCategories, IFunctionDiscoveryNotification pIFunctionDiscoveryNotification,
                                                            IntPtr pfdqcQueryContext, out IFunctionInstanceCollectionQuery ppIFunctionInstanceCollectionQuery);
        }

        [ComImport, Guid("57cc6fd2-c09a-4289-bb72-25f04142058e"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IFunctionInstanceCollectionQuery
        {
            [PreserveSig] int AddQueryConstraint([MarshalAs(UnmanagedType.LPWStr)] string pszConstraintName, [MarshalAs(UnmanagedType.LPWStr)] string pszConstraintValue);
            [PreserveSig] int AddPropertyConstraint(IntPtr key, IntPtr pv, int enumPropertyConstraint);
            [PreserveSig] int Execute(out IFunctionInstanceCollection ppIFunctionInstanceCollection);
        }

        [ComImport, Guid("f0a3d895-855c-42a2-948d-2f97d450ecb1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IFunctionInstanceCollection
        {
            [PreserveSig] int GetCount(out uint pdwCount);
            [PreserveSig] int Get([MarshalAs(UnmanagedType.LPWStr)] string pszInstanceIdentity, out uint pdwIndex, out IFunctionInstance ppIFunctionInstance);
            [PreserveSig] int Item(uint dwIndex, out IFunctionInstance ppIFunctionInstance);
        }

        [ComImport, Guid("33591c10-0bed-4f02-b0ab-1530d5533ee9"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IFunctionInstance
        {
            [PreserveSig] int QueryService(ref Guid guidService, ref Guid riid, [MarshalAs(UnmanagedType.IUnknown)] out object ppvObject);
            [PreserveSig] int GetID(out IntPtr ppszCoMemIdentity);
            [PreserveSig] int GetProviderInstanceID(out IntPtr ppszCoMemProviderInstanceIdentity);
            [PreserveSig] int OpenPropertyStore(int dwStgAccess, out IPropertyStore ppIPropertyStore);
        }

        [ComImport, Guid("886d8eeb-8cf2-4446-8d02-cdba1dbdcf99"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IPropertyStore
        {
            [PreserveSig] int GetCount(out uint cProps);
            [PreserveSig] int GetAt(uint iProp, out PROPERTYKEY pkey);
            [PreserveSig] int GetValue(ref PROPERTYKEY key, [Out] PropVariant pv);
        }

        [ComImport, Guid("5f6c1ba8-5330-422e-a368-572b244d3f87"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        internal interface IFunctionDiscoveryNotification
        {
            [PreserveSig] int OnUpdate(QueryUpdateAction enumQueryUpdateAction, ulong fdqcQueryContext, IFunctionInstance pIFunctionInstance);
            [PreserveSig] int OnError(int hr, ulong fdqcQueryContext, [MarshalAs(UnmanagedType.LPWStr)] string pszProvider);
            [PreserveSig] int OnEvent(uint dwEventID, ulong fdqcQueryContext, [MarshalAs(UnmanagedType.LPWStr)] string pszProvider);
        }

        /// <summary>A PROPVARIANT holding a string (VT_LPWSTR), as read from a property store.</summary>
        [StructLayout(LayoutKind.Sequential)]
        internal class PropVariant
        {
            public ushort vt;
            public ushort reserved1;
            public ushort reserved2;
            public ushort reserved3;
            public IntPtr value;
            public IntPtr value2;

            public string StringValue
            {
                get { return vt == 31 && value != IntPtr.Zero ? Marshal.PtrToStringUni(value) : null; }
            }
        }

        /// <summary>
        /// The events of a running discovery query: a matching access point found, the search
        /// complete, or an error.
        /// </summary>
        public class DiscoveryNotificationEvents
        {
            internal readonly ManualResetEvent Found = new ManualResetEvent(false);
            internal readonly ManualResetEvent Completed = new ManualResetEvent(false);
            internal readonly ManualResetEvent Failed = new ManualResetEvent(false);

            /// <summary>
            /// Waits until one of the events is signalled; TimeoutException when none is within
            /// the time.
            /// </summary>
            public void WaitOnAny(int milliseconds)
            {
                if (WaitHandle.WaitAny(new WaitHandle[] { Found, Completed, Failed }, milliseconds) == WaitHandle.WaitTimeout)
                {
                    throw new TimeoutException("No discovery result within " + milliseconds + " ms");
                }
            }
        }

        /// <summary>
        /// Reads a string property of a found instance; null when it has none.
        /// </summary>
        internal static string GetStringProperty(IFunctionInstance instance, PROPERTYKEY key)
        {
            IPropertyStore store;
            if (instance.OpenPropertyStore(0, out store) != 0 || store == null)
            {
                return null;
            }
            PropVariant value = new PropVariant();
            try
            {
                return store.GetValue(ref key, value) == 0 ? value.StringValue : null;
            }
            finally
            {
                PropVariantClear(value);
                Marshal.ReleaseComObject(store);
            }
        }

        [DllImport("ole32.dll")]
        private static extern int PropVariantClear([In, Out] PropVariant pvar);
    }
}
