using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace MVShared.View.Helper
{
    /// <summary>
    /// Holds the two routed commands; a handler higher in the element tree decides how help is
    /// shown, so these fields only identify the command.
    /// </summary>
    public class HelpCMDs
    {
        //Commandtarget zum Ausführen des HilfeCommands für das CHM HelpFile
        //auf dem Wert uint der HelpTopic bzw. CHMHelpEnum Enumeration wird der Befehl ausgewertet als auch auf der Dialogresource namens Help
        public static readonly RoutedCommand VMCHMHelpCMD = new RoutedCommand("VMCHMHelpCMD",typeof(HelpCMDs));

        /// <summary>
        /// Its parameter is expected to be a VMOverlayHelpCMDParameter carrying the topic and the
        /// control to anchor the popup to.
        /// </summary>
        public static readonly RoutedCommand VMOverlayHelpCMD= new RoutedCommand("VMOverlayHelpCMD", typeof(HelpCMDs));
    }

    
    /// <summary>
    /// Klasse stellt die CMD-Parameter bereit mit denen ein HelpOverlayWindow angezeigt werden kann
    /// </summary>
    public class VMOverlayHelpCMDParameter:DependencyObject
    {
        public OverlayHelpTopic OverlayHelpTopic { get; set; }
        public UIElement PlacementTarget { get; set; } 
        public object PageID { get; set; }

        /// <summary>
        /// Returns only the topic name, so PlacementTarget and PageID do not appear in logs or
        /// debug output.
        /// </summary>
        public override string ToString()
        {
            return ("" + OverlayHelpTopic);
        }
    }

    
    /// <summary>
    /// ProvideValue() gibt ein VMOverlayHelpCMDParameter zurück, in welchem das Placementtarget auf das UIElement gesetzt wird, an dem die VMOverlayHelpCMDParameterExt verwendet wird.
    /// </summary>
    public class VMOverlayHelpCMDParameterExt : MarkupExtension
    {
        public OverlayHelpTopic OverlayHelpTopic { get; set; }
        public object PageID { get; set; }

        /// <summary>
        /// Runs once per XAML usage, so each element that uses the extension gets its own parameter
        /// object pointing at itself.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            UIElement placementTarget = null;
            var pv = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            // The target service can be missing, and the target can be a non-UIElement such as a
            // setter; PlacementTarget then stays null.
            if (pv != null)
            {
                var dob = pv.TargetObject as DependencyObject;
                placementTarget = dob as UIElement;
            }
            
            return new VMOverlayHelpCMDParameter() { OverlayHelpTopic = OverlayHelpTopic , PlacementTarget=placementTarget, PageID=PageID};
        }
    }

    /// <summary>
    /// Klasse stellt die CMD-Parameter bereit mit denen ein HelpFile-Fenster aufgerufen werden kann
    /// </summary>
    public class VMCHMHelpCMDParameter
    {
        public uint? TargetHelpTopic { get; set; }
 
        public override string ToString()
        {
            return "TargetHelpTopic:"+TargetHelpTopic;
        }
    }

    /// <summary>
    /// Copies TargetHelpTopic unchanged; a null topic leaves it to the command handler to decide
    /// which page to open.
    /// </summary>
    public class VMCHMHelpCMDParameterExt:MarkupExtension
    {
        public uint? TargetHelpTopic { get; set; }
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            
            return new VMCHMHelpCMDParameter() { TargetHelpTopic=TargetHelpTopic };
        }
    }

}
