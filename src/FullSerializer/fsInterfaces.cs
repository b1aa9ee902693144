using System.Collections.Generic;
using System;

namespace FullSerializer
{
    /// <summary>
    /// Enumeration of possible fsData types.
    /// </summary>
    public enum fsDataType
    {
        /// <summary>
        /// List of objects.
        /// </summary>
        Array,
        /// <summary>
        /// Map of property names to values.
        /// </summary>
        Object,

        // primitive types

        /// <summary>
        /// Floating point number.
        /// </summary>
        Double,
        /// <summary>
        /// Integral type.
        /// </summary>
        Int64,
        /// <summary>
        /// Bool value.
        /// </summary>
        Boolean,
        /// <summary>
        /// Actually a string value.
        /// </summary>
        String,
        /// <summary>
        /// Value is null.
        /// </summary>
        Null
    }

    /// <summary>
    /// Callbacks during serialization and deserialization.
    /// </summary>
    public interface fsISerializationCallbacks
    {
        /// <summary>
        /// The serialize pair runs around writing the object. OnAfterSerialize gets the data by
        /// ref, so it can replace what is written.
        /// </summary>
        void OnBeforeSerialize(Type storageType);
        void OnAfterSerialize(Type storageType, ref fsData data);
        /// <summary>
        /// OnBeforeDeserialize gets the data by ref, so it can alter the input before the object is
        /// read from it.
        /// </summary>
        void OnBeforeDeserialize(Type storageType, ref fsData data);
        void OnAfterDeserialize(Type storageType);
    }
}
