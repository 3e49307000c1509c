using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace MCommon.Helper
{
    /// <summary>
    /// Deep copies by binary serialization round trip. Every object reachable from the source must
    /// be serializable.
    /// </summary>
    public static class CMIOBObjectCopier
    {
        /// <summary>
        /// attention this is a deep copy means all objects in the given object also copied
        /// so need the new object to replace the older object totaly
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <returns></returns>
        public static T Clone<T>(T source)
        {
            // Only the runtime type of the root is checked here. Non-serializable members fail
            // inside Serialize instead.
            if (!Object.ReferenceEquals(source, null) && !source.GetType().IsSerializable)
            {
                throw new ArgumentException("The type must be serializable.", "source");
            }

            // Don't serialize a null object, simply return the default for that object
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            IFormatter formatter = new BinaryFormatter();
            Stream stream = new MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, source);
                // Rewound so Deserialize reads from the first byte written.
                stream.Seek(0, SeekOrigin.Begin);
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
