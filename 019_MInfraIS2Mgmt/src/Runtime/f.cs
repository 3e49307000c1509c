using System;

namespace MInfraIS2Mgmt.Runtime
{
    /// <summary>
    /// Entry of the CMIOB database runtime under its obfuscated name: dr() hands out the runtime,
    /// ca(root) opens the store kept below the root folder and publishes it as
    /// Managers.MioDatabase4Signal, ca() returns the open store.
    /// </summary>
    internal sealed class f
    {
        private static readonly f runtime = new f();
        private static PersistenceManager store;

        internal static f dr()
        {
            return runtime;
        }

        /// <summary>
        /// Opens the store at the root path, loading its files; a store already open is saved
        /// and closed first.
        /// </summary>
        internal void ca(string DatabaseRootPath)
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

        internal static IMioDatabase4Signal ca()
        {
            PersistenceManager current = store;
            if (current == null)
                throw new InvalidOperationException("The CMIOB database is not open");
            return current;
        }
    }
}
