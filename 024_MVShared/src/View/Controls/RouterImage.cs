namespace MVShared.View.Controls
{
    public enum RouterImage
    {
        Nothing,
        X,
        XMiddle,
        Router
    }

}
