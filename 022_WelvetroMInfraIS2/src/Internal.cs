using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace Welvetro.MInfraIS2
{
    /// <summary>
    /// Class for custom serializing / deserializing enum values that actually contain integers.
    /// For example, if the current version of the service interface has an enum with members 
    /// A = 0, B = 1, C = 2, and the service client is completely outdated so that it only
    /// knows members A and B but not C, all values of C will be discarded by the client when read.
    /// </summary>
    /// <typeparam name="T">A .NET enum type</typeparam>
    [Serializable, DataContract]
    public struct EnumWrapper<T> where T : struct, IConvertible
    {
        /// <summary>
        /// this() lets the struct assign its auto-property before all fields are set.
        /// </summary>
        public EnumWrapper(T value)
            : this()
        {
            // The generic constraint cannot require an enum, so this is checked at run time.
            if (!typeof(T).IsEnum)
                throw new ArgumentException("The type is no enum.");

            Value = value;
        }

        public T Value { set; get; }

        [DataMember]
        internal int? IntValue { set; get; }

        public static implicit operator EnumWrapper<T>(T value)
        {
            return new EnumWrapper<T>(value);
        }

        public static implicit operator T(EnumWrapper<T> value)
        {
            return value.Value;
        }

        [OnSerializing]
        internal void OnSerializing(StreamingContext context)
        {
            // Only IntValue is a data member, so Value travels solely as this integer.
            IntValue = Convert.ToInt32(Value);
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // A missing or unknown integer, such as 2 reaching a client that only knows A = 0 and
            // B = 1, falls back to default(T) instead of failing.
            if(IntValue.HasValue && Enum.IsDefined(typeof(T), IntValue.Value))
                Value = (T)(object)IntValue.Value;
            else
                Value = default(T);
        }

        public override string ToString()
        {
            return Value.ToString();
        }
    }
}
