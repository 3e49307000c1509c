using System;
using System.Collections.Generic;
using System.Management;

namespace MCommon.LocalShare
{
    /// <summary>
    /// The printers installed on this computer, read from WMI (Win32_Printer).
    /// </summary>
    public static class Printer
    {
        /// <summary>
        /// Appends one entry per printer; a failing query adds nothing.
        /// </summary>
        public static void GetLocalPrinter(List<Local_Printer> printers)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(
                    "SELECT Default, DeviceID, DriverName, Local, Network, Name, Shared, ShareName FROM Win32_Printer"))
                {
                    foreach (ManagementObject p in searcher.Get())
                    {
                        printers.Add(new Local_Printer
                        {
                            _DefaultPtrinter = p["Default"] as bool?,
                            _DeviceID = p["DeviceID"] as string,
                            _DriverName = p["DriverName"] as string,
                            _Local = p["Local"] as bool?,
                            _Network = p["Network"] as bool?,
                            _Name = p["Name"] as string,
                            _Shared = p["Shared"] as bool?,
                            _ShareName = p["ShareName"] as string
                        });
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
