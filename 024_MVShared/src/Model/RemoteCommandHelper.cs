/*
 * Exposes one public integer constant, NMRemoteCommandAPIVersion, set to 100.
 */
namespace MVShared.Model
{
    public class RemoteCommandHelper
    {
        public const int NMRemoteCommandAPIVersion = 100;
    }
}
