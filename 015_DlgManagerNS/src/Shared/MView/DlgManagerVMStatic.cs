namespace DlgManagerNS.Shared.MView
{
    /// <summary>
    /// The one factory the views and the bottom bar read the language resources from.
    /// </summary>
    internal class DlgManagerVMStatic
    {
        private static DlgManagerVMFactory _viewModelFactory;
        private static readonly object padlock = new object();

        /// <summary>
        /// The lock makes sure only one factory is built and ReadResourceDLL has finished before
        /// any caller sees it.
        /// </summary>
        public static DlgManagerVMFactory ViewModelFactory
        {
            get
            {
                lock (padlock)
                {
                    if (_viewModelFactory == null)
                    {
                        _viewModelFactory = new DlgManagerVMFactory();
                        _viewModelFactory.ReadResourceDLL();
                    }
                    return _viewModelFactory;
                }
            }
        }
    }
}
