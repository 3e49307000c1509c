namespace MInfraIS2Mgmt.MIOBDatabase
{
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp;
    using System;
    using System.IO;
    using System.Runtime.Serialization;

    /// <summary>
    /// Reader of the older plain XML object files (data contract XML), used to migrate them to
    /// the encrypted binary files.
    /// </summary>
    public sealed class PersitFormatter<CMIOB> where CMIOB: CMIOB_BaseOb, new()
    {
        public string _filename;
        private DataContractSerializer serializer;

        public PersitFormatter(string Filename)
        {
            this._filename = Filename;
        }

        public void init()
        {
            this.serializer = new DataContractSerializer(typeof(CMIOB));
        }

        public void CleanUp()
        {
            this.serializer = null;
        }

        public CMIOB Get(string strFilename)
        {
            try
            {
                using (FileStream stream = new FileStream(strFilename, FileMode.Open, FileAccess.Read))
                {
                    return (CMIOB)this.serializer.ReadObject(stream);
                }
            }
            catch (Exception exception)
            {
                OutputHelper.WriteLine("Error loading the XML File :" + strFilename);
                OutputHelper.WriteLine("Exception: " + exception.ToString());
            }
            return default(CMIOB);
        }
    }
}
