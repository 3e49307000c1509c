namespace DlgMisc
{
    /// <summary>
    /// Argument handed to the worker of a DlgTProgress; the range of its progress bar. Callers may
    /// derive from it to pass their own data to the worker.
    /// </summary>
    public class DlgProgressSettings
    {
        public int StartIncValue { get; set; }
        public int EndIncValue { get; set; }

        public DlgProgressSettings()
        {
            StartIncValue = 0;
            EndIncValue = 100;
        }
    }
}
