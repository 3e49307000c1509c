namespace BELVOLIA.Shared.MView
{
    /// <summary>The program's one view-model factory, created with its language resources on first use.</summary>
    internal class TAHMVMStatic
    {
        private static TAHMVMFactory _viewModelFactory;
        private static readonly object padlock = new object();

        public static TAHMVMFactory ViewModelFactory
        {
            get
            {
                lock (padlock)
                {
                    if (_viewModelFactory == null)
                    {
                        _viewModelFactory = new TAHMVMFactory();
                        _viewModelFactory.ReadResourceDLL();
                    }
                    return _viewModelFactory;
                }
            }
        }
    }
}
