namespace MVShared.View.Controls
{
    public enum OverlayState
    {
        Nothing,
        X,
        OK,
        Attention
    }
}
