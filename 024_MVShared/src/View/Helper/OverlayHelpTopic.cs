namespace MVShared.View.Helper
{
    /// <summary>
    /// Topic of an overlay help; its name is the key of the help text in the page's language
    /// dictionary (see HelperOverlayHelp).
    /// </summary>
    public enum OverlayHelpTopic
    {
        None,
        /// <summary>What the page the help button sits on is for.</summary>
        PageHelp,
    }
}
