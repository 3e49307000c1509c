using System;
using System.Windows;
using System.Collections;
using MVShared.MView.DatabindingHelper;
using MVShared.MView.Helper;
using MVShared.View.Helper;

namespace MVShared.MView.BaseClasses
{
    /// <summary>
    /// Manages the (wizard) pages
    /// </summary>
    public class VMLPageManagBase
    {
        /// <summary>Manages the pages of the Wizard.</summary>
        ArrayList _ArrList = new ArrayList(50);
        /// <summary>
        /// Back history of previously active pages; the top is the page left most recently. Only
        /// SetActivePage with addPrevPage2Stack pushes onto it, and the back-stack methods pop from
        /// it. The capacity of 50 is only the initial size.
        /// </summary>
        Stack _PageStack = new Stack(50);


        /// <summary>Text "Abbrechen" shown in the abort button.<para>
        /// This also tells whether an abort button should be shown. In case of an empty string 
        /// the "Abbrechen" button won't be visible.</para></summary>
        protected const string _strAbortButtonText = "Abbrechen";

        /// <summary>Text "Abbrechen" shown in the abort button.<para>
        /// This also tells whether an abort button should be shown. In case of an empty string 
        /// the "Abbrechen" button won't be visible.</para></summary>
        public string AbortButtonText { get { return _strAbortButtonText; } }

        /// <summary>Name of the page manager, for trace output.</summary>
        public virtual string Description { get { return this.GetType().Name; } }

        /// <summary>
        /// The currently active page and the page that was active before it.
        /// </summary>
        VMLPageBase _ActVMLPage;
        /// <summary>
        /// Page that was active before the last successful switch; only SetActivePage writes it.
        /// </summary>
        VMLPageBase _LastActVMLPage;

        /// <summary>Cache to realize the wizard buttons only if a
        /// flag bit is changed.</summary>
        PageManagWizButtonsFlags lastWizBuFlags = 0;

        /// <summary>First call of SetWizardButtons(...)
        /// initializes the buttons</summary>
        bool initWizButtons = false;

        /// <summary>
        /// Bits are combined per page. wbuttNext and wbuttDisabledNext both make Next visible, but
        /// only wbuttNext enables it. For the finish button the text precedence is Finish, then
        /// FinishOK, then FinishWizzClose (see SetWizardButtons).
        /// </summary>
        [Flags]
        public enum PageManagWizButtonsFlags
        {
            wbuttNone = 0,
            wbuttBack = 0x1,
            wbuttNext = 0x2,
            wbuttDisabledNext = 0x4,
            wbuttFinish = 0x8,
            wbuttDisabledFinish = 0x10,
            wbuttFinishOK=0x20,
            wbuttDisabledFinishOK = 0x40,
            wbuttFinishWizzClose = 0x80,

            // Spellings of the pages; Abort is always shown, so a cancel flag sets no bit.
            None = wbuttNone, Flag_none = wbuttNone, Cancel = wbuttNone, WIZARD_CANCEL = wbuttNone,
            Flag_Cancel = wbuttNone, InternalCMDActive = wbuttNone,
            PageMWBOnly_Back = wbuttNone,         // 037 HomePlug success page: only its closing button (like the repeater's)
            OnlyBKENActive = wbuttNext,           // 036 welcome page: it goes on only through OnNext
            CancelOK = wbuttNext,                 // 036 WPS page: OnNext starts the push-button set-up
            CancelOnly = wbuttFinish,             // 036 dial-up/WLAN pages inside the new-connection run: OnFinish saves
            Back = wbuttBack, Previous = wbuttBack, ePrevious = wbuttBack, Flag_Back = wbuttBack,
            WIZBUTTON_BACK = wbuttBack, PSWIZB_BACK = wbuttBack,
            Next = wbuttNext, eNext = wbuttNext, WIZARD_NEXT = wbuttNext,
            NextButtonEnabled = wbuttNext, ButtonNext = wbuttNext, Button_next = wbuttNext, PSWIZB_NEXT = wbuttNext,
            NextButtonDisabled = wbuttDisabledNext,
            Finish = wbuttFinish, eFinish = wbuttFinish, FINISH = wbuttFinish, Button_finish = wbuttFinish, ButtonLast = wbuttFinish,
            eDisabledFinish = wbuttDisabledFinish,
            ENABLE_NEXT = wbuttFinishWizzClose,   // 035 fault page: its one button ends the wizard
            All2 = wbuttBack | wbuttNext,
        }

        #region IVM Model View Presenter stuff

        /// <summary>
        /// Must be set through SetVMFactory before AddPage, SetActivePage or any member that reads
        /// the parameter, the window or a view model. These dereference it without a null check.
        /// </summary>
        protected IVMFactory _ivmFactory = null;

        /// <summary>
        /// Without it OnRealizePageView returns false, so no page can become active.
        /// </summary>
        protected VMLMainBase _vmlMainBase = null;
        
        /// <summary>Providers IVMFactory<para>Calling PageCalledOnInit(VMLPage page)
        /// will get a VM instance of the IVMInstance interface, for that 
        /// particular Page. Additionally the VM should get a VML instance</para></summary>
        public virtual void SetVMFactory(IVMFactory ivmFactory)
        {
            this._ivmFactory = ivmFactory;
        }

        /// <summary>Called by MainWindow while building  up MVC</summary> 
        /// <param name="vmlMainBase">Pro</param>
        public virtual void SetVMLMainBase(VMLMainBase vmlMainBase)
        {
            this._vmlMainBase = vmlMainBase;
        }

        /// <summary>
        /// Read from the factory on each access; AddPage hands it to every page it accepts.
        /// </summary>
        protected ParameterBase _vmlPageParamBase
        {
            get
            {
                return this._ivmFactory.GetParameter();
            }
        }

        public Window wnd
        {
            get
            {
                return this._ivmFactory.GetWindow();
            }
        }

        /// <remarks>
        ///                              <para>Application.Current.Windows[0] is the primary window of the applcation</para>
        /// <para>In ordinary WPF apllication it's the first window openend (in case of not overwritten property StartupUri',
        /// otherwise the window initialized by the Main() function)</para>
        /// <para>-METHODE-  WindowCollection.OwnedWindows does not work, think about handling events AppDomain.CurrentDomain.
        /// AssemblyResolve or WindowsFormsWindow.ActivatePrimaryWindow</para>
        /// <para> -&gt; Everything is much cleaner with WPF, it handles this on it's own.'Win32Window w = new Win32Window(200);'</para>
        /// </remarks>
        public Window wndOwnable
        {
            get
            {
                // Returns the factory window if it is loaded, else its owner if that is loaded,
                // else null. A null window from the factory stays null.
                Window wnd = this._ivmFactory.GetWindow();
                if ((wnd != null) && (wnd.IsLoaded == false))       // IsLoaded = true, also if the window is on loading (this will be used for this wpf wizard)
                {
                    wnd = wnd.Owner;
                    if ((wnd != null) && (wnd.IsLoaded == false))
                        wnd = null; // Windows owner is not a nice windows owner
                }
                return wnd;

            }
        }
        #endregion

