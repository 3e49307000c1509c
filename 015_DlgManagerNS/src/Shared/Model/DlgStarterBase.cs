using DlgManagerNS.Main;

namespace DlgManagerNS.Shared.Model
{
    /// <summary>
    /// Base of the dialog starters: holds the DlgManager that runs the dialog and releases it.
    /// </summary>
    public class DlgStarterBase
    {
        protected DlgManager _dlgManager;

        public DlgStarterBase()
        {
        }

        /// <summary>
        /// Cleans up the factories of the dialog and detaches it from its owner.
        /// </summary>
        public void Cleanup()
        {
            if (_dlgManager != null)
            {
                _dlgManager.Cleanup();
            }
        }
    }
}
