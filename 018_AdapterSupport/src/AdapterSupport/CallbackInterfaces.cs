using System.Security.Cryptography;
using System.Net.NetworkInformation;

using Welvetro.MInfraIS2;
using Welvetro.MInfraIS2.Info;

using Welvetro.MSystemHlp;
using Welvetro.MSystemHlp.Container;
using Welvetro.MSystemHlp.SystemNetwork;

namespace AdapterSupport
{
    // Summary:
    //     This interface is used for callbacks in an event handler. Devices must use
    //     this interface for its callback to the Adapter if the devices internal database
    //     has changed.
    internal interface IAdapterHost
    {
        // Summary:
        //     The device calls this function if its database has increased, responding
        //     devices e.g. have increased responding e.g. machines
        void RegisterAdapters();
        //
        // Summary:
        //     The device calls this function it has been initialized (i.e. after leaving
        //     the "Initializing" state)
        void NotifyInitialized();
        // Summary:
        //     The device calls this function if its database has decreased, responding
        //     devices e.g. have decreased responding e.g. machines
        void NotifyAdaptersChanged();
    }

    /// <summary>
    /// Gives access to the manager callback and a count. Neither member takes arguments.
    /// </summary>
    internal interface IAdapterContext
    {
        Welvetro.MInfraIS2.IManagAdapterCallback GetCallback();

        int GetCount();
    }

}
