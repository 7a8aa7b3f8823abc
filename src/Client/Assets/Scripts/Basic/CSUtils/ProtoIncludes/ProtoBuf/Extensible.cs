using System.IO;

namespace ProtoBuf
{
    /// <summary>
    /// Implemented by objects that keep extension data beside their declared members; callers reach
    /// that data through the returned IExtension.
    /// </summary>
    public interface IExtensible
    {
        /// <summary>
        /// The flag says whether an extension object may be created when none exists yet.
        /// </summary>
        IExtension GetExtensionObject(bool createIfMissing);
    }

    /// <summary>
    /// Provides a common infrastructure for the more complex extension scenarios
    /// </summary>
    public interface IExtension
    {
        /// <summary>
        /// Requests a stream into which new data can be saved
        /// </summary>
        Stream BeginAppend();
        /// <summary>
        /// Indicates that writing to a stream requested by BeginAppend is complete
        /// </summary>
        void EndAppend(Stream stream, bool commit);
        /// <summary>
        /// Requests a stream with the existing data
        /// </summary>
        Stream BeginQuery();
        /// <summary>
        /// Indicates that reading a stream requested by BeginQuery is complete
        /// </summary>
        void EndQuery(Stream stream);
        /// <summary>
        /// Indicates the number of bytes currently required to store the data
        /// </summary>
        int GetLength();
    }
}