        /// <summary>Function must be called before using this class.
        /// Initializes this class.</summary>
        /// <returns>Initialization successfull?</returns>
        /// <remarks>Do nothing atm.</remarks>
        public bool Init()
        {
            // Always succeeds.
            return true;
        }

        #region Pages: release pages
        /// <summary>This function cleans up the wiz for deconstruction.
        /// In a good implementation of your own wizCreater,
        /// it calls following functions:<para>ReleaseActivePage(....)</para>
        /// <para>ClearBackStack()</para>
        /// <para>foreach(WizPage p in WizPageList)p.OnCleanupPage()</para></summary>
        /// <param name="forceRelease">true: Pages may refuse
        /// to release, return value will anyway be true</param>
        /// <returns>true: Clean up successfull<para>false: Clean up has failed</para></returns>
		public virtual bool Cleanup(bool forceRelease)
		{
            // Released as a cancel. If the release is not forced and the page refuses, Cleanup
            // returns before touching the back stack or the page list, so the wizard stays usable.
            if (this._ActVMLPage != null)
			{
                if (!ReleaseActivePage(forceRelease, true))
					return false;
            }
            this.ClearBackStack();
            // The active page is always null here, because a successful release clears it; the
            // view is told that the history is now empty.
            this.OnRealizePageBackStackView(this.GetActPageBackStack(), this._ActVMLPage);

            // The released active page already had InitCalled reset, so it is not cleaned up
            // twice. Pages that were never initialized are skipped.
            foreach (VMLPageBase page in this._ArrList)    //free all initialized things on pages
            {
                if (page.InitCalled == true)
                    page.OnCleanupPage();
            }
            // Every page must be added again with AddPage before it can be shown.
            this._ArrList.Clear();
            return true;
        }

        /// <summary>Release a potential active page.
        /// If we are sure, that this function is called before the user will click another page
        /// on the button bar do:<para>Register the shown page as terminating</para>
        /// .....
        /// <para>if(!WizPageManager.ReleaseActivePage(...))return;</para>
        /// <para>.....</para>
        /// NOTICE:
        /// <para>call and effect of OnQueryCancel(..) ist doubly</para>
        /// <para>1. OnWiz the Window object ist created:
        /// if WizReleasePage returns false there is no Window</para>
        /// <para>2. return false of WizReleasePage will ask if the wizard object shall really be canceld.
        /// if the wizard object is canceled, the page has no choice to cancel this action</para></summary>
        /// <param name="forceRelease">true=Pages may refuse to release, return value will anyway be true</param>
        /// <param name="cancel">The close of the release is interpreated as a cancel or an OK</param>
        public bool ReleaseActivePage(bool forceRelease, bool cancel)
        {
            // No active page counts as released.
            if (this._ActVMLPage == null)
                return true;
            if (false == ReleasePage(this._ActVMLPage, forceRelease, cancel))
                return false;
            // Cleared only on success; a refused release leaves the page active.
            this._ActVMLPage = null;
            return true;
        }

        /// <summary>Release a potential active page.</summary>
        /// <param name="page">Page to release</param>
        /// <param name="forceRelease">true: Pages may refuse
        /// to release, return value will anyway be true</param>
        /// <param name="cancel">The close of the release is interpreated as a cancel or an OK</param>
        public bool ReleasePage(VMLPageBase page, bool forceRelease, bool cancel)
        {
            // Null counts as released.
            if (page == null)
                return true;

            bool rev = false;

            // Hook order: OnKillActive, then either OnQueryCancel and OnCancel or OnApply and
            // OnOK, then OnHidePage and OnCleanupPage. A refusal returns false only when the
            // release is not forced; with forceRelease every hook runs and the result is true.
            // Hooks already called before a refusal are not undone.
            rev = page.OnKillActive();
            if (rev == false)
            {
                if (forceRelease == false)
                    return false;
            }

            // NOTE: Only OnQueryCancel may stop a page that is released either by OnCancel or by OnOK
            if (cancel == true)
            {
                rev = page.OnQueryCancel();
                // When forced, OnCancel runs even though OnQueryCancel refused.
                if (rev == false && forceRelease == false)
                    return false;
                page.OnCancel();
            }
            else
            {
                // NOTE: also in case of ok, the return of OnApply is ignored
                bool rev1 = page.OnApply();
                // The same rule applies to OnApply: its refusal stops only an unforced release.
                if (rev1 == false && forceRelease == false)
                    return false;
                page.OnOK();
            }

            // emit page kill signals
            page.OnHidePage();
            page.OnCleanupPage();
            // Reset so the next activation runs OnInitPage again and Cleanup does not clean this
            // page a second time.
            page.InitCalled = false;
            // release is successfull
            return true;
        }

        /// <summary>Release a potential active page.</summary>
        /// <param name="id">A page ID </param>
        /// <param name="forceRelease">true: Pages may refuse
        /// to release, return value will anyway be true</param>
        /// <param name="cancel">The close of the release is interpreated as a cancel or an OK</param>
        public bool ReleasePage(int id, bool forceRelease, bool cancel)
        {
            // Releases the first page with this ID, matching a page without an ID as -1. The
            // active-page reference is not cleared here; only ReleaseActivePage does that.
            foreach (VMLPageBase p in this._ArrList)
            {
                if ((p.ID ?? -1) == id)
                    return ReleasePage(p, forceRelease, cancel);
            }
            // An unknown ID gives false, whereas a null page gives true.
            return false;
        }
        #endregion


        #region pages

