using System;

namespace MInfraIS2Mgmt.Runtime
{
    /// <summary>
    /// Entry of the CMIOB database runtime: Instance() hands out the runtime, Open(root) opens the
    /// store kept below the root folder and publishes it as Managers.MioDatabase4Signal, Store()
    /// returns the open store.
    /// </summary>
    internal sealed class MiobRuntime
    {
        private static readonly MiobRuntime runtime = new MiobRuntime();
        private static PersistenceManager store;

        internal static MiobRuntime Instance()
        {
            return runtime;
        }

        /// <summary>
        /// Opens the store at the root path, loading its files; a store already open is saved
        /// and closed first.
        /// </summary>
        internal void Open(string DatabaseRootPath)
        {
            lock (runtime)
            {
                if (store != null)
                    store.CleanUp();
                PersistenceManager newStore = new PersistenceManager();
                newStore.Init(DatabaseRootPath);
                store = newStore;
                Managers.MioDatabase4Signal = newStore;
            }
        }

        internal static IMioDatabase4Signal Store()
        {
            PersistenceManager current = store;
            if (current == null)
                throw new InvalidOperationException("The CMIOB database is not open");
            return current;
        }
    }
}
