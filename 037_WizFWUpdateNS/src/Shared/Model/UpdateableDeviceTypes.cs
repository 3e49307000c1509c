/*
 * Device kinds the update wizard handles; unknown is the zero default.
 */
namespace WizFWUpdateNS.Shared.Model
{
    public enum UpdateableDeviceTypes
    {
        unknown,
        Homeplug,
        Repeater
    }
}