        /// <summary>Adds a WizPage object to the WizPageList
        /// (should be called before any windows of shown pages are created!)</summary>
        /// <param name="newpage">Page to add</param>
        /// <param name="id">Pages ID of the new page</param>
        public bool AddPage(VMLPageBase newpage, int id)
        {
            bool revb = false;
            // Rejects null, a page already in the list, and an ID already in use. Example:
            // AddPage(a, 1) is true, AddPage(b, 1) is false, AddPage(a, 2) is false.
            if (newpage != null && this._ArrList.Contains(newpage) == false)
            {
                revb = true;
                foreach (VMLPageBase p in _ArrList)
                {
                    if ((p.ID ?? -1) == id)           // same ID of other window exists
                        revb = false;
                }

                if (revb == true)               // No other window with same ID exists
                {
                    // The ID is assigned only when the page is accepted, so a rejected page keeps
                    // its old ID.
                    newpage.ID = id;
                    this._ArrList.Add(newpage);
                }
            }

            if (revb == true)
                newpage.SetParam(this._vmlPageParamBase);
            return revb;
        }
        #endregion


        #region back/next navigation in the wiz

        /// <summary>Show the page that was active the last time</summary> 
        /// <remarks>but did not get removed by
        /// SetPage(newPage, true) or SetPage(newPage, false)</remarks>
        public bool SetActivePageFromBackStack()
        {
            // A count of 0 pops one entry and shows it.
            return this.SetActivePageFromBackStack(0);
        }

        /// <summary>Show the page that was active the last time</summary> 
        /// <param name="backStackPopCnt">How much backstack elements shall be poped from backstack.</param>
        /// <remarks>Last popped element is showed</remarks>
        public bool SetActivePageFromBackStack(int backStackPopCnt)
        {
            bool rev = false;
            // Needs backStackPopCnt + 1 entries. Example: with history C (top), B, A and a count
            // of 1, C and B are popped, B is shown, and A stays.
            if (this._PageStack.Count >= (backStackPopCnt + 1))
            {
                // clone pagestack
                Stack tempPageStack = (Stack)(this._PageStack.Clone());

                rev = true;
                VMLPageBase p;
                // The do-while pops backStackPopCnt + 1 times; only the last popped page is shown.
                do
                    p = (VMLPageBase)this._PageStack.Pop();       // This is one additional functionality neeeded to provide this function
                while (--backStackPopCnt >= 0);
                // false: going back must not push the page being left onto the history.
                rev = SetActivePage(p, false);
                if (false == rev)
                    this._PageStack = (Stack)(tempPageStack.Clone());
            }
            return rev;
        }

        /// <summary>With that function back and forward navigation
        /// within wizard pages is realized<para>
        /// For example goto the last page by SetPage(prevPage, false) and back 
        /// to theprevious page by SetPage(lastMeOnTheStack);</para></summary>
        /// <param name="newPage">Page to switch to</param>
        /// <remarks>This processes the steps:
        /// - a new page is set to active
        /// - the last page is hidden by calling PageCalledOnKillActive(WizPage page) and OnHidePage() 
        /// - if a new window has to be created, this task shall be handled by WizRealizePageView(WizPage newPage);
        /// - the old page is pushed to the stack of active pages
        /// - the new page is shown by calling OnShowPage()</remarks>
        public bool SetActivePage(VMLPageBase newPage)
        {
            return this.SetActivePage(newPage, true, false);
        }

        /// <summary>With that function back and forward navigation
        /// within wizard pages is realized<para>
        /// For example goto the last page by SetPage(prevPage, false) and back 
        /// to the previous page by SetPage(lastMeOnTheStack);</para></summary>
        /// <param name="newPage">Page to switch to</param>
        /// <param name="addPrevPage2Stack"><note type="note">Warning! This is probably a deprecated
        /// function. The better way is the use of WizSetPage(WizPage? newPage, bool addPrevPage2Stack, bool clearPageStack).</note>
        /// Allow to run without keeping pages on an old-page-stack</param>
        /// <remarks>This processes the steps: <br />
        /// - a new page is set to active<br />
        /// - The last page is hidden by calling PageCalledOnKillActive(WizPage page) and OnHidePage() <br />
        /// - if a new window has to be created, this task shall be handled by WizRealizePageView(WizPage newPage); <br />
        /// - The old page is pushed to the stack of active pages<br />
        /// - the new page is shown by calling OnShowPage()</remarks>
        public bool SetActivePage(VMLPageBase newPage, bool addPrevPage2Stack)
        {
            return this.SetActivePage(newPage, addPrevPage2Stack, false);
        }

