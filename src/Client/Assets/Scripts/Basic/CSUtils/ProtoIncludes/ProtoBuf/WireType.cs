using System;

namespace ProtoBuf
{
    /// <summary>
    /// Indicates the encoding used to represent the data when working with protocol-buffers, and
    /// in particular how to interpret primitive formats
    /// </summary>
    /// <remarks>Full details are available in the "Encoding" section of http://code.google.com/apis/protocolbuffers/docs/encoding.html </remarks>
    public enum WireType
    {
        /// <summary>
        /// Used for 'protocol-buffer' base-128 variable-length encoding of primitive data-types
        /// </summary>
        Variant = 0,
        /// <summary>
        /// Used for fixed-length 64-bit storage
        /// </summary>
        Fixed64 = 1,
        /// <summary>
        /// Used for strings and sub-objects (invariant, so data can be skipped without decoding)
        /// </summary>
        String = 2,
        /// <summary>
        /// Used for fixed-length 32-bit storage
        /// </summary>
        Fixed32 = 5,
        /// <summary>
        /// Indicates the (obsolete) group encoding/decoding of sub-objects and arrays
        /// </summary>
        StartGroup = 3,
        /// <summary>
        /// Indicates the (obsolete) group encoding/decoding of sub-objects and arrays
        /// </summary>
        EndGroup = 4,
        /// <summary>
        /// Invalid/unset wire-type
        /// </summary>
        None = -1,
        /// <summary>
        /// Indicates a variant data-type that uses "zig-zag" signed encoding
        /// </summary>
        SignedVariant = 8
    }
}
