namespace NMInfraIS2Svc
{
    /// <summary>
    /// Entry of the service executable: runs WinSrvHost under the service control manager.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            System.ServiceProcess.ServiceBase.Run(new WinSrvHost());
        }
    }
}
