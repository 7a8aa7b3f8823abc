/*
 * Network-core declarations: a manager contract with IDs, a byte-buffer message handler delegate,
 * and two header structs.
 */
namespace MobileClient
{
    public interface IManager
    {
        string GetManagerName();
        bool Init();
    }

    public enum MGR_ID
    {
        MID_NONE = 0,
        MID_RES_MGR = 1,
        MID_NET = 2,
        MID_SCENEMGR = 3,
        MID_TABLEMGR = 4,
        MID_PLAYER_MGR = 5,
    }

    public delegate void NetMsgHandlerFunc(byte[] bytesBuf);

    /// <summary>
    /// Pairs a 16-bit message ID with a signed 32-bit data length.
    /// </summary>
    public struct NetMsgHeader
    {
        public ushort wMsgID;
        public int dwDataLen;
    }

    public struct STNode2GSMsgHeader
    {
        public uint uMark;
    }
}
