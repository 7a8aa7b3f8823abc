namespace ProtoBuf
{
    /// <summary>
    /// Sets specific rules for formatting the data in the stream.
    /// </summary>
    public enum DataFormat
    {
        /// <summary>
        /// Uses the default encoding for the data-type ([s]fixed for [u]int32/64)
        /// </summary>
        Default=0,
        /// <summary>
        /// Use zig-zag encoding, to zig-zag encoding to signed numbers so that they can be
        /// sent efficiently
        /// </summary>
        ZigZag=1,
        /// <summary>
        /// Uses fixed-length encoding, taking 4 bytes for [u]int32 and 8 bytes for [u]int64
        /// </summary>
        FixedSize=3,
        /// <summary>
        /// When applied to signed-integer-based data (int, long, short), this enables the
        /// "twos-complement" encoding that causes such numbers to consume 10 bytes. In the
        /// absence of this option, the "zig-zag" encoding is used instead.
        /// </summary>
        TwosComplement=2,
        /// <summary>
        /// When used with an embedded message, indicates that an old-style "group" of records
        /// exists instead of a length-prefixed sub-message
        /// </summary>
        Group = 4
    }
}
