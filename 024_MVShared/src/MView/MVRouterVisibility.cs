/*
 * Router detection states from NotInit = 0 to bridge = 4. The names unkown and Active are aliases
 * of NotInit and Detected.
 */
namespace MVShared.MView
{
    public enum MVRouterVisibility
    {
        NotInit,
        Error,
        Detected,
        NotDetected,
        bridge,

        unkown = NotInit,
        Active = Detected,
    }

}
