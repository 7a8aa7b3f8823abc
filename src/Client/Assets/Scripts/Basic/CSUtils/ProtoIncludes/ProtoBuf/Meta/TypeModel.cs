/*
 * Declares the handler that lock-contention events use, taking a sender and
 * LockContentedEventArgs.
 */
using ProtoBuf.Serializers;
using System.Xml.Serialization;

namespace ProtoBuf.Meta
{
    public delegate void LockContentedEventHandler(object sender, LockContentedEventArgs args);
}
