using MVShared.MView.BaseClasses;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace DlgManagerNS.Pages.PageDlgConnectionStatistics
{
    /// <summary>
    /// Hilfsklasse der Page VMLPageDlgConnectionStatistics.
    /// </summary>
    internal class VMLPageDlgConnectionStatisticsManag : VMLPageManagBase
    {
        /// <summary>
        /// Enthält die Übergabeparameter für diesen Dialog.
        /// </summary>
        private DlgConnectionStatisticsParameter _para = null;

        /// <summary>
        /// CTOR.
        /// </summary>
        public VMLPageDlgConnectionStatisticsManag()
            : base()
        {
        }

        /// <summary>
        /// Erzeugt den Manager, nimmt alle zu managenden Pages auf, zeigt die erste Seite an und gibt die Steuerung an die Seite weiter.
        /// Übernimmt aber auch die anschließende Evaluation des Rückgabewertes der aktiven Seite beim erstmaligen Gebrauch des Dialogmanagers.
        /// Wird hier nur eine Launchpage angezeigt, so kann diese schon die Rückgabe des Dialogs vornehmen.
        /// </summary>
        /// <returns>false = Manager wurde inaktiv geschaltet.</returns>
        public override bool Create()
        {
            // Manager for a single-page dialog: only Close is shown, and Apply, Finish and Cancel
            // all end up in the base Cancel handling.
            bool retVal = false;

            // alle Seiten instantiieren
            VMLPageDlgConnectionStatistics page = new VMLPageDlgConnectionStatistics();
            ((VMLPage2ManagWrapper)page)._PM = this;
            // 20 is the page index that SetActivePage uses below; the two numbers must match.
            AddPage(page, 20);

            // Null when the factory parameter has another type.
            DlgConnectionStatisticsParameter param = _ivmFactory.GetParameter() as DlgConnectionStatisticsParameter;
            _para = param;

            // Buttons einstellen
            ConfigureButtons();

            // Seitenanzeige: Launchpage
            retVal = SetActivePage(20, false);

            return retVal;
        }
        private void ConfigureButtons()
        {
            // Shared parameter object for the three hidden, disabled buttons.
            NavigBottomParameter bParas = new NavigBottomParameter(null, System.Windows.Visibility.Collapsed, false, false, false);
            // Cancel acts as the only visible button and is labelled "Schließen".
            this.OnRealizeBottomButton(NavigBottomBtnID.btnCancel, new NavigBottomParameter("Schließen", System.Windows.Visibility.Visible, true, false, true));
            this.OnRealizeBottomButton(NavigBottomBtnID.btnApply, bParas);
            this.OnRealizeBottomButton(NavigBottomBtnID.btnBack, bParas);
            this.OnRealizeBottomButton(NavigBottomBtnID.btnNext, bParas);
        }
        /// <summary>
        /// Informiert die Seite darüber, dass sie geschlossen werden kann.
        /// </summary>
        /// <returns>false = Manager wurde inaktiv geschaltet.</returns>
        override public bool ImformCmdReqApplyOK()
        {
            // Apply and OK close the dialog like Cancel; this dialog has nothing to save.
            return ImformCmdReqCancel();
        }
        /// <summary>
        /// Informiert die Seite darüber, dass sie geschlossen werden kann.
        /// </summary>
        /// <returns>false = Manager wurde inaktiv geschaltet.</returns>
        override public bool ImformCmdReqCancel()
        {
            return base.ImformCmdReqCancel();
        }
        /// <summary>
        /// Informiert die Seite darüber, dass die Page geschlossen werden kann.
        /// </summary>
        /// <returns>false = Manager wurde inaktiv geschaltet.</returns>
        override public bool ImformCmdReqFinish()
        {
            // Finish also routes to the Cancel handling.
            return ImformCmdReqCancel();
        }
        /// <summary>
        /// Wird von der Page aufgerufen um ein direktes Navigieren zur anderen Page aufzurufen (Manager wird nicht deaktiviert).
        /// </summary>
        /// <param name="actPage">Die bisher aktive Page.</param>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        public override bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            // Direct navigation goes through PageCalledOnNext, which only checks the page for
            // null.
            return PageCalledOnNext(actPage);
        }
        /// <summary>
        /// Informiert den Manager darüber, daß er zur in der aktiven Page hinterlegten Page navigieren soll.
        /// </summary>
        /// <param name="actPage">Die bisher aktive Page.</param>
        /// <returns>false = Steuerung darf nicht zur aktiven Page übergehen.</returns>
        override public bool PageCalledOnNext(VMLPageBase actPage)
        {
            if (actPage == null)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Informiert den Manager darüber, daß er zur vorhergehenden Seite navigieren soll.
        /// </summary>
        /// <returns>false = Manager wurde inaktiv geschaltet.</returns>
        override public bool PageCalledOnBack(VMLPageBase page)
        {
            // Back navigation is always refused; there is no previous page.
            return false;
        }
        /// <summary>
        /// Informiert den Manager darüber, daß er alle Seiten geschlossen sollen.
        /// </summary>
        /// <returns>false = Manager wurde inaktiv geschaltet.</returns>
        override public bool PageCalledOnFinish(VMLPageBase page)
        {
            if (page == null)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Informiert den Manager darüber, daß eine Seite instantiiert wurde.
        /// </summary>
        /// <param name="page">Die instantiierte Page.</param>
        override public void PageCalledOnInitPage(VMLPageBase page)
        {
            base.PageCalledOnInitPage(page);
        }
        /// <summary>
        /// Informiert den Manager darüber, daß eine Seite aktiviert wurde (View.Visibility = Visible)..
        /// </summary>
        /// <param name="page">Die sichtbare Page.</param>
        override public bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }
        /// <summary>
        /// Informiert den Manager darüber, daß eine Seite ihren View erhalten hat. 
        /// </summary>
        /// <param name="page">Die dargestellte Page.</param>
        override public void PageCalledOnShowPage(VMLPageBase page)
        {
        }
        /// <summary>
        /// Informiert den Manager darüber, daß eine Seite inaktiv geschaltet wird (View.Visibility = Hidden).
        /// </summary>
        /// <param name="page">Die unsichtbare Page.</param>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        override public bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }
        /// <summary>
        /// Informiert den Manager darüber, daß die Seite ihren View verloren hat. 
        /// </summary>
        /// <param name="page">Die ausgeblendete Page.</param>
        override public void PageCalledOnHidePage(VMLPageBase page)
        {
        }
        /// <summary>
        /// Informiert den Manager darüber, daß aufgrund des Programendes die Page entsorgt werden soll.
        /// </summary>
        /// <param name="page">Die zu entsorgende Page.</param>
        override public void PageCalledOnCleanupPage(VMLPageBase page)
        {
        }
        /// <summary>
        /// Informiert den Manager darüber ob die Seite Änderungen enthält.
        /// </summary>
        /// <param name="page">Die im Rückgabewert abgefragte Page.</param>
        /// <returns>true ermöglicht die Weiterleitung der Steuerung, false blockt ab.</returns>
        override public bool PageCalledOnQueryIsModified(VMLPageBase page)
        {
            // Reports true only when the page is flagged as modified; a null page counts as
            // unmodified.
            if (page != null && page.IsModified == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Informiert den Manager darüber ob die Seite in Änderungen rückgängig gemacht werden sollen.
        /// </summary>
        /// <param name="page">Die im Rückgabewert abgefragte Page.</param>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        override public bool PageCalledOnQueryCancel(VMLPageBase page)
        {
            return true;
        }
        /// <summary>
        /// Informiert den Manager darüber ob die Seite in Änderungen rückgängig gemacht werden sollen.
        /// </summary>
        /// <param name="page">Die im Methodenaufruf verarbeitete Page.</param>
        override public void PageCalledOnCancel(VMLPageBase page)
        {
        }
        /// <summary>
        /// Informiert den Manager darüber ob die Seite Änderungen übernehmen soll.
        /// </summary>
        /// <param name="page">Die im Rückgabewert abgefragte Page.</param>
        /// <returns>true erlaubt die Weiterleitung der Steuerung, false blockt ab.</returns>
        override public bool PageCalledOnApply(VMLPageBase page)
        {
            return true;
        }
        /// <summary>
        /// Informiert den Manager darüber ob die Seite Änderungen übernehmen wird.
        /// </summary>
        /// <param name="page">Die im Methodenaufruf verarbeitete Page.</param>
        override public void PageCalledOnOK(VMLPageBase page)
        {
        }
        /// <summary>
        /// Erlaubt dem Manager das Navigieren zu der Seite die über die Page-Property VMLPageBase.INextPageViewIndex eingestellt werden kann. 
        /// Das Überschreiben ist notwendig um die Seiten anzuzeigen.
        /// </summary>
        /// <param name="newPage">Die Seite zu der Navigiert werden soll.</param>
        /// <returns>Steuerung an die nächste Seite erfolgreich abgewickelt.</returns>
        override public bool OnRealizePageView(VMLPageBase newPage)
        {
            // Navigieren
            return base.OnRealizePageView(newPage);
        }
        /// <summary>
        /// Erlaubt dem Manager die BackStackView mittels Stackbefullung zu aktualisieren.
        /// </summary>
        /// <param name="pageBackStack">Stack zum befüllen.</param>
        /// <param name="actPage">Die aktive Page.</param>
        /// <returns>OK, Stack ist gefüllt.</returns>
        override public bool OnRealizePageBackStackView(System.Collections.Stack pageBackStack, VMLPageBase actPage)
        {
            // Stackkoppelung über interne Arraylist
            VPageBackStackInfoStack vPBSInfoStack = new VPageBackStackInfoStack();

            // View setzen
            return this._vmlMainBase.OnSetStack(vPBSInfoStack, actPage);
        }
        /// <summary>
        /// Erlaubt dem VM ein Schließen der View. Im Unterschied zum "normalen" Schließen über das [x] rechts
        /// oben in der Titelzeile wird ein Ereignis "Close" mit dem Parameterwert 'Exit' ausgelöst.
        /// Damit wird der Eintritt in die Abfrage für eventuelle Änderungen umgangen.
        /// </summary>
        /// <param name="closedState">Ergibt sich aus der Schließbegründung.</param>
        override public void OnRealizeClose(WizCloseState closedState)
        {
            this._vmlMainBase.OnRealizeClose(closedState);
        }
        /// <summary>
        /// Erlaubt dem Manager die Buttons zu aktualisieren.
        /// </summary>
        /// <param name="id">ID des zu aktualisierden Buttons.</param>
        /// <param name="bpara">ViewModelParameter.</param>
        /// <returns>Ergebnis der Aktualisierung.</returns>
        override public bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return this._vmlMainBase.OnSetButtonNavigation(id, bpara);
        }
    }
}
