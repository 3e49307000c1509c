namespace AgentHosting
{
    /// <summary>
    /// Has no members of its own besides the empty constructor.
    /// </summary>
    internal sealed class SettingsLoader
    {
        public SettingsLoader ( )
        {
        }
    }
}
