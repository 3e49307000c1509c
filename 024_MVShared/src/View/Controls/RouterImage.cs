/*
 * Router image choices 0 to 3. router2 is an alias of X (1) and router3 of Router (3); XMiddle (2)
 * has no alias.
 */
namespace MVShared.View.Controls
{
    public enum RouterImage
    {
        Nothing,
        X,
        XMiddle,
        Router,

        router2 = X,
        router3 = Router,
    }


}
