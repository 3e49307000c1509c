/*
 * Loads and saves one CMIOB_BaseOb subtype through EncryptedBinarySerializer. Each call builds a
 * fresh serializer from a static key and disposes it in finally. Failures are written through
 * OutputHelper rather than thrown: Get then returns null and Save returns normally. Save writes to
 * the file name given at construction, while Get reads whichever path it is passed.
 */
namespace MInfraIS2Mgmt.MIOBDatabase
{
    using Welvetro.MInfraIS2.Info;
    using Welvetro.MSystemHlp;
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Serialization;

    public sealed class PersitFormatterBinary<CMIOB> where CMIOB: CMIOB_BaseOb, new()
    {
        /// <summary>
        /// Public so PersitObject can delete this file and, after an XML import, redirect later
        /// saves to a derived name.
        /// </summary>
        public string _filename;
        /// <summary>
        /// Kept as bytes and turned back into a string on each call, because the serializer
        /// constructor takes a string.
        /// </summary>
        private static byte[] cryptoKey = Encoding.ASCII.GetBytes("KEYHERE0");

        public PersitFormatterBinary(string Filename)
        {
            this._filename = Filename;
        }

        public void CleanUp()
        {
        }

        public void init()
        {
        }

        public CMIOB Get(string strFilename)
        {
            CMIOB baseObject =  default(CMIOB);
            EncryptedBinarySerializer serializer = null;
            try
            {
                string s = 
                    Encoding.ASCII.GetString(cryptoKey);
                serializer = new EncryptedBinarySerializer(s);
                baseObject = serializer.EncryptedGet<CMIOB>(strFilename);
            }
            catch (Exception exception)
            {
                OutputHelper.WriteLine("Error loading the Binary Cryptodata File :" + strFilename);
                OutputHelper.WriteLine("Exception: " + exception.ToString());
            }
            finally
            {
                // The null check covers a constructor that threw before the assignment, for
                // example on a key of invalid length.
                if (serializer != null)
                {
                    serializer.Dispose();
                    serializer = null;
                }
            }
            return baseObject;
        }

        public void Save(CMIOB baseobj)
        {
            EncryptedBinarySerializer serializer = null;
            try
            {
                string s = Encoding.ASCII.GetString(cryptoKey);
                serializer = new EncryptedBinarySerializer(s);
                serializer.EncryptedSave<CMIOB>(baseobj, this._filename);
            }
            catch (Exception exception)
            {
                OutputHelper.WriteLine("Error saving the Binary Cryptodata File :" + this._filename);
                OutputHelper.WriteLine("Exception: " + exception.ToString());
            }
            finally
            {
                if (serializer != null)
                {
                    serializer.Dispose();
                    serializer = null;
                }
            }
        }
    }
}
