using System;

namespace ProtoBuf
{
    /// <summary>
    /// Applies additional options that influence how the structure is treated when considered
    /// in the context of a protocol-buffer
    /// </summary>
    [Flags]
    public enum MemberSerializationOptions
    {
        /// <summary>
        /// No additional options; the member should be processed in the default way.
        /// </summary>
        None = 0,
        /// <summary>
        /// Indicates that repeated elements should use packed (length-prefixed) encoding
        /// </summary>
        Packed = 1,
        /// <summary>
        /// Indicates that the given item is required. I.e. the owning data-type cannot be compiled without considering this property.
        /// This may be used (for example) to inform validation steps that the item is considered mandatory. The does not
        /// impact storage formats.
        /// </summary>
        Required = 2,
        /// <summary>
        /// May refer to other entities, rather than recursing further.
        /// </summary>
        AsReference = 4,
        /// <summary>
        /// Indicates that the runtime type should be used to encode the data, instead of the statically defined type
        /// </summary>
        DynamicType = 8,
        /// <summary>
        /// Replaces an existing list on deserialization instead of appending to it. Options are
        /// single bits combined with |, so a new one needs the next free bit, 64.
        /// </summary>
        OverwriteList = 16
        ,

        /// <summary>
        /// Nested reference level
        /// </summary>
        AsReferenceHasValue = 32


    }
}
