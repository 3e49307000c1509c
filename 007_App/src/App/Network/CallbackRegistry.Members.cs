namespace App.Network
{
    using System.Collections.Generic;

    /// <summary>
    /// The NetBIOS probes of a scan round that have not answered yet.
    /// </summary>
    internal sealed partial class CallbackRegistry
    {
        internal void Add(NetBiosProbe probe)
        {
            lock (_freeThreadsLock)
            {
                if (_freeThreads == null)
                    _freeThreads = new List<NetBiosProbe>();
                _freeThreads.Add(probe);
            }
        }

        /// <summary>
        /// Disposes and drops the probes that have answered; true when none is left.
        /// </summary>
        internal bool ReleaseCompleted()
        {
            lock (_freeThreadsLock)
            {
                if (_freeThreads == null)
                    return true;
                foreach (NetBiosProbe probe in _freeThreads.FindAll(p => p.IsCompleted))
                {
                    probe.Dispose();
                    _freeThreads.Remove(probe);
                }
                return _freeThreads.Count == 0;
            }
        }

        internal void ReleaseAll()
        {
            lock (_freeThreadsLock)
            {
                if (_freeThreads == null)
                    return;
                foreach (NetBiosProbe probe in _freeThreads)
                    probe.Dispose();
                _freeThreads.Clear();
            }
        }
    }
}
