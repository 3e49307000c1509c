/*
 * Looks up a page's overlay help content in a language resource manager, shows it in a
 * HelpOverlayWindow and serves that window's two follow-up actions. ShowLocalizedOverlayHelp
 * converts the page ID into a number through the TPageID enum. It then reads three entries keyed
 * by the overlay topic name: the FlowDocument, a "link_" URL and a "helptopic_" CHM topic name,
 * and passes them to ShowOverlayHelp. The window receives this object as its IHelpOverlayAction.
 * Through it, OverlayHelpActionOpenCHM forwards to the main view model's HelpCMD and
 * OverlayHelpActionOpenURL forwards to the app model's browser starter.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using MVShared.Model;
using MVShared.View.Controls;
using System.Windows;
using Welvetro.MInfraIS2.Info;
using MVShared.MView.BaseClasses;
using MVShared.View.Helper;

namespace MVShared.MView.Helper
{
    public class HelperOverlayHelp : IHelpOverlayAction
    {
 
        MVShared.MView.BaseClasses.VMLMainBase _vmlMainBase;
        MVShared.Model.ITAHMAppModelMain _lorravexAppModelMain;
        /// <summary>
        /// These prefixes are prepended to the overlay topic name to form resource keys: for topic
        /// "Foo" the URL is looked up under "link_Foo" and the CHM topic under "helptopic_Foo".
        /// </summary>
        string _linkPrefix = "link_";
        string _helptopicPrefix = "helptopic_";

        public HelperOverlayHelp(MVShared.MView.BaseClasses.VMLMainBase vmlMainBase,MVShared.Model.ITAHMAppModelMain lorravexAppModelMain)
        {
            _vmlMainBase = vmlMainBase;
            _lorravexAppModelMain = lorravexAppModelMain;
        }


        public void OverlayHelpActionOpenCHM(HelpTopic helpTopic)
        {
            // The HelpTopic value is passed on as its numeric value.
            _vmlMainBase.HelpCMD((uint)helpTopic);
        }

        public void OverlayHelpActionOpenURL(string url)
        {
            _lorravexAppModelMain.BrowserStarterWithDialing(url, null);
        }

        /// <summary>
        /// OverlayHelp in lokalisierter Version anzeigen
        /// </summary>
        /// <typeparam name="TPageID"></typeparam>
        /// <param name="cmdPara"></param>
        /// <param name="languageResourceManager"></param>
        public void ShowLocalizedOverlayHelp<TPageID>(VMOverlayHelpCMDParameter cmdPara, ILanguageResourceManager languageResourceManager)
        {
            // PageID liegt als String vor ...
            // ... in nummerischen Wert umwandeln
            int pageIDNumber;
            try
            {
                // Enum.Parse accepts a member name or a numeric string. Any failure ends the call
                // silently and shows no overlay: an unknown name, a TPageID that is not an enum,
                // or an underlying type other than int that makes the unboxing cast throw.
                pageIDNumber = (int)Enum.Parse(typeof(TPageID), cmdPara.PageID.ToString());
            }
            catch (Exception)
            {
                return;
            }

            // Resource-Parameter aus Dictionaries
            FlowDocument flowDocument = null;
            // "as" gives null when the entry is missing or is not a FlowDocument, and that null is
            // handed to the window unchanged; the same applies to linkUrl.
            flowDocument = languageResourceManager.GetRDEntry(pageIDNumber, cmdPara.OverlayHelpTopic.ToString()) as FlowDocument;
            string linkUrl = languageResourceManager.GetRDEntry(pageIDNumber, _linkPrefix + cmdPara.OverlayHelpTopic.ToString()) as string;
            Nullable<HelpTopic> actionHelpTopic = null;

            string helpTopicIdentifierName = null;
            // Enum.Parse throws on a null or unknown name; the empty catch leaves actionHelpTopic
            // null, so the overlay then gets no CHM topic.
            helpTopicIdentifierName = languageResourceManager.GetRDEntry(pageIDNumber, _helptopicPrefix + cmdPara.OverlayHelpTopic.ToString()) as string;
            try
            {
                actionHelpTopic = (HelpTopic)Enum.Parse(typeof(HelpTopic), helpTopicIdentifierName);
            }
            catch (Exception)
            {
            }

            // The more-information button text is a fixed literal and is not taken from the
            // resource manager.
            ShowOverlayHelp(
                flowDocument,
                cmdPara,
                "Weitere Informationen",
                linkUrl,
                actionHelpTopic);
        }

        /// <summary>
        /// Die OverlayHelp über das Fenster abwickeln
        /// </summary>
        /// <param name="flowDocument"></param>
        /// <param name="para"></param>
        /// <param name="moreInformationButtonText"></param>
        /// <param name="actionURL"></param>
        /// <param name="actionHelpTopic"></param>
        private void ShowOverlayHelp(FlowDocument flowDocument, VMOverlayHelpCMDParameter para, string moreInformationButtonText, String actionURL, Nullable<HelpTopic> actionHelpTopic)
        {
            // The window is positioned from the parameter's PlacementTarget and opened with Show,
            // which is non-modal, so this method returns at once.
            HelpOverlayWindow helpWindow = new HelpOverlayWindow(flowDocument, (IHelpOverlayAction)this, moreInformationButtonText, actionURL, actionHelpTopic, para.PlacementTarget);
            helpWindow.Show();
        }
    }
}
