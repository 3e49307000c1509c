namespace Welvetro.MInfraIS2.Info
{
    /// <summary>
    /// Whether the scanner currently sees an object. Deleted marks an object the client has dropped.
    /// </summary>
    public enum Visibility
    {
        NotInit = 0,
        Detected = 1,
        NotDetected = 2,
        Error = 3,
        Deleted = 4,
        // other spellings of Detected used by the readers
        visible = Detected,
        Visible = Detected,
        vis_Visible = Detected,
        mbVisibilityVisible = Detected,
        readable = Detected,
        vbShown = Detected,
        IsOn = Detected,
        Found = Detected,
        Default = Detected,
        Active = Detected,
        Admin = Detected,
        ALLOWED = Detected,
        Connected = Detected,
    }
}
