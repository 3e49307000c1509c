/*
 * Holds one cached CMIOB object and the binary formatter that persists it, and handles loading,
 * saving, deleting and a one-time import from XML. Init must run first, because every operation
 * locks on _serializer, and locking on null throws ArgumentNullException. An object is loaded only
 * while the cache is still null, so later reads return the cached copy. isDirty decides whether
 * Save writes: a binary load clears it, and an XML import sets it so the next Save stores the data
 * as encrypted binary under a derived name.
 */
namespace MInfraIS2Mgmt.MIOBDatabase
{
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp;
    using System;
    using System.IO;

    public sealed class PersitObject<CMIOB> where CMIOB: CMIOB_BaseOb, new()
    {
        public CMIOB _CMIOB_Obj;
        public PersitFormatterBinary<CMIOB> _serializer;

        public PersitObject()
        {
        }

        public PersitObject(CMIOB obj)
        {
            this._CMIOB_Obj = obj;
        }

        public void Init(string Filename)
        {
            this._serializer = new PersitFormatterBinary<CMIOB>(Filename);
            this._serializer.init();
        }

        public void CleanUp()
        {
            // Locking on the formatter instance serializes load, save, delete and import for every
            // thread that shares this object.
            lock (this._serializer)
            {
                this._serializer.CleanUp();
            }
        }

        /// <summary>
        /// The file read here can differ from the Init name, which is where Save writes.
        /// </summary>
        public CMIOB ReadCMIOBfromFile(string Filename)
        {
            lock (this._serializer)
            {
                if (this._CMIOB_Obj == null)
                {
                    this._CMIOB_Obj = this._serializer.Get(Filename);
                    // Get returns null when a load fails. The object then stays uncached, and the
                    // next call tries the load again.
                    if (this._CMIOB_Obj != null)
                    {
                        this._CMIOB_Obj.isDirty = false;
                    }
                }
            }
            return this._CMIOB_Obj;
        }

        public void Save()
        {
            lock (this._serializer)
            {
                // Needs a cached object. isDirty is never cleared here, so each later call writes
                // again until other code resets the flag.
                if (this._CMIOB_Obj.isDirty)
                {
                    this._serializer.Save(this._CMIOB_Obj);
                }
            }
        }

        public void Delete()
        {
            try
            {
                lock (this._serializer)
                {
                    // After an XML import this is the derived binary name, not the name given to
                    // Init.
                    if (File.Exists(this._serializer._filename))
                    {
                        File.Delete(this._serializer._filename);
                    }
                }
            }
            catch (Exception exception)
            {
                OutputHelper.WriteLine("Error during Delete object file:" + exception.ToString());
            }
        }

        public CMIOB ReadCMIOBfromXMLFile(string xMLFilename)
        {
            lock (this._serializer)
            {
                // A separate XML formatter is built on every call, even when the cache is already
                // filled; it is read only while no object is cached.
                PersitFormatter<CMIOB> formatter;
                formatter = new PersitFormatter<CMIOB>(xMLFilename);
                formatter.init();
                if (this._CMIOB_Obj == null)
                {
                    this._CMIOB_Obj = formatter.Get(xMLFilename);

                    if (this._CMIOB_Obj != null)
                    {

                        // Derived from the Init name, not from xMLFilename. Replace strips every
                        // ".xml", wherever it occurs. Example: "C:\d\x_IPMac@1:2.xml" becomes
                        // "C:\d\x_IPMac@1:2", then "C:\d\x_IPMac@12", then "C:\d\x_IPMac@br12".
                        string bystring = this._serializer._filename.Replace(".xml", "");
                        // Only the file name loses its colons; a drive letter in the folder stays.
                        string rbcstring = Path.Combine(Path.GetDirectoryName(bystring), Path.GetFileName(bystring).Replace(":", ""));
                        string newname = DecodeXMLName2BinaryName(rbcstring);

                        // If no known tag matches, the colon-stripped name is used without the br
                        // marker.
                        if (string.IsNullOrEmpty(newname))
                        {
                            this._serializer._filename = rbcstring;
                        }
                        else
                        { 
                            this._serializer._filename = newname;
                        }
                        // Marks the imported object so the next Save writes it in binary form.
                        this._CMIOB_Obj.isDirty = true;
                    }
                }
                formatter.CleanUp();
                formatter = null;
            }
            return this._CMIOB_Obj;
        }

       

        /// <summary>
        /// Tests the tags in a fixed order and rewrites only the first one found, inserting "br"
        /// after each occurrence of that tag. Example: "a_Adapter@x" gives "a_Adapter@brx". Returns
        /// null when no tag matches, and a null argument throws NullReferenceException.
        /// </summary>
        public string DecodeXMLName2BinaryName( string xMLFilename )
        {
            string newbinfilename = null;
            
            if (xMLFilename.Contains("_IPMac@"))
            {
                newbinfilename = xMLFilename.Replace("_IPMac@", "_IPMac@br"); 
            }
            else
            {
                if (xMLFilename.Contains("_TR64Router@"))
                {
                    newbinfilename = xMLFilename.Replace("_TR64Router@", "_TR64Router@br");
                }
                else 

                    if (xMLFilename.Contains("_Connection@"))
                    {
                        newbinfilename = xMLFilename.Replace("_Connection@", "_Connection@br");
                    }
                    else 

                        if (xMLFilename.Contains("_ComputerExtended@"))
                        {
                            newbinfilename = xMLFilename.Replace("_ComputerExtended@", "_ComputerExtended@br");
                        }
                        else
                            if (xMLFilename.Contains("_Computer@"))
                            {
                                newbinfilename = xMLFilename.Replace("_Computer@", "_Computer@br");
                            }
                            else
                                if (xMLFilename.Contains("_Adapter@"))
                                {
                                    newbinfilename = xMLFilename.Replace("_Adapter@", "_Adapter@br");
                                }
                                else if (xMLFilename.Contains("_UPnPDevice@"))
                                {
                                    newbinfilename = xMLFilename.Replace("_UPnPDevice@", "_UPnPDevice@br");
                                }
                                else if (xMLFilename.Contains("_WLanBssid@"))
                                {
                                    newbinfilename = xMLFilename.Replace("_WLanBssid@", "_WLanBssid@br");
                                }
                                else if (xMLFilename.Contains("_RasEntry@"))
                                {
                                    newbinfilename = xMLFilename.Replace("_RasEntry@", "_RasEntry@br");
                                }
                                else if (xMLFilename.Contains("_WLanProfile@"))
                                {
                                    newbinfilename = xMLFilename.Replace("_WLanProfile@", "_WLanProfile@br");
                                }
            }
            return newbinfilename;
        }
    }
}
