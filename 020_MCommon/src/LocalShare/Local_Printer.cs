/*
 * Plain data holder for one printer's reported attributes: its name, device, driver and share
 * names, plus nullable flags for default, local, network and shared that may be left unset.
 */
namespace MCommon.LocalShare
{
    public class Local_Printer
    { 
        #region Atributes

        public bool? _DefaultPtrinter { get; set; }      // DefaultPrintertrue  

        public string _DeviceID { get; set; }            // DeviceID":"CutePDF Writer"  

        public string _DriverName { get; set; }          // DriverName":"CutePDF Writer"  

        public bool? _Local { get; set; }                // Local":false

        public bool? _Network { get; set; }              // Network":true  

        public string _Name { get; set; }                // Name":"CutePDF Writer"  

        public bool? _Shared { get; set; }               // Shared":false  

        public string _ShareName { get; set; }           // ShareName":null

        #endregion Atributes
    }
}
