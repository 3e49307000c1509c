/*
 * Writes and reads objects derived from CMIOB_BaseOb as DES-encrypted BinaryFormatter files. The
 * constructor takes both the DES key and the IV from one ASCII string. EncryptedSave passes the
 * object through an encrypting CryptoStream into a file stream, and EncryptedGet reverses that
 * chain with a decryptor. Both methods share one formatter and one DES provider for the instance's
 * lifetime. Dispose clears the provider, so every save or load must happen before Dispose.
 */
namespace MInfraIS2Mgmt.MIOBDatabase
{
    using Welvetro.MInfraIS2.Info;
    using Welvetro.CommonUtils;
    using System;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Security.Cryptography;
    using System.Text;

    public sealed class EncryptedBinarySerializer : IDisposable
    {
        private BinaryFormatter formatter;
        private DESCryptoServiceProvider rdisp;

        /// <summary>
        /// The string's ASCII bytes become both Key and IV, so it must encode to a length DES
        /// accepts (eight bytes), or assigning Key throws.
        /// </summary>
        public EncryptedBinarySerializer(string cryptoKey)
        {
            ParameterTester.TestStringArgumentsOnNullOrEmpty(cryptoKey);
            this.formatter = new BinaryFormatter();
            this.rdisp = new DESCryptoServiceProvider();
            this.rdisp.Key = Encoding.ASCII.GetBytes(cryptoKey);
            this.rdisp.IV = Encoding.ASCII.GetBytes(cryptoKey);
        }

        public void Dispose()
        {
            this.rdisp.Clear();
        }

        public void EncryptedSave<T>(T objectToSave, string Path) where T: CMIOB_BaseOb
        {
            ParameterTester.TestObjectArgumentsOnNull(objectToSave);
            ParameterTester.TestStringArgumentsOnNullOrEmpty(Path);
            try
            {
                // FileMode.Create overwrites any existing file. The inner CryptoStream is disposed
                // first, which writes the final padded block before the file stream closes.
                using (FileStream stream = new FileStream(Path, FileMode.Create, FileAccess.Write))
                using (CryptoStream stream2 = new CryptoStream(stream, this.rdisp.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    this.formatter.Serialize(stream2, objectToSave);
                }
            }
            catch (ArgumentOutOfRangeException exception)
            {
                throw new ApplicationException("Error during BinarySave", exception);
            }
        }

        public T EncryptedGet<T>(string Path) where T: CMIOB_BaseOb,new()
        {
            T objectToGet = default(T);
            ParameterTester.TestStringArgumentsOnNullOrEmpty(Path);
            try
            {
                // A zero-length file fails early with the path and type name. An
                // UnauthorizedAccessException from this check is ignored, so the open below can
                // raise its own error.
                FileInfo info = new FileInfo(Path);
                if (info.Length == 0L)
                {
                    throw new ApplicationException(string.Format("data content of {0} - type of {1} - has length 0", Path, typeof(T).Name));
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            try
            {
                using (FileStream stream = new FileStream(Path, FileMode.Open))
                {
                    stream.Position = 0L;
                    ICryptoTransform cryptoTransform = this.rdisp.CreateDecryptor();
                    using (CryptoStream stream2 = new CryptoStream(stream, cryptoTransform, CryptoStreamMode.Read))
                    {
                        objectToGet = (T)this.formatter.Deserialize(stream2);
                    }
                }
            }
            catch (InvalidCastException exception)
            {
                throw new ApplicationException(string.Format("data content of {0} - type of {1} - has another Serialisation", Path, typeof(T).Name), exception);
            }
            catch (SerializationException)
            {
            }
            return objectToGet;
        }
    }
}
