namespace Welvetro.MSystemHlp.OS
{
    /// <summary>Opening folders in the Windows Explorer.</summary>
    public static class Explorer
    {
        /// <summary>How long (seconds) to look for a folder before opening it in the Explorer.</summary>
        public static class WaitFeatures
        {
            /// <summary>Short wait for a folder that may not be detectable (e.g. a network share being mounted).</summary>
            public const int AllowNotDetectable = 3;
        }
    }
}
