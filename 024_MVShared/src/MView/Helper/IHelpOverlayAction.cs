/*
 * Actions a help overlay can ask for: open a help topic given as a HelpTopic value, or open a URL
 * string.
 */
namespace MVShared.MView.Helper
{
   
    public interface IHelpOverlayAction
    {
        void OverlayHelpActionOpenCHM(MVShared.View.Helper.HelpTopic helpTopic);
        void OverlayHelpActionOpenURL(string url);
    }
}