        /// <summary>With that function back and forward navigation
        /// within wizard pages is realized<para>
        /// For example goto the last page by SetPage(prevPage, false) and back 
        /// to the previous page by SetPage(lastMeOnTheStack);</para></summary>
        /// <param name="newPage">Page to switch to</param>
        /// <param name="addPrevPage2Stack"><note type="note">Warning! This is probably a deprecated
        /// function. The better way is the use of WizSetPage(WizPage? newPage, bool addPrevPage2Stack, bool clearPageStack).</note>
        /// Allow to run without keeping pages on an old-page-stack</param>
        /// <param name="clearPageStack">The old page stack will be cleared</param>
        /// <remarks>This processes the steps: <br />
        /// - a new page is set to active<br />
        /// - The last page is hidden by calling PageCalledOnKillActive(WizPage page) and OnHidePage() <br />
        /// - if a new window has to be created, this task shall be handled by WizRealizePageView(WizPage newPage); <br />
        /// - The old page is pushed to the stack of active pages<br />
        /// - the new page is shown by calling OnShowPage()</remarks>
        public bool SetActivePage(VMLPageBase newPage, bool addPrevPage2Stack, bool clearPageStack)
		{
            bool revb = false;
            // Only pages registered with AddPage can become active.
            if (newPage == null || this._ArrList.Contains(newPage) == false)
                return false;

            // If the page is already active, this is success without any hook, and the back stack
            // is unchanged.
            if (_ActVMLPage == newPage)         // no switch needed, return now as success
                return true;

            // The page being left may veto the switch; this check runs before the new page is
            // initialized.
            if (this._ActVMLPage != null)       // test if the requested active page is allowed
                if (false == this._ActVMLPage.OnKillActive())
                    return false;

            // OnInitPage runs once until the page is released, which resets InitCalled.
            if (newPage.InitCalled == false)
            {
                newPage.OnInitPage();
                newPage.InitCalled = true;
            }

            // The new page may refuse, and its view must be realized; either failure leaves the
            // old page active.
            revb = newPage.OnSetActive();       // test if the new page refuses me for any reason
            if (true == revb)                   // view new window
                revb = OnRealizePageView(newPage);

            if (true == revb)
            {
                // The old page is hidden only after the new view exists, so a failed switch never
                // hides it.
                if (this._ActVMLPage != null)
                    this._ActVMLPage.OnHidePage();

                this._LastActVMLPage = this._ActVMLPage;
                this._ActVMLPage = newPage;

                // Cleared before the push, so with both flags set the page just left becomes the
                // only history entry. Example: with history B, A and C active, SetActivePage(D,
                // true, true) leaves history C.
                if (true == clearPageStack)
                    ClearBackStack();       // clear page stack:old backtracking bleaching

                if (true == addPrevPage2Stack && this._LastActVMLPage != null)
                    this.PushPageToBackStack(this._LastActVMLPage);

                // The view is told about the history on every successful switch, even when the
                // history did not change.
                this.OnRealizePageBackStackView(this.GetActPageBackStack(), this._ActVMLPage);
                // Shown last, after the active page and the history are up to date.
                newPage.OnShowPage();
            }
            else
            {
                // On the first switch there is no page to fall back to.
                if (this._ActVMLPage == null)           // There is no more page who is not refusing
                    return false;
                // Show the page as it was active the last time

                bool retx = this._ActVMLPage.OnSetActive();
                if (retx == false)
                {
                    // Shown when neither the new page nor the previous page accepts activation.
                    string msg = string.Format(
                        "Die Initialisierung des Netzmanagers ist gescheitert: " 
                        + "Die \"Rückfall\"-Seite kann nicht geladen werden.\n\n"
                        + "Starten Sie Ihren Rechner neu. Bei wiederholtem Fehler "
                        + "führen Sie die Installation bitte erneut durch.");
                    MessageBox.Show(msg, "Verbindungsassistent", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }
            // Also reached when the new page was refused but the previous page took activation
            // back.
            return true;
		}

        /// <summary>
        /// Set the active page
        /// </summary>
        /// <param name="id"></param>
        /// <returns>true: Page activated;
        /// false: Page could not be activate, no change in page </returns>
        public bool SetActivePage(int id)
        {
            // Uses the first page with the ID; an unknown ID returns false without calling any
            // hook.
            foreach (VMLPageBase p in this._ArrList)
            {
                if ((p.ID ?? -1) == id)
                    return SetActivePage(p);
            }
            return false;
        }

        /// <summary>
        /// Set the active page
        /// </summary>
        /// <param name="id">Target page</param>
        /// <param name="addPrevPage2Stack"><note type="note">Warning! This is probably a deprecated
        /// function. The better way is the use of WizSetPage(WizPage? newPage, bool addPrevPage2Stack, bool clearPageStack).</note>
        /// Allow to run without keeping pages on an old-page-stack</param>
        /// <returns><para>true: Page activated</para>
        /// <para>false: Page could not be activate, no change in page </para></returns>
        public bool SetActivePage(int id, bool addPrevPage2Stack)
        {
            foreach (VMLPageBase p in this._ArrList)
            {
                if ((p.ID ?? -1) == id)
                    return SetActivePage(p, addPrevPage2Stack);
            }
            return false;
        }

        /// <summary>
        /// Set the active page
        /// </summary>
        /// <param name="id">Target page</param> 
        /// <param name="addPrevPage2Stack"><note type="note">Warning! This is probably a deprecated
        /// function. The better way is the use of WizSetPage(WizPage? newPage, bool addPrevPage2Stack, bool clearPageStack).</note>
        /// Allow to run without keeping pages on an old-page-stack</param> 
        /// <param name="clearPageStack">The old page stack will be cleared</param>
        /// <returns><para>true: Page activated;</para>
        /// <para>false: Page could not be activate, no change in page </para></returns>
        public bool SetActivePage(int id, bool addPrevPage2Stack, bool clearPageStack)
		{
            foreach (VMLPageBase p in this._ArrList)
            {
                if ((p.ID ?? -1) == id)
                    return SetActivePage(p, addPrevPage2Stack, clearPageStack);
            }
            return false;
		}

        /// <summary>Send an XML-Msg - payload - to the page(s) often to the active one, but additional
        /// to invisible pages which want to realize some activity</summary>
        /// <param name="targetPage"></param>
        /// <param name="payload"></param>
        public void NotifyPage(int? targetPage, object payload)
        {
            // Every page with the ID is notified, active or not. A null target matches no page,
            // because comparing an int with a null int? is false.
            foreach (VMLPageBase p in this._ArrList)
            {
                if ((p.ID ?? -1) == targetPage)
                    NotifyPage(p, payload);
            }
        }

        private void NotifyPage(VMLPageBase p, object payload)
        {
            p.OnNotifyPage(payload);
        }
        #endregion


        #region Get pages
        /// <summary>Get the ID of the active page</summary>
        /// <returns><para> null: No page is activ</para>
        /// <para>else: ID of current active page</para></returns>
        public int? GetActivePageID()
        {
            // Null when no page is active or the active page is no longer registered.
            if (_ActVMLPage != null && this._ArrList.Contains(_ActVMLPage))
                return _ActVMLPage.ID;
            return default(int?);
        }

        /// <summary>Get a reference to the active page</summary>
        /// <returns>Pointer to the active page object</returns>
        public VMLPageBase GetActivePage()
        {
            return this._ActVMLPage;
        }

        /// <summary>Get the windowsHeadline of the active page</summary>
        /// <returns>String provides the in the active page hold Headline ot the wizard</returns>
        public string GetActivePageName()
        {
            // Returns an empty string, not null, when no page is active; the short-name and
            // link-name getters do the same.
            string retval = "";
            if (this._ActVMLPage != null)
                retval = this._ActVMLPage.Name;
            return retval;
        }

        /// <summary>Get the windowsHeadline of the active page</summary>
        /// <returns>String provides the in the active page hold Headline ot the wizard</returns>
        public string GetActivePageShortName()
        {
            string retval = "";
            if (this._ActVMLPage != null)
                retval = this._ActVMLPage.ShortName;
            return retval;
        }

        /// <summary>
        /// Get the PageHeadline of the active page
        /// </summary>
        /// <returns>String provide the in the actve window owned control for the headline</returns>
        public string GetActivePageLinkName()
        {
            string retval = "";
            if (this._ActVMLPage != null)
                retval = this._ActVMLPage.LinkName;
            return retval;
        }

        /// <summary>Checks whether the predecessor side stack is empty<para>
        /// Sometimes it's necessary to know if the <c>SetPage</c>(WizPage? newPage) command will
        /// work or whether a <c>SetPage</c>(WizPage? newPage, true) has to be executed</para></summary>
        public bool IsPageBackStackEmpty()
        {
            return ((this._PageStack.Count == 0) ? true : false);
        }

        /// <summary>
        /// Get the pagestack with data about the wizard page history
        /// </summary>
        /// <returns>A copy of the backstack</returns>
        public Stack GetActPageBackStack()
        {
            // Shallow copy: the pages are shared, but popping the copy leaves the history
            // unchanged. Enumerating it yields the most recent page first.
            return (Stack)this._PageStack.Clone();
        }

        /// <summary>
        /// Get a pointer to a page via its id
        /// </summary>
        /// <param name="id">Id of the page to get a pointer to
        /// </param>
        /// <returns>
        /// Pointer to the page having the given id
        /// </returns>
        public VMLPageBase GetPageObj(int id)
        {
            foreach (VMLPageBase p in this._ArrList)
            {
                if ((p.ID ?? -1) == id)
                    return p;
            }
            return null;
        }

        /// <summary>Get the ID of a pointer to a page</summary>
        /// <param name="page">Pointer to a page object</param>
        /// <returns>corresponding id of the page</returns>
        public int? GetPageID(VMLPageBase page)
        {
            // Only registered pages yield their ID; an unregistered page gives null even if its ID
            // is set.
            int? retval = null;
            if (page != null)
                foreach (VMLPageBase p in this._ArrList)
                {
                    if (p == page)
                        retval = page.ID;
                }
            return retval;
        }
        #endregion


        #region Wizard Buttons
        /// <summary>Set the wizard buttons to the desired state<para>
        /// If the state is not given so far, the specified button is deactivated (ressource relevant),
        /// else it is activated</para>
        /// <para>The normal use of this function is to give the state of one page to the pagemanger
        /// as a copy. That's why the last flags are kept to realize only the buttons
        /// whose state changed since the last call</para></summary>
        /// <param name="flags">The state the buttons shall be in.</param>
        public void SetWizardButtons(PageManagWizButtonsFlags flags)
        {
            // Example: a first call with wbuttBack|wbuttNext realizes Abort, Prev, Next, Finish
            // and Commit. A following call with wbuttBack|wbuttDisabledNext realizes only Next,
            // which stays visible but disabled.
            NavigBottomParameter paraItemCancel = new NavigBottomParameter();
            NavigBottomParameter paraItemOK = new NavigBottomParameter();
            NavigBottomParameter paraItemNext = new NavigBottomParameter();

            bool dirtyButtBack = FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttBack);
            bool dirtyButtNext = FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttNext)
                            || FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttDisabledNext);
            bool dirtyButtFinish = FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttFinish)
                            || FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttFinishOK)
                            || FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttDisabledFinish)
                            || FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttDisabledFinishOK)
                            || FlagDiffers(flags, this.lastWizBuFlags, PageManagWizButtonsFlags.wbuttFinishWizzClose);

            // Stored before realizing, so repeating the same flags after the first call realizes
            // nothing.
            this.lastWizBuFlags = flags;

            bool revButtBackStatus = (flags & PageManagWizButtonsFlags.wbuttBack) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtNextStatus = (flags & PageManagWizButtonsFlags.wbuttNext) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtDisabledNextStatus = (flags & PageManagWizButtonsFlags.wbuttDisabledNext) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtFinishStatus = (flags & PageManagWizButtonsFlags.wbuttFinish) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtDisabledFinishStatus = (flags & PageManagWizButtonsFlags.wbuttDisabledFinish) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtFinishOKStatus = (flags & PageManagWizButtonsFlags.wbuttFinishOK) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtDisabledFinishOKStatus = (flags & PageManagWizButtonsFlags.wbuttDisabledFinishOK) != PageManagWizButtonsFlags.wbuttNone;
            bool revButtFinishWizzClose = (flags & PageManagWizButtonsFlags.wbuttFinishWizzClose) != PageManagWizButtonsFlags.wbuttNone;

            // Abort is realized only once, on the first call, with a constant text.
            if (false == this.initWizButtons)
            {
                NavigBottomParameter paraItemAbort = new NavigBottomParameter(
                    AbortButtonText,
                    Visibility.Visible,
                    true,
                    false,
                    true
                );

                this.OnRealizeBottomButton(NavigBottomBtnID.NavAbort, paraItemAbort);
            }

            if (dirtyButtBack || !this.initWizButtons)
            {
                // Without wbuttBack the Prev button is collapsed and gets no text.
                paraItemCancel.Text = (revButtBackStatus) ? "Zurück" : null;
                paraItemCancel.Visi = (revButtBackStatus) ? Visibility.Visible : Visibility.Collapsed;
                paraItemCancel.Enabled = revButtBackStatus;
                paraItemCancel.IsDefault = false;
                paraItemCancel.IsCancel = false;
                this.OnRealizeBottomButton(NavigBottomBtnID.NavPrev, paraItemCancel);
            }

            if (dirtyButtNext || !this.initWizButtons)
            {
                // Visible with wbuttNext or wbuttDisabledNext, but enabled only with wbuttNext;
                // Next is the default button.
                paraItemOK.Text = (revButtNextStatus || revButtDisabledNextStatus) ? "Weiter" : null;
                paraItemOK.Visi = (revButtNextStatus || revButtDisabledNextStatus) ? Visibility.Visible : Visibility.Collapsed;
                paraItemOK.Enabled = revButtNextStatus;
                paraItemOK.IsDefault = true;
                paraItemOK.IsCancel = false;
                this.OnRealizeBottomButton(NavigBottomBtnID.NavNext, paraItemOK);
            }

            if (dirtyButtFinish || !this.initWizButtons)
            {
                // Text precedence is Finish, then FinishOK, then FinishWizzClose; if none of them
                // is set, the text is null.
                if (revButtFinishStatus || revButtDisabledFinishStatus)
                    paraItemNext.Text = "Übernehmen";
                else if (revButtFinishOKStatus || revButtDisabledFinishOKStatus)
                    paraItemNext.Text = "OK";
                else if (revButtFinishWizzClose)
                    paraItemNext.Text = "Assistent beenden";
                else
                    paraItemNext.Text = null;
                paraItemNext.Visi = (revButtFinishStatus || revButtDisabledFinishStatus || revButtFinishOKStatus || revButtDisabledFinishOKStatus || revButtFinishWizzClose) ? Visibility.Visible : Visibility.Collapsed;
                // Enabled only by wbuttFinish, wbuttFinishOK or wbuttFinishWizzClose; the Disabled
                // variants never enable it.
                paraItemNext.Enabled = (revButtFinishStatus || revButtFinishOKStatus) ? true : revButtFinishWizzClose;
                paraItemNext.IsDefault = true;
                paraItemNext.IsCancel = false;
                this.OnRealizeBottomButton(NavigBottomBtnID.NavFinish, paraItemNext);
            }

            if (false == this.initWizButtons)
            {
                // Commit is realized once, collapsed and disabled, and is never changed
                // afterwards.
                NavigBottomParameter paramItemCommit = new NavigBottomParameter(
                    "",
                    Visibility.Collapsed,
                    false,
                    false,
                    false
                );

                this.OnRealizeBottomButton(NavigBottomBtnID.NavCommit, paramItemCommit);
            }

            // Set after all buttons are realized, so only the first call forces every button.
            if (false == this.initWizButtons)
                this.initWizButtons = true;
        }

        /// <summary>Checks whether the given flag bit differs between two flag sets</summary>
        private static bool FlagDiffers(PageManagWizButtonsFlags a, PageManagWizButtonsFlags b, PageManagWizButtonsFlags mask)
        {
            // Example: a = Back|Next (0x3), b = Back (0x1), mask = Next (0x2): 0x2 != 0x0, so the
            // result is true.
            return (a & mask) != (b & mask);
        }

        #endregion


        #region WizCloseState

        /// <summary> Close the wizard with cleaning all mess up
        /// </summary>
        /// <param name="closedState"><note type="note">This functions calls this.Cleanup(...) and then this.OnRealizeClose(closedState)</note></param>
        public void CloseWizWithCleanup(WizCloseState closedState)
        {
            // The cleanup is forced, so no page can stop the close.
            this.Cleanup(true);
            this.OnRealizeClose(closedState);
        }

        /// <summary>Closes the wizard as finished, so the caller reads the result in its parameter.</summary>
        public void CloseWizWithCleanup()
        {
            this.CloseWizWithCleanup(WizCloseState.Finish);
        }
        #endregion

        #region BackStack ShortName Debug Info

        /// <summary>
        /// Additional dbg info
        /// </summary> 
        /// <returns>
        /// Returns a string with all short names of the pages ordered after their
        /// occurence in the backstack
        /// </returns>
        /// <remarks>Format: lastShortName/...../firstShortName/ 
        /// or ? if shortName is empty.
        /// </remarks>
        public string GetBackStackShortNameDbgInfoString()
        {
            string retval = "";
            // Stack enumeration runs from the top, so the most recent page comes first. Example:
            // pushing A and then B gives "B/A/".
            foreach (VMLPageBase p in this._PageStack)
            {
                if (0 < p.ShortName.Length)
                    retval += p.ShortName;
                else
                    retval += "?";
                retval += "/";
            }
            return retval;
        }
        #endregion


        #region Page backstack handling
        /// <summary>push page on backstack</summary> 
        private void PushPageToBackStack(VMLPageBase page)
        {
            // Null pages are not pushed.
            if (page != null)
            {
                this._PageStack.Push(page);
            }
        }

        /// <summary>remove all pages from backstack
        /// </summary>
        public void ClearBackStack()
        {
            this._PageStack.Clear();
        }

        /// <returns>Page on top of the backstack</returns>
        private VMLPageBase PopPageFromBackStack()
        {
            VMLPageBase p = null;
            // Null when the stack is empty.
            if (this._PageStack.Count > 0)
            {
                p = (VMLPageBase)this._PageStack.Pop();
            }
            return p;
        }

        /// <param name="page">Page to look for on the backstack</param>
        /// <returns><para>true: Page was find on the backstack</para>
        /// <para>false: Page was not find on the backstack</para></returns>
        public bool IsPageInBackStack(VMLPageBase page)
        {
            bool rev = false;
            if (this._PageStack.Count > 0)
                if (true == this._PageStack.Contains(page))
                    rev = true;
            return rev;
        }

        /// <summary>
        /// Remove pages off backstack until referencedpage is reached
        /// <para>(e.g. in cases of canceled wizards - its neccessary also to remove different 
        /// parts of the wizard from backstack)</para>
        /// </summary>
        /// <param name="removeUpToThisPageInclusive">Page until the backstack should be popped</param>
        public void RemovePagesFromBackStack(VMLPageBase removeUpToThisPageInclusive)
        {
            if (removeUpToThisPageInclusive != null)
            {
                // Pops up to and including the given page. Example: with history C (top), B, A and
                // B given, only A remains. If the page is not on the stack, the whole history is
                // removed; null leaves it unchanged.
                while (this._PageStack.Count > 0)
                {
                    if (removeUpToThisPageInclusive == (VMLPageBase)this._PageStack.Pop())
                    {
                        return;
                    }
                }
            }
        }
        #endregion


        #region virtual functions (empty or so)
        #region VMLMain to VML
        /// <summary>
        /// <para><note type="note">This Function is a daughter of VMLMainBase</note>
        /// Create a new window to force the desired page activity</para>
        /// </summary>
        /// <param name="newPage">the page to create a new window for</param>
        /// <returns>window created?</returns>
        /// <remarks>
        /// <para>Warning: This is a pagemanager specific function.</para> 
        /// </remarks>
        public virtual bool OnRealizePageView(VMLPageBase newPage)
        {
            bool retval = false;
            VMPageBase vmPage;

            // A page without an ID gets no view, so SetActivePage refuses it.
            if (newPage.ID != null)
            {
                // The view model is null when the instance is not a VMPageBase; it is passed on
                // anyway.
                vmPage = this._ivmFactory.GetVMInstance((int)newPage.ID) as VMPageBase;

                if (this._vmlMainBase != null)
                    retval = this._vmlMainBase.OnRealizePageView(newPage, vmPage);
            }
            return retval;
        }
        #endregion

        #region VMLMain to the Pages
        /// <summary>Gets called after Pushing pages to backstack or clearing the
        /// backstack</summary> 
        /// <param name="pageBackStack">Backstack</param>
        /// <param name="actPage">Active page</param>
        /// <returns>done</returns>
        /// <remarks>should be overwritten by the deriving class; none standard usage</remarks>
        public virtual bool OnRealizePageBackStackView(Stack pageBackStack, VMLPageBase actPage)
        {
            // The callers shown ignore the result.
            return true;
        }
		
        /// <summary>
        /// Gets called after realizing a page close
        /// <para><note type="note">Use this function if the wizard runs as
        /// <c>PageFactoryRoot</c> ALONE.<para>observed MFC outcome: Switch closing of 
        /// dialog window</para></note></para>
        /// <para><note type="note">Otherwhise use this in a PageFactoryChild</note></para>
        /// </summary>
        /// <param name="closedState">
        /// Pass informations how the dialog/wizard was closed
        /// </param>
        /// <remarks>
        /// Should be overwritten by the deriving class; none standard usage
        /// </remarks>
        public virtual void OnRealizeClose(WizCloseState closedState)
        {
        }
		
        /// <summary>
        /// Realize buttons on Wizard if a black page pops up
        /// </summary>
        /// <param name="actPage">Page attached by the page caller</param>
        /// <returns>Function done</returns>
        /// <remarks>
        /// Should be overwritten by the deriving class; none standard usage
        /// </remarks>
        public virtual bool OnRealizePageCMDDirectNavig(VMLPageBase actPage)
        {
            return true;
        }

        #endregion
        #region Pages to VMLMain
        /// <summary>
        /// Realize WizardShellButtons including Caption and Visible/Enable
        /// </summary>
        /// <param name="id">Button to set</param>
        /// <param name="bpara">State of the button named by id</param>
        /// <returns>true: Function done</returns>
        /// <remarks>NOTE: This function has to be overwritten by the deriving class.</remarks>
        public virtual bool OnRealizeBottomButton(NavigBottomBtnID id, NavigBottomParameter bpara)
        {
            return true;   // Kernel only Model has no gui, it's empty AND TRUE
        }
		
        /// <summary>Called by a page to signal the VMLMain that next is requested
        /// </summary>
        /// <returns>true: Navigation successfull</returns>
        /// <remarks>Can this often called by a page</remarks>
        public virtual bool ImformCmdReqNext()
        {
            if (this._ActVMLPage == null)
                return true;
            // The page decides about the navigation; no active page counts as success.
            return this._ActVMLPage.OnNext();
        }

        /// <summary>Called by a page to signal the VMLMain that back navigation is requested
        /// </summary>
        /// <returns>true: Navigation successfull</returns>
        /// <remarks>Can this often called by a page</remarks>
        public virtual bool ImformCmdReqBack()
        {
            if (this._ActVMLPage == null)
                return true;
            return this._ActVMLPage.OnBack();
        }
		
        /// <summary>
        /// The ok button pressed
        /// </summary>
        /// <returns>true: Navigation successfull</returns>
        /// <remarks>Can this often called by a page</remarks>
        public virtual bool ImformCmdReqApplyOK()
        {
            if (this._ActVMLPage == null)
                return true;
            // Unforced OK release: OnKillActive or OnApply may refuse, and the wizard then stays
            // open. Cleanup afterwards handles only the history and the other initialized pages,
            // since the active page is already released.
            if (!this.ReleaseActivePage(false, false))
                return false;
            this.Cleanup(true);
            this.OnRealizeClose(WizCloseState.ApplyOK);
            return true;
        }
		
        /// <summary>Called by a page to signal the VMLMain that the wizard shall be finished
        /// </summary>
        /// <returns>true: Navigation successfull</returns>
        /// <remarks>
        /// <note type="note">This function is only be called from a page fulfilling the 
        /// constraints for the wbuttFinishWizzClose (when the wizard will close)</note>
        /// Can this often called by a page</remarks>
        public virtual bool ImformCmdReqFinish()
        {
            if (this._ActVMLPage == null)
                return true;

            // Only OnFinish can stop finishing. The release after it is forced and always
            // succeeds, so the wizard closes.
            if (!this._ActVMLPage.OnFinish())
                return false;
            if (!this.ReleaseActivePage(true, false))
                return false;
            this.Cleanup(true);
            this.OnRealizeClose(WizCloseState.Finish);
            return true;
        }
		
        /// <summary>Called by a page to signal the VMLMain that the wizard shall be canceld
        /// </summary>
        /// <returns>true: Navigation successfull</returns>
        /// <remarks>Can this often called by a page</remarks>
        public virtual bool ImformCmdReqCancel()
        {
            if (this._ActVMLPage == null)
                return true;
            // Unforced cancel: OnKillActive or OnQueryCancel may keep the wizard open.
            if (!this.ReleaseActivePage(false, true))
                return false;

            this.Cleanup(true);
            this.OnRealizeClose(WizCloseState.Cancel);
            return true;
        }
        #endregion
        #endregion


        #region new virtual functions (callbacks from pages)
        #region Backstack Info functions
        /// <summary>Used to realize buttons to enable back navigation or other views states
        /// on the backstack when in no page:
        /// Typical usage ist to show a personalized button to realize the back
        /// navigation but to provide aditional informations about the actual state
        /// of the backstack </summary> 
        /// <param name="pageBackStack">Backstack</param>
        /// <param name="actPage">Pointer to the active page</param>
        /// <returns>true: Normal usage of the realization of current/new/last informations</returns>
        public virtual bool InformBackStackChange(VPageBackStackInfoStack pageBackStack, VMLPageBase actPage)
        {
            return true;
        }
        #endregion

        #region VML is call back by the pages
        #region Page navigation callback
        /// <summary>Return true is big strech because the inform nay be the last page on
        /// the order of a OK will be given</summary>
        /// <param name="page">Active page which is informing</param>
        /// <returns>true: OK, call back was successful</returns>
        public virtual bool PageCalledOnNext(VMLPageBase page)      // Was "WizPageAfterNext(WizPage? page)"
        {
            return true;
        }

        /// <summary>Return true is big strech because the inform nay be the last page on
        /// the order of a OK will be given</summary>
        /// <param name="actPage">the calling page</param>
        /// <param name="addPrevPage2Stack">is kept until Win 07 branch update ist done</param>
        /// <param name="clearPageStack">is kept until Win 07 branch update ist done</param>
        public virtual bool PageCalledOnNext(VMLPageBase actPage, bool addPrevPage2Stack, bool clearPageStack)
        {
            return true;
        }

        /// <summary>Called by a page on back navigation</summary>
        /// <param name="page">Unhandled IN Wizard</param>
        public virtual bool PageCalledOnBack(VMLPageBase page)
        {
            return true;
        }

        /// <param name="page">The active page calling</param>
        /// <returns><para>true: Finish was successfull</para>
        /// <para>false: Finish was not successfull</para></returns>
        public virtual bool PageCalledOnFinish(VMLPageBase page)     // Was "WizPageAfterFinish(WizPage? page)"
        {
            return true;
        }


        /// <summary>
        /// Called after the pageWindow exists and in addition to OnInitPage() if that has been called
        /// </summary>
        /// <param name="page">Page attached to pagecaller</param>
        public virtual void PageCalledPostOnLoaded(VMLPageBase page)
        {
        }

        /// <summary>Send an XML-Msg - palyload - to the page to factory children</summary>
        /// <param name="page">Send to this page</param>
        /// <param name="payload">Payload to send to the page</param>
        public virtual void PageCalledOnNotifyPage(VMLPageBase page, object payload)
        {
        }
        #endregion

        #region Page check callback
        /// <summary>Checks whether the data on the page has changed since it was initialized.
        /// Get called by OnQueryCancel(..) or called directly</summary>
        /// <param name="page">The page to query</param>
        public virtual bool PageCalledOnQueryIsModified(VMLPageBase page)  
        {
            // A null page counts as not modified.
            return (page != null && page.IsModified == true) ? true : false;
        }

        /// <summary>
        /// The Page just created calls this to realize a fresh added MVVM system
        /// </summary>
        /// <param name="page">Page requesting a ViewModel</param>
        public virtual void PageCalledOnInitPage(VMLPageBase page)
        {
            if (page != null)
            {
                VMPageBase vmObj = null;

                // The ID selects the view model; a page without an ID gets none.
                if (page.ID != null)
                {
                    vmObj = this._ivmFactory.GetOrCreateVMInstance((int)page.ID) as VMPageBase;

                    // A result that is not a VMPageBase leaves the page without a view model.
                    if (vmObj != null)
                    {
                        // Linked both ways: the page gets its view model and the view model gets
                        // the page.
                        page.SetVM(vmObj);
                        vmObj.SetVML(page);
                    }
                }
            }
        }

        /// <summary>Called by the page to signal that it has been selected as the activ page</summary>
        /// <param name="page">The active page</param>
        /// <remarks>
        /// Attention: Don't create new windows in this function!
        /// NOTICE: this function is called on each SetPage(..) call, no matter if page has changed
        /// </remarks>
        public virtual bool PageCalledOnSetActive(VMLPageBase page)
        {
            return true;
        }

        /// <summary>Page is fully shown</summary> 
        /// <param name="page">The page showing itselves ;) </param>
        public virtual void PageCalledOnShowPage(VMLPageBase page)
        {
        }

        /// <summary>When the task to kill the active page is sent, do page check if this task ist allowed,
        /// -don't do other things!-
        /// Called by WizPage.OnHidePage(...) when a page switch takes place. Returns false if the page to close
        /// refuses to close at the moment. Use this function to query only!
        /// <para>Attention: Don't create new windows in this function!</para>
        /// <para>NOTICE: this function is NOT called on each SetPage(..) call, only if page has changed</para></summary>
        /// <param name="page">The page, to ask if kill it's success is allowed</param> 
        public virtual bool PageCalledOnKillActive(VMLPageBase page)
        {
            return true;
        }

        /// <summary>Page is hidden
        /// <para>Attention: Don't create new windows in this function!</para>
        /// <para>NOTICE: this function is called on each SetPage(..) call, no matter if page has changed</para></summary>
        public virtual void PageCalledOnHidePage(VMLPageBase page)
        {
        }

        /// <summary>Clean up of starting dialog events (www.microsoft.com) like  <para>DLG_OnClosed(.....)</para>
        /// <para>DLG_SetToInitState(...)</para></summary>
        /// <param name="page">the page to cleanup</param>
        /// <remarks>Called by WizReleasePage(...)</remarks>
        public virtual void PageCalledOnCleanupPage(VMLPageBase page)
        {
        }

        #endregion

        #region Page operation callback

        /// <summary>Beforce the page is hidden, allow the page to reject cancel and to make all
        /// data sage before page caller will hide it. (In this situation however every
        /// initialized page will be started again because the wizard does not decide itself
        /// if it wants to be canceled so -&gt;SWITCH TO OnApply() &lt;- in next released version)
        /// </summary>
        /// <param name="page">The page that has to be canceled</param>
        /// <remarks><para><b>note</b> The Memory clean up must only be done by the
        /// cleanup release. The responsibility of the release which follows is</para>
        /// <list type="number">
        /// <item><description>user info</description></item>
        /// <item><description>save data from page</description></item>
        /// <item><description>initiate other clean up if needed</description></item>
        /// </list>
        /// </remarks>
        public virtual bool PageCalledOnQueryCancel(VMLPageBase page)      // Was bool? WizPageAfterQueryCancel(WizPage? page)
        {
            return true;
        }

        /// <summary>If PageCalledOnQueryCancel(...) return true, the page is hidden now</summary>
        /// <param name="page">Closed page</param>
        public virtual void PageCalledOnCancel(VMLPageBase page)
        {
        }
		
        /// <summary>closed page in all other cases</summary>
        /// <param name="page">Closed page</param>
        public virtual bool PageCalledOnApply(VMLPageBase page)    // targets on >=.+1 version WizPageAfterOK(WizPage? page)
        {
            return true;
        }

        /// <summary>If PageCalledOnQueryCancel(..) does not matter the reason for return.
        /// </summary>
        /// <param name="page">Closing page</param>
        /// <remarks>should be overwritten by the deriving class; none standard usage</remarks>
        public virtual void PageCalledOnOK(VMLPageBase page)
        {
        }
        #endregion
		
        #region ResGetInformation
        /// <param name="pageid">The pages id where the browsed ressource lies</param>
        /// <param name="key">Values unique key</param>
        /// <returns>Desired string which is stored under given key</returns>
        public virtual string GetResourceString(int? pageid, string key)
        {
            return string.Empty;
        }

        /// <param name="pageid">The pages id where the browsed ressource lies</param>
        /// <param name="key">Values unique key</param>
        /// <returns>Desired object which is stored under given key</returns>
        public virtual object GetResourceObject(int? pageid, string key)
        {
            return null;
        }
        #endregion
        #endregion
        #endregion
        #region RFU
        /// <summary>Creates the page manager. The base class does nothing.</summary>
        /// <returns><para>true: Window and all it's ressources are created</para>
        /// <para>false: an error occured, could not create window and all it's ressources!</para></returns>
        public virtual bool Create()
        {
            return true;
        }

        /// <summary> Get the intern main pointer
        /// </summary> 
        /// <returns>Copy of the member _vmlMainBase</returns>
        /// <remarks>
        /// <para>
        /// With that pointer it's possible to use all the WizPageManager functions
        /// from the Main window (even in sub interfaces)
        /// </para>
        /// </remarks>
        public VMLMainBase GetVMLMainBase()
        {
            return _vmlMainBase;
        }
        #endregion

    }
}
