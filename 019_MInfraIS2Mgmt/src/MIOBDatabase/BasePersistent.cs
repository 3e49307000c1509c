namespace MInfraIS2Mgmt.MIOBDatabase
{
    using Welvetro.MInfraIS2;
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// The store of one CMIOB kind: the objects by key, each kept in its own encrypted file
    /// "CMIOB_Kind@br&lt;ID&gt;" in the database folder. Older XML files "..._Kind@....xml" are
    /// read and rewritten as encrypted files when the store loads.
    /// </summary>
    public sealed class BasePersistent<T, TKey> where T : CMIOB_BaseOb, IDBHelper<T>, new()
    {
        private readonly object syncRoot = new object();
        private readonly string directory;
        private readonly string kindTag;
        private readonly Func<T, TKey> keyOf;
        private readonly Dictionary<TKey, PersitObject<T>> objects = new Dictionary<TKey, PersitObject<T>>();

        public BasePersistent(string directory, string kind, Func<T, TKey> keyOf)
        {
            this.directory = directory;
            this.kindTag = "_" + kind + "@";
            this.keyOf = keyOf;
        }

        public void Load()
        {
            lock (syncRoot)
            {
                foreach (string file in Directory.GetFiles(directory, "*" + kindTag + "br*"))
                {
                    if (file.EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                        continue;
                    PersitObject<T> persit = new PersitObject<T>();
                    persit.Init(file);
                    T ob = persit.ReadCMIOBfromFile(file);
                    if (ob != null)
                        objects[keyOf(ob)] = persit;
                }
                foreach (string xmlFile in Directory.GetFiles(directory, "*" + kindTag + "*.xml"))
                {
                    PersitObject<T> persit = new PersitObject<T>();
                    persit.Init(xmlFile);
                    T ob = persit.ReadCMIOBfromXMLFile(xmlFile);
                    if (ob == null)
                        continue;
                    TKey key = keyOf(ob);
                    if (!objects.ContainsKey(key))
                    {
                        persit.Save();
                        ob.isDirty = false;
                        objects[key] = persit;
                    }
                    File.Delete(xmlFile);
                }
                // A loaded object tells what an earlier run saw: it is signalled again only when
                // an agent stores it in this run.
                foreach (PersitObject<T> persit in objects.Values)
                    persit._CMIOB_Obj.isSignaled = false;
            }
        }

        public T Find(TKey key)
        {
            lock (syncRoot)
            {
                PersitObject<T> persit;
                return (key != null && objects.TryGetValue(key, out persit)) ? persit._CMIOB_Obj : null;
            }
        }

        public T[] FindAll(Func<T, bool> predicate)
        {
            lock (syncRoot)
            {
                return objects.Values.Select(p => p._CMIOB_Obj).Where(predicate).ToArray();
            }
        }

        public T[] List()
        {
            return FindAll(ob => true);
        }

        /// <summary>
        /// Returns the stored object of the key; a missing one is made by create, stored and
        /// reported through created.
        /// </summary>
        public T GetOrCreate(TKey key, Func<T> create, out bool created)
        {
            lock (syncRoot)
            {
                T stored = Find(key);
                created = stored == null;
                if (created)
                {
                    stored = create();
                    Add(key, stored);
                }
                return stored;
            }
        }

        /// <summary>
        /// Takes in an object sent by an agent: a new key is stored, a known one merged into the
        /// stored object, and one marked DeletionPending removed with its file. Returns what
        /// happened for the clients, or null when nothing changed; stored is the object kept.
        /// What an agent stores is signalled (reported in this run), unless the agent unsignalled
        /// its copy of the stored object (a later LastNotSignaledDateTime).
        /// </summary>
        public SignalTyp? Save(T ob, out T stored)
        {
            lock (syncRoot)
            {
                TKey key = keyOf(ob);
                PersitObject<T> persit;
                if (key == null || !objects.TryGetValue(key, out persit))
                {
                    stored = ob;
                    if (key == null || ob.DeletionPending)
                        return null;
                    ob.isSignaled = true;
                    Add(key, ob);
                    return SignalTyp.NewData;
                }
                stored = persit._CMIOB_Obj;
                if (ob.DeletionPending)
                {
                    persit.Delete();
                    objects.Remove(key);
                    stored.DeletionPending = true;
                    return SignalTyp.Delete;
                }
                // An agent sends what it read, without the user's info (SetUserInfos sets that on
                // the stored object), so the stored user info stays.
                if (ob.UserInfo == null)
                    ob.UserInfo = stored.UserInfo;
                if (!ReferenceEquals(ob, stored) && ob.LastNotSignaledDateTime <= stored.LastNotSignaledDateTime)
                    ob.isSignaled = true;
                if (stored.Merge(ob) == 0 && !stored.isDirty)
                    return null;
                persit.Save();
                stored.isDirty = false;
                return SignalTyp.Changed;
            }
        }

        public void SaveAll()
        {
            lock (syncRoot)
            {
                foreach (PersitObject<T> persit in objects.Values)
                {
                    persit.Save();
                    persit._CMIOB_Obj.isDirty = false;
                }
            }
        }

        public void CleanUp()
        {
            lock (syncRoot)
            {
                SaveAll();
                foreach (PersitObject<T> persit in objects.Values)
                    persit.CleanUp();
                objects.Clear();
            }
        }

        private void Add(TKey key, T ob)
        {
            PersitObject<T> persit = new PersitObject<T>(ob);
            persit.Init(Path.Combine(directory, "CMIOB" + kindTag + "br" + ob.ID.ToString("N")));
            ob.isDirty = true;
            ob.isDatabaseEntry = true;
            persit.Save();
            ob.isDirty = false;
            objects[key] = persit;
        }
    }
}
