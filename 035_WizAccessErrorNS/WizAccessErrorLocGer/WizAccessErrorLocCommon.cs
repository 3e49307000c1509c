using System.Windows;

namespace WizAccessErrorLocGer
{
    /// <summary>
    /// Dictionary "Common": per code the error message and the numbers of its images and status
    /// picture ("&lt;code&gt;_ErrorMessage", "_ErrorStateImage", "_AccessErrorControlState",
    /// "_ErrorMessageImage"), read by ErrorCodeDataGenerator.
    /// </summary>
    public class WizAccessErrorLocCommon : ResourceDictionary
    {
        public WizAccessErrorLocCommon()
        {
            foreach (string[] row in ErrorCodeTexts.Rows)
            {
                this[row[0] + "_ErrorStateImage"] = int.Parse(row[1]);
                this[row[0] + "_AccessErrorControlState"] = int.Parse(row[2]);
                this[row[0] + "_ErrorMessageImage"] = int.Parse(row[3]);
                this[row[0] + "_ErrorMessage"] = row[4];
            }
            this["H0010_AccessErrorControlState"] = int.Parse(ErrorCodeTexts.H0010AccessErrorControlState);
        }
    }
}
