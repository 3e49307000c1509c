/*
 * Controls a service scan. Callers can set the ScanMode directly or from configuration, trigger a
 * scan, and read the current mode.
 */
namespace MVShared.Model
{
    public interface IServiceScanMode
    {
        void SetScanMode(ScanMode scanMode);
        void SetScanModeFromConfiguration();
        void TriggerScan();
        ScanMode GetScanMode();
    }
}
