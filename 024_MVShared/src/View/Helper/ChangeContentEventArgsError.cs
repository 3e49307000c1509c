namespace MVShared.View.Helper
{
    /// <summary>Result a window leaves in the ChangeViewContent event args; VMMainBase tests for 0.</summary>
    public enum ChangeContentEventArgsError
    {
        Ok = 0,
        PageNotFound = 1,
    }
}
