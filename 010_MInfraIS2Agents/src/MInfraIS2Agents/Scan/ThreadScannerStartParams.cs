/*
 * Carries the scanner's label, used for its thread name and trace prefix, and the source of its
 * abort, refresh and finish events. Both are fixed at construction.
 */
namespace MInfraIS2Agents.Scan
{
    public class ThreadScannerStartParams
    {
        #region Members

        public readonly string Label;

        public readonly IThreadScannerSignals ScannerSignals;

        #endregion

        #region Constructors

        public ThreadScannerStartParams(string label, IThreadScannerSignals scannerSignals)
        {
            Label = label;
            ScannerSignals = scannerSignals;
        }
        #endregion
    }
}
