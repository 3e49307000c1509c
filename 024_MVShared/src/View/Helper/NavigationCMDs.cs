/*
 * Declares the two routed commands for page selection and page notification, the parameter objects
 * they carry, and a markup extension that builds a selection parameter inline in XAML. The
 * parameter CompareTo methods report only whether two parameters are equal: 0 when every field
 * matches and 1 otherwise. They never return a negative value, so they give no sort order.
 */
#define DEBUG_CMD

using System;
using System.Windows.Input;

namespace MVShared.View.Helper
{
    public class NavigationCMDs
    {
        public NavigationCMDs()
        {
        }
        /// <summary>
        /// These are static instances because WPF matches a command to its bindings by object
        /// identity; the name and owner type only describe the command.
        /// </summary>
        public static readonly RoutedCommand VMLPageMngCMD = new RoutedCommand("VMLPageMngCMD", typeof(NavigationCMDs));
        public static readonly RoutedCommand VMLPageMngCMDNotifyPage = new RoutedCommand("VMLPageMngCMDNotifyPage", typeof(NavigationCMDs));
    }

    public class VMLPageMngCMDParameter : IComparable
    {
        public int? SourcePage
        {
            get;
            set;
        }
        public int? TargetPage
        {
            get;
            set;
        }
        public bool? KillStack
        {
            get;
            set;
        }
        public override string ToString()
        {
            // Null parts print as empty text: SourcePage 1, no TargetPage and KillStack true give
            // "SourcePage:1 TargetPage: KillStack:True".
            string ret = "SourcePage:" + SourcePage + " TargetPage:" + TargetPage + " KillStack:" + KillStack;
            return ret;
        }

        public int CompareTo(object obj)
        {
            VMLPageMngCMDParameter objAsBase = obj as VMLPageMngCMDParameter;
            if (objAsBase == null)
            {
                return 1;
            }
            int ret = 0;
            // Example: {1, 3, null} compared with {1, 3, false} differs only in KillStack and
            // gives 1.
            if (this.SourcePage != objAsBase.SourcePage || this.SourcePage.HasValue != objAsBase.SourcePage.HasValue
            || this.TargetPage != objAsBase.TargetPage || this.TargetPage.HasValue != objAsBase.TargetPage.HasValue
            || this.KillStack != objAsBase.KillStack || this.KillStack.HasValue != objAsBase.KillStack.HasValue)
            {
                ret = 1;
            }
            return ret;
        }
    }

    public class VMLPageMngCMDNotifyPageParameter : IComparable
    {
        public int? TargetPage
        {
            get;
            set;
        }
        public object Payload
        {
            get;
            set;
        }
        public override string ToString()
        {
            string ret = "TargetPage:" + TargetPage + " Payload:" + Payload;
            return ret;
        }

        public int CompareTo(object obj)
        {
            VMLPageMngCMDNotifyPageParameter objAsBase = obj as VMLPageMngCMDNotifyPageParameter;
            if (objAsBase == null)
            {
                return 1;
            }
            int ret = 0;
            // Payload is compared by reference because it is typed object, so two separately boxed
            // 5s count as different.
            if (this.TargetPage != objAsBase.TargetPage || this.TargetPage.HasValue != objAsBase.TargetPage.HasValue
                || this.Payload != objAsBase.Payload)
            {
                ret = 1;
            }
            return ret;
        }
    }

    /// <summary>
    /// Used for xaml
    /// </summary>
    public class VMLPageMngCMDParameterExt : System.Windows.Markup.MarkupExtension
    {
        public int? SourcePage { get; set; }
        public int? TargetPage { get; set; }
        public bool? KillStack { get; set; }

        /// <summary>
        /// Returns a new parameter on each evaluation, copying the three values set in XAML.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return new VMLPageMngCMDParameter() { SourcePage = this.SourcePage, KillStack = this.KillStack, TargetPage = this.TargetPage };
        }
    }
}
