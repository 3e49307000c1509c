namespace BELVOLIA.Shared.Model
{
    /// <summary>The program's one configuration object (user settings over ConfigUser and SecureStore).</summary>
    public static class Factory
    {
        private static readonly object _lock = new object();
        private static Configuration _configuration;

        public static Configuration Configuration
        {
            get
            {
                lock (_lock)
                {
                    if (_configuration == null) _configuration = new Configuration();
                    return _configuration;
                }
            }
        }
    }
}
