namespace MWindowsFormsHlp.Systray
{
    /// <summary>Icon of a balloon tip of the tray icon.</summary>
    public enum ELBERENToolTipIcon
    {
        None,
        Info,
        Warning,
        Error,
    }
}
