/*
 * Holds a list of NetBiosProbe objects with its own lock object; the constructor initialises
 * neither the list nor anything else.
 */
namespace App.Network
{
    using System.Collections.Generic;

    internal sealed partial class CallbackRegistry
    {

        private List<NetBiosProbe> _freeThreads;
        private object _freeThreadsLock = new object();

        internal CallbackRegistry()
        {
        }
    }
}
