using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using MVShared.MView.BaseClasses;
using MVShared.MView.DatabindingHelper;
using MVShared.View.Controls;
using WizAccessErrorNS.Shared.MView;
using WizAccessErrorNS.Shared.View.Helper;

namespace WizAccessErrorNS.PageSolution
{
    /// <summary>
    /// View model of the solution page: the diagnosis code with its message, solution and status
    /// picture, and the fix actions of VMLPageSolution (one routed command, the action's method
    /// name as parameter; only the actions that fit the code are shown).
    /// </summary>
    public class VMPageSolution : VMPageBase
    {
        public VMLPageSolution vml { get { return GetVML<VMLPageSolution>(); } }

        /// <summary>
        /// Fix action -> the codes (without the A/B/C stage) it is offered for.
        /// </summary>
        private static readonly Dictionary<string, string[]> SolutionActions = new Dictionary<string, string[]>
        {
            { "ActivateNetwAdapter", new[] { "L1000", "L3000", "W1000", "W3000" } },
            { "ActivateDHCP4NetwAdapter", new[] { "L5200", "L6330", "W4000" } },
            { "OpenTcpIpProperties", new[] { "L5200", "L6330", "W4000" } },
            { "ShowGrafic", new[] { "L2000", "L4000", "L7310", "L8000", "L8100", "W2000", "W5220", "W6310", "W7000", "W7100", "H1040" } },
            { "StartRASDialing", new[] { "L6220" } },
            { "StartWizConnCnfNewDSL", new[] { "L6210" } },
            { "StartWLANDialing", new[] { "W5310", "W5330" } },
            { "StartWizConnCnfNewWLAN", new[] { "W5320" } },
            { "StartWizConnCnfNew", new[] { "L7200", "W6200" } },
            { "OpenGatewayWebUI", new[] { "L8110", "L8200", "L9100", "L9310", "L9410", "L9420", "L9421", "L9423",
                "W7110", "W7200", "W8100", "W8310", "W8410", "W8420", "W8421", "W8423",
                "H1045", "H1050", "H1052", "H1100", "H1110", "H9100", "H9310", "H9410", "H9420", "H9421", "H9423" } },
            { "StartAAK", new[] { "L9100", "L9410", "L9422", "W8100", "W8410", "W8422", "H9100", "H9410", "H9422" } },
            { "OpenLTE_Verfuegbarkeit_UI", new[] { "H1020", "H1025", "H1120" } },
            { "OpenLTE_Sender_Map_UI", new[] { "H1020", "H1120" } },
        };

        public static readonly RoutedCommand CMDSolutionAction = new RoutedCommand("CMDSolutionAction", typeof(VMPageSolution));
        public CommandBinding BindingCMDSolutionAction { get; private set; }

        public MViewType<string> ErrorCode { get; set; }
        public MViewType<string> ErrorMessage { get; set; }
        public MViewType<ErrorMessageImage> ErrorMessageImage { get; set; }
        public MViewType<ErrorStateImage> ErrorStateImage { get; set; }
        public MViewType<string> SolutionHeader { get; set; }
        public MViewType<string> SolutionText { get; set; }
        public MViewType<FlowDocument> SolutionDetails { get; set; }
        public MViewType<string> RouterLastAuthErrorInfo { get; set; }
        public MViewType<VMDAccessErrorControl> AccessErrorControl { get; set; }
        public MViewType<Dictionary<string, Visibility>> ActionVisibility { get; set; }

        private bool _wlan;

        public VMPageSolution()
        {
            ErrorCode = new MViewType<string>();
            ErrorMessage = new MViewType<string>();
            ErrorMessageImage = new MViewType<ErrorMessageImage>();
            ErrorStateImage = new MViewType<ErrorStateImage>();
            SolutionHeader = new MViewType<string>();
            SolutionText = new MViewType<string>();
            SolutionDetails = new MViewType<FlowDocument>();
            RouterLastAuthErrorInfo = new MViewType<string>();
            AccessErrorControl = new MViewType<VMDAccessErrorControl>();
            ActionVisibility = new MViewType<Dictionary<string, Visibility>>(ActionVisibilities(null));
            BindingCMDSolutionAction = new CommandBinding(CMDSolutionAction);
            BindingCMDSolutionAction.Executed += new ExecutedRoutedEventHandler(BindingCMDSolutionAction_Executed);
        }

        /// <summary>
        /// Shows the data of one diagnosis code; wlan picks the WLAN texts of the status picture
        /// and the WLAN wiring picture.
        /// </summary>
        public void SetErrorCodeData(ErrorCodeDataContainer data, bool wlan)
        {
            _wlan = wlan;
            ErrorCode.Value = data.ErrorCode.ToString();
            ErrorMessage.Value = data.ErrorMessage;
            ErrorMessageImage.Value = data.ErrorMessageImage;
            ErrorStateImage.Value = data.ErrorStateImage;
            SolutionHeader.Value = data.SolutionHeader;
            SolutionText.Value = data.SolutionText;
            SolutionDetails.Value = data.SolutionDetails;
            RouterLastAuthErrorInfo.Value = data.RouterLastAuthErrorInfo;
            AccessErrorControl.Value = AccessErrorControlDataGenerator.GenerateData(data.AccessErrorControlState, wlan);
            ActionVisibility.Value = ActionVisibilities(data.ErrorCode.ToString().TrimEnd('A', 'B', 'C'));
        }

        private static Dictionary<string, Visibility> ActionVisibilities(string codeWithoutStage)
        {
            Dictionary<string, Visibility> visibilities = new Dictionary<string, Visibility>();
            foreach (KeyValuePair<string, string[]> action in SolutionActions)
            {
                visibilities[action.Key] = Array.IndexOf(action.Value, codeWithoutStage) >= 0 ? Visibility.Visible : Visibility.Collapsed;
            }
            return visibilities;
        }

        private void BindingCMDSolutionAction_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (vml == null)
            {
                return;
            }
            switch (e.Parameter as string)
            {
                case "ActivateNetwAdapter": vml.ActivateNetwAdapter(); break;
                case "ActivateDHCP4NetwAdapter": vml.ActivateDHCP4NetwAdapter(); break;
                case "OpenTcpIpProperties": vml.OpenTcpIpProperties(); break;
                case "ShowGrafic": vml.ShowGrafic(_wlan); break;
                case "StartRASDialing": vml.StartRASDialing(); break;
                case "StartWizConnCnfNewDSL": vml.StartWizConnCnfNewDSL(); break;
                case "StartWLANDialing": vml.StartWLANDialing(); break;
                case "StartWizConnCnfNewWLAN": vml.StartWizConnCnfNewWLAN(); break;
                case "StartWizConnCnfNew": vml.StartWizConnCnfNew(); break;
                case "OpenGatewayWebUI": vml.OpenGatewayWebUI(); break;
                case "StartAAK": vml.StartAAK(); break;
                case "OpenLTE_Verfuegbarkeit_UI": vml.OpenLTE_Verfuegbarkeit_UI(); break;
                case "OpenLTE_Sender_Map_UI": vml.OpenLTE_Sender_Map_UI(); break;
                case "BtnBacktoResult": vml.BtnBacktoResult(); break;
            }
        }
    }
}
