/*
 * Minimal view model for the template dialog page. It has no state of its own. Its vml and param
 * properties find the matching page layer and DlgTemplateParameter through the base classes on
 * each access.
 */
using MVShared.MView.BaseClasses;

namespace DlgManagerNS.Pages.PageDlgTemplate
{
    public class VMPageDlgTemplate : VMPageBase
    {
        //--------------------- Felder ------------------------

        #region Felder

        #endregion

        //--------------------- Eigenschaften -----------------
        #region Eigenschaften

        public VMLPageDlgTemplate vml
        {
            get
            {
                return base.GetVML<VMLPageDlgTemplate>();
            }
        }

        public DlgTemplateParameter param
        {
            get
            {
                // Parameters are reached through the page layer, so this depends on vml being
                // resolvable.
                return vml.GetParam<DlgTemplateParameter>();
            }
        }



        #endregion

        //------------------- Konstruktor ---------------------
        #region Konstruktor

        public VMPageDlgTemplate()
            : base()
        {
            bool designTime = MVShared.MView.Helper.HelperDesignTime.IsInDesignTime;
        }

        #endregion

        //--------------------- Methoden ----------------------
        #region Methoden


        #endregion
    }
}
