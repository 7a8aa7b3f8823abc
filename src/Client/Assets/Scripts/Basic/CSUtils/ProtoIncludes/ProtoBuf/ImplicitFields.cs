/*
 * Selects which members are serialized implicitly: none, all public members, or all fields.
 */
namespace ProtoBuf
{
    public enum ImplicitFields
    {
        None = 0,
        AllPublic = 1,
        AllFields = 2,
    }
}
