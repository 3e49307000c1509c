namespace Welvetro.RtrAgent
{
    /// <summary>
    /// The parameters of one queued request and the thread that runs it: router MAC, addresses,
    /// Refer, duration, the request kind and the per-request block flag.
    /// </summary>
    internal class ThreadingParams
    {
        public MacAddress _RouterMac;
        public string _strGatewayIP;
        public string _strAdapterIP;
        public int _refer;
        public int _Duration;
        public string strName;
        public int iFunc;
        public System.Threading.Thread _hSendThread;
        public System.Threading.ManualResetEvent _heventTerminateThread;
        public bool _blocked;

        public ThreadingParams(MacAddress MacAddress)
        {
            _RouterMac = MacAddress;
            _heventTerminateThread = new System.Threading.ManualResetEvent(false);
            _blocked = false;
        }
    }
}
