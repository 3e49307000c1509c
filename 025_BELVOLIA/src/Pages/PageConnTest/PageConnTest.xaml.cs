using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;


using MVShared.MView;
using Welvetro.MSystemHlp.MNetworkInfo;
using Welvetro.MWindowsFormsHlp;
using INetAvailManager;

using BELVOLIA.Communicate;
using BELVOLIA.Model.Type;
using BELVOLIA.Shared.View;
using BELVOLIA.Shared.View.Helper;
using BELVOLIA.Shared.Model;
using NotificationSystem.Helper;

namespace BELVOLIA.Pages.PageConnTest
{
    /// <summary>
    /// Order gives the implicit values 0, 1, 2; reordering changes any stored or cast integer.
    /// </summary>
    public enum ConnTestAdapterErrorStates { NOTConnected, Disabled,
                                             DHCPDisabled } 

    /// <summary>
    /// Implicit values follow declaration order, and the suffix letters group related header
    /// states.
    /// </summary>
    internal enum ConnectionTestHeader1
    {
        NotYetTested1a,
        Breaked1a,
        Testing1b,        
        TestSuccessful1c,
        TestNOTSuccessful1d,
        AlreadyOnline1e,       
    }

    //Reiehnfolge wichtig beim xaml (folgende Enum wird dort auch verwendet)! Neue am Ende anfuegen
    internal enum ConnectionTestHeader2
    {        
        /// <summary>
        /// Order matters for the XAML, so new members go only at the end; inserting one shifts
        /// every later implicit value.
        /// </summary>
        NoResults10, //1)

        PPPoEOKNoRouter5, //2)
        NoErrorOnline1, //3)
        ErrorNoAdapter2, //4)
        ErrorNoLink3,       

       //--- nur fuer TR64fehler
        ErrorPPPoENoRouter4, //2) 

        ErrorTR64RouterNotConfigured7a,
        ErrorTR64RouterWrongConfigured6,            
        ErrorTR64RouterAAKFailed7b, //Abwicklung Online durchg. nicht moeglich            

        /// <summary>
        /// Also used when the router is unknown.
        /// </summary>
        ErrorPPoEFailedAndTR64RouterFailed9a, //Priofol, auch fuer unknown

       // --- nur fuer Router unknown    
        ErrorPPPoEOKUnknownRouter8, //2)
        ErrorPPoEFailedAndUnknownRouterFailed9b, //Priofol, auch fuer unknown
    }        
}
