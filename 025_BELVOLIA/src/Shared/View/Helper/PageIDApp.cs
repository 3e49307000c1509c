/*
 * Lists the identifiers by which the application addresses pages, navigation links, result
 * sub-views, the main window, wizard steps and a dialog. Every member has an explicit value
 * grouped into numeric ranges, and several aliases reuse page values.
 */
using System.Windows;
using System.Windows.Controls;
using MVShared.MView;
using BELVOLIA.Shared.View.Helper;



namespace BELVOLIA.Shared.View.Helper
{
    /// <summary>
    /// Page identifications to control the Appl
    /// </summary>
    public enum PageIDApp
    {
        /// <summary>
        /// Navigation links take negative values, which keeps them apart from the page values of 2
        /// and above.
        /// </summary>
        NavTopBack = -5,
        NavTopLink4 = -4,
        NavTopLink3 = -3,
        NavTopLink2 = -2,
        NavTopLink1 = -1,

        /// <summary>
        /// nothing is zero, the default of an unassigned PageIDApp.
        /// </summary>
        nothing = 0,        

        PageConnOverview = 2, 
        NavigLeft = 3, 
        NavigTop = 4, 

        PageCnfConnHomeLAN = 5, 

        PageHotspotSearchConn = 6,
        PageNetworkOverview = 7,

        PageRouterCnfOverview = 10,
                
        PageSystemDiag = 12,
        PageConnTest = 13,
        PageSecure = 14,
        PageFAQ = 15,
        PageInetLinks = 16,
        PageConnCnfNetw2 = 17,
        PageShares = 18,
        PageSettings = 19,
        PageHelpErrorDiag = 20,
        PageStatusCheck = 21,

        PageBandwidthTest = 22,

        /// <summary>
        /// Spellings of the application's calls for the pages above.
        /// </summary>
        Mainview = PageConnOverview,
        /// <summary>
        /// Devices equals PageNetworkOverview, 7, so the two compare equal and a switch may hold
        /// only one of them as a case label.
        /// </summary>
        Devices = PageNetworkOverview,
        Shares = PageShares,
        Settings = PageSettings,

        /// <summary>
        /// Sub-views of pages that have their own texts in the language resources.
        /// </summary>
        ResultPageConnOvrview = 30,
        ResultPageBandwidthTestStart = 31,
        ResultPageBandwidthTestMedium = 32,
        ResultPageBandwidthTestStop = 33,


        WindowMain = 50,

        /// <summary>
        /// Wizard steps run from 101 to 109.
        /// </summary>
        WizConnectionWelcome = 101,
        WizConnectionNew = 102, 
        WizConnectionCnfDialUp = 103, 
        WizConnectionCnfDSL = 104, 
        WizConnectionCnfWLAN = 105, 
        WizConnectionCnfGalraTiaHS = 106, 
        WizConnectionCnfSELROLIAServices = 107, 
        WizConnectionCnfSELROLIALoginData = 108,        

        WizAccessError = 109,

        DlgCommit = 200,
    }   
}
