using System.Windows;

using MCommon;
using MVShared.MView.BaseClasses;
using MVShared.MView;
using MWindowsFormsHlp;
using Welvetro.MInfraIS2;
using WizConnectionNS.Shared.MView;
using ActiproSoftware.Windows;


namespace  WizConnectionNS.Pages.PageCnfRouterAAKBrowser
{
    /// <summary>
    /// Im VMLPage* befindet sich die (verkappte) Verwaltungslogik.
    /// </summary>
    public class VMLPageCnfRouterAAKBrowser : VMLPageBaseEx<VMPageCnfRouterAAKBrowser, WizConnectionParameter>
    {
        /*
        ** CallBack-Interface
         */
        #region CallBacks

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page erstmalig einmalig aufgerufen wird.
        /// </summary>
        public override void OnInitPage()
        {
            // The base initialisation must run before the page notification.
            base.OnInitPage();

            this.PageCalledOnInitPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die SetActive-Meldung von der PageManag-Komponente kommt.
        /// </summary>
        /// <returns>true, wenn die Änderung zulässig ist.</returns>
        public override bool OnSetActive()
        {
            // Activation is allowed or refused by the shared page logic.
            return this.PageCalledOnSetActive(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page anzeigebereit ist.
        /// </summary>
        public override void OnShowPage()
        {
            this.PageCalledOnShowPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die KillActive-Meldung von der PageManag-Komponente kommt.
        /// </summary>
        /// <returns>true, wenn die Änderung zulässig ist.</returns>
        public override bool OnKillActive()
        {
            // Leaving the page is allowed or refused by the shared page logic.
            return this.PageCalledOnKillActive(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page versteckt wird.
        /// </summary>
        public override void OnHidePage()
        {
            this.PageCalledOnHidePage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn die Page optional Resourcen freigeben muß.
        /// </summary>
        public override void OnCleanupPage()
        {
            this.PageCalledOnCleanupPage(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Zustand der Page hinterfragt wird.
        /// </summary>
        /// <returns>true, wenn die Page den "Modified-Status" hat.</returns>
        public override bool OnQueryIsModified()
        {
            return this.PageCalledOnQueryIsModified(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Abbruch einer Page hinterfragt wird.
        /// Im Fall von false wird der Abbruchbutton gesperrt.
        /// </summary>
        /// <returns>true, wenn der Abbruch der Page zulässig ist.</returns>
        public override bool OnQueryCancel()
        {
            return this.PageCalledOnQueryCancel(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Abbruch der Page erfolgt.
        /// </summary>
        public override void OnCancel()
        {
            this.PageCalledOnCancel(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn der Apply-Vorgang ausgelöst wird.
        /// </summary>
        /// <returns>true, wenn der Apply-Vorgang ausgelöst wird.</returns>
        public override bool OnApply()
        {
            return this.PageCalledOnApply(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, wenn im Dialog der OK-Button gedrückt wurde. Wird nur
        /// gerufen, wenn der zugehörige Dialog die Flag_showOK-Flag gesetzt hat.
        /// </summary>
        public override void OnOK()
        {
            this.PageCalledOnOK(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnNext()
        {
            // Navigation decisions are left entirely to the page manager callbacks.
            return this.PageCalledOnNext(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnBack()
        {
            return this.PageCalledOnBack(this);
        }

        /// <summary>
        /// Wird von der Page-Klasse aufgerufen, bevor die einzeln registrierte Page weitergeschaltet wird.
        /// </summary>
        /// <returns>true, wenn die nächste Page aktiviert werden soll.</returns>
        public override bool OnFinish()
        {
            return this.PageCalledOnFinish(this);
        }

        #endregion
    }
}
