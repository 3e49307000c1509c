namespace MVShared.View.Helper
{
    /// <summary>
    /// Buttons of the bottom navigation bar. The bar (VNavigBottom) sends NavAbort, NavPrev,
    /// NavNext, NavFinish and NavCommit; the other spellings name the same buttons in the
    /// dialogs and wizards that set or test them (the window's close sends NavAbort, which the
    /// main logics test as Cancel). 015's message dialogs put "Nein" on the finish slot (BACK,
    /// _1btnNaviApply), which their managers read as No. 015's dialogs hide the slots they don't
    /// use by their own names (Back, Help, ExtraButton ...), so those name the bar's slots too; the
    /// wizards' back button is NavPrev.
    /// </summary>
    public enum NavigBottomBtnID
    {
        Nothing = 0,
        NavAbort,
        NavPrev,
        NavNext,
        NavFinish,
        NavCommit,
        Export,
        Button_1,
        WizBtnGoToCompactView,

        NONE = Nothing,
        Un = Nothing,

        BTN_LEFT = NavPrev,              // 037 HomePlug download error: its only button, "Erneut Versuchen", on the back slot

        Cancel = NavAbort,
        CANCEL = NavAbort,
        cancel = NavAbort,
        Abort = NavAbort,
        BtnCancel = NavAbort,
        btnCancel = NavAbort,
        _3btnNaviCancel = NavAbort,
        WizBtnCancel = NavAbort,
        BtnBottom4Abort = NavAbort,
        BackBtnID = NavAbort,
        KennenLernen = NavAbort,

        Next = NavNext,
        NEXT = NavNext,
        next = NavNext,
        BtnNext = NavNext,
        btnNext = NavNext,
        _4btnNaviNext = NavNext,
        OK_Bottom = NavNext,
        EBTN_RIGHT = NavNext,
        Help = NavNext,

        Finish = NavFinish,
        finish = NavFinish,
        BACK = NavFinish,
        _1btnNaviApply = NavFinish,
        Back = NavFinish,
        BtnBack = NavFinish,
        btnBack = NavFinish,
        ExtraButton = NavFinish,

        Apply = NavCommit,
        btnApply = NavCommit,
        _6btnNaviCommit = NavCommit,
        continueBtn = NavCommit,
        OK = NavCommit,
        BtnOK = NavCommit,
        CLOSE = NavCommit,
    }
}
