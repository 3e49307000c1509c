/*
 * Defines one routed command shared by the navigation buttons, plus a parameter object that tells
 * the handler which button fired by its NavigBottomBtnID. A markup extension lets XAML create that
 * parameter.
 */
using System;
using System.Windows.Input;
using System.Windows.Markup;

namespace MVShared.View.Helper
{
    public class NavigBottomBtnCMDs
    {
        public static readonly RoutedCommand VMNavigBottomBtnCMD = new RoutedCommand("VMNavigBottomBtnCMD", typeof(NavigBottomBtnCMDs));

    }

    // BEGIN REGION NavigBottomCMDParameter

    public class VMNavigBottomBtnCMDParameter : IComparable
    {
        public NavigBottomBtnID? BtnID { get; set; }


        public override string ToString()
        {
            string str = "BtnID:" + BtnID;
            return str;
        }

        #region IComparable Members

        /// <summary>
        /// Returns 0 when both BtnID values are equal, including when both are null, and 1
        /// otherwise, so it only tests equality and never orders. obj must be a
        /// VMNavigBottomBtnCMDParameter, since the result of the as-cast is used without a check.
        /// </summary>
        public int CompareTo(object obj)
        {
            VMNavigBottomBtnCMDParameter para = obj as VMNavigBottomBtnCMDParameter;
            int ret = 0;

            if (BtnID != para.BtnID)
                ret = 1;

            return ret;
        }
        #endregion
    }

    //	END   REGION NavigBottomCMDParameter

    #region ExtensionMethods

    public class VMNavigBottomBtnCMDParameterExt : MarkupExtension
    {
        public NavigBottomBtnID? BtnID
        {
            get;
            set;
        }

        #region MarkupExtension Members

        /// <summary>
        /// Each evaluation returns a new parameter carrying this extension's BtnID.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            VMNavigBottomBtnCMDParameter p = new VMNavigBottomBtnCMDParameter() { BtnID = this.BtnID };

            return p;

        }

        #endregion

    }

    #endregion ExtensionMethods
}
