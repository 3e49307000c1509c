using System.Windows;
using System.Windows.Documents;

namespace WizAccessErrorLocGer
{
    /// <summary>
    /// Dictionary "RD": per code the solution ("&lt;code&gt;_SolutionHeader", "_SolutionText",
    /// "_SolutionImage", "_SolutionDetails" as a FlowDocument), read by ErrorCodeDataGenerator.
    /// </summary>
    public class WizAccessErrorLocRD : ResourceDictionary
    {
        public WizAccessErrorLocRD()
        {
            foreach (string[] row in ErrorCodeTexts.Rows)
            {
                this[row[0] + "_SolutionHeader"] = row[5];
                this[row[0] + "_SolutionText"] = row[6];
                this[row[0] + "_SolutionImage"] = 0;
                this[row[0] + "_SolutionDetails"] = new FlowDocument(new Paragraph(new Run(row[7])));
            }
            this["H0010_SolutionHeader"] = ErrorCodeTexts.H0010SolutionHeader;
            this["H0010_SolutionText"] = ErrorCodeTexts.H0010SolutionText;
        }
    }
}
