/*
 * Language resource container for the connection wizard. It has one ResourceDictionary property
 * for each wizard page and one for the bottom navigation bar, plus a table from each view-state
 * enum value to the name of the property that belongs to it. The constructor only fills that table
 * and assigns none of the dictionaries. Each of the 30 properties has exactly one entry, so a view
 * state becomes its property name with a single lookup.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using MVShared.MView.Helper;

namespace WizConnectionNS.Shared.View.Helper
{
    public class WizConnectionResourceContainer : BaseLanguageResourceContainer
    {
        /// <summary>
        /// Setters are private, so code outside this class cannot assign these dictionaries with a
        /// normal property set. This class does not assign any of them itself.
        /// </summary>
        public ResourceDictionary PageWelcome { get; private set; }
        public ResourceDictionary PageINetAvailable { get; private set; }
        public ResourceDictionary PageWelcome2 { get; private set; }
        public ResourceDictionary PageINetAvailability { get; private set; }
        public ResourceDictionary PageConnNew { get; private set; }
        public ResourceDictionary PageConnNewManual { get; private set; }
        public ResourceDictionary PageWLANHSList { get; private set; }
        public ResourceDictionary PageCnfWLANProfileHS { get; private set; }
        public ResourceDictionary PageCnfWLANProfileManual { get; private set; }
        public ResourceDictionary PageCheckWLANConnection { get; private set; }
        public ResourceDictionary PageCnfTalvoZoHS { get; private set; }
        public ResourceDictionary PageCnfDialUp { get; private set; }
        public ResourceDictionary PageCnfDSL { get; private set; }
        public ResourceDictionary PageCnfRouterMode { get; private set; }
        public ResourceDictionary PageCnfRouterWLAN { get; private set; }
        public ResourceDictionary PageCnfRouterWLANSwitch { get; private set; }
        public ResourceDictionary PageCnfRouterPwd { get; private set; }
        public ResourceDictionary PageCnfRouterResult { get; private set; }
        public ResourceDictionary PageCnfRouterHint { get; private set; }
        public ResourceDictionary PageCnfRouterWLAN2 { get; private set; }
        public ResourceDictionary PageCnfRouterAAKBrowser { get; private set; }
        public ResourceDictionary PageCnfEMail { get; private set; }
        public ResourceDictionary PageCnfSELROLIAServicesOverview { get; private set; }
        public ResourceDictionary PageCnfSELROLIAServiceMedienCenterLogin { get; private set; }
        public ResourceDictionary PageCnfSELROLIAServiceMeineDiensteLogin { get; private set; }
        public ResourceDictionary PageCnfBandbreitenAnalyseLogin { get; private set; }
        /// <summary>
        /// Not a page: its key in the table is ViewStateCmdButton, not a page state.
        /// </summary>
        public ResourceDictionary NavigBottom { get; private set; }
        public ResourceDictionary PageCnfWLANWPS { get; private set; }
        public ResourceDictionary PageCnfWLANWPSResult { get; private set; }
        public ResourceDictionary PageCnfWLANChannel { get; private set; }

        /// <summary>
        /// Keys are enum values cast to int, so a lookup needs the same cast. Values are property
        /// names written as plain strings, so renaming a property above without changing its string
        /// here breaks the match.
        /// </summary>
        public Dictionary<int, String> Enum2PropNameTranslation;

        /// <summary>
        /// Adding a page means adding both a property above and a line here. A state with no line
        /// here has no property name to look up.
        /// </summary>
        public WizConnectionResourceContainer()
        {

            // Dictionary.Add throws ArgumentException on a repeated key, so two enum members with
            // the same numeric value would make this constructor fail.
            Enum2PropNameTranslation = new Dictionary<int, String>();
            // The order of entries has no effect on lookups.
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfEMail, "PageCnfEMail");
            // Here the enum member and the property name differ: (int)ViewStateEnum.PageWelcome1
            // maps to "PageWelcome", so property names cannot be taken from enum member names.
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageWelcome1, "PageWelcome");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageINetAvailable, "PageINetAvailable");
            // PageWelcome2 and the PageWelcome1 entry therefore lead to two different
            // dictionaries.
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageWelcome2, "PageWelcome2");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageINetAvailability, "PageINetAvailability");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageConnNew, "PageConnNew");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageConnNewManual, "PageConnNewManual");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageWLANHSList, "PageWLANHSList");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfWLANProfileHS, "PageCnfWLANProfileHS");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfWLANProfileManual, "PageCnfWLANProfileManual");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCheckWLANConnection, "PageCheckWLANConnection");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfTalvoZoHS, "PageCnfTalvoZoHS");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfDialUp, "PageCnfDialUp");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfDSL, "PageCnfDSL");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterMode, "PageCnfRouterMode");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterWLAN, "PageCnfRouterWLAN");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterAAKBrowser, "PageCnfRouterAAKBrowser");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfSELROLIAServicesOverview, "PageCnfSELROLIAServicesOverview");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfSELROLIAServiceMedienCenterLogin, "PageCnfSELROLIAServiceMedienCenterLogin");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfSELROLIAServiceMeineDiensteLogin, "PageCnfSELROLIAServiceMeineDiensteLogin");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfBandbreitenAnalyseLogin, "PageCnfBandbreitenAnalyseLogin");
            // PageCnfRouterWLANSwitch is declared right after PageCnfRouterWLAN above but entered
            // here after the service login pages. Only the pairing of key and name matters.
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterWLANSwitch, "PageCnfRouterWLANSwitch");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterPwd, "PageCnfRouterPwd");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterResult, "PageCnfRouterResult");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterHint, "PageCnfRouterHint");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfRouterWLAN2, "PageCnfRouterWLAN2");
            // The command-button view state maps to the NavigBottom dictionary.
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.ViewStateCmdButton, "NavigBottom");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfWLANWPS, "PageCnfWLANWPS");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfWLANWPSResult, "PageCnfWLANWPSResult");
            Enum2PropNameTranslation.Add((int)WizConnectionViewStates.ViewStateEnum.PageCnfWLANChannel, "PageCnfWLANChannel");
        }
    }
}
