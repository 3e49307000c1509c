/*
 * Dial dialog results, with Connect as an alias for Dial's value 1.
 */
namespace DlgManagerNS
{
    public enum DlgDialConnectionResult
    {
        None,
        Dial,
        Cancel,

        Connect = Dial,
    }
}
