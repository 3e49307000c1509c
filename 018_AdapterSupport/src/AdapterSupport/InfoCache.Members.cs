using System;
using Welvetro.MInfraIS2.Info;

namespace AdapterSupport
{
    internal sealed partial class InfoCache
    {
        /// <summary>
        /// The device id of the adapter with the given system (wmi) or object guid; null if none.
        /// </summary>
        internal string FindAdapterDeviceID(Guid guid)
        {
            if (this.disposed)
                return null;
            CMIOB_Adapter adapter = Find(this.database.GetCMIOB_AdapterList(), a => a.wmiGUID == guid || a.ID == guid);
            return adapter != null ? adapter.DeviceID : null;
        }

        private static T0 Find<T0>(T0[] list, InfoPredicate<T0> predicate) where T0 : CMIOB_BaseOb
        {
            foreach (T0 item in list ?? new T0[0])
            {
                if (predicate(item))
                    return item;
            }
            return null;
        }
    }
}
