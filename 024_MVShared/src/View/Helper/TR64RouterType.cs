namespace MVShared.View.Helper
{
    /// <summary>
    /// Router model groups with an image of their own (see TR64RouterTypeHelper); None (also
    /// Unknown) is a router without a known group, shown with the generic router image.
    /// </summary>
    public enum TR64RouterType
    {
        None = 0,
        Router,
        Router_303v,
        Router_502v,
        Router_503v,
        Router_504v,
        Router_700v,
        Router_701v,
        Router_720v,
        Router_721v,
        Router_722v,
        Router_723v,
        Router_724v,
        Router_900v,
        Router_920v,
        Router_921v,

        Unknown = None,
    }
}
