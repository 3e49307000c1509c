using System.Windows.Documents;
using WizAccessErrorNS.Shared.MView;

namespace WizAccessErrorNS.Shared.View.Helper
{
    /// <summary>
    /// What the solution page shows for one diagnosis code (filled by ErrorCodeDataGenerator from
    /// the language dictionaries).
    /// </summary>
    public class ErrorCodeDataContainer
    {
        public ErrorCodeDataContainer(ErrorCode code)
        {
            ErrorCode = code;
        }

        public ErrorCode ErrorCode { get; private set; }
        public ErrorCode AddiErrorCode { get; set; }

        public string ErrorMessage { get; set; }
        public ErrorMessageImage ErrorMessageImage { get; set; }
        public ErrorStateImage ErrorStateImage { get; set; }
        public AECState AccessErrorControlState { get; set; }

        public string SolutionHeader { get; set; }
        public string SolutionText { get; set; }
        public FlowDocument SolutionDetails { get; set; }

        public string Routermodel { get; set; }
        public string WLANProfileName { get; set; }
        public string RouterLastAuthErrorInfo { get; set; }
        public string RouterLastConnectionError { get; set; }
    }
}
