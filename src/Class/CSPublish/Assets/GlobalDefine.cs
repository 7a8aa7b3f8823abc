/*
 * Holds shared constants: the streaming-assets folder name, a maximum packet length, and network
 * header sizes measured with Marshal.SizeOf on the two header structs.
 */
using System.Runtime.InteropServices;

namespace MobileClient
{
    public class GlobalDefine
    {
		public static readonly string ASSET_BUNDLE_LOCAL_DIR_NAME = "StreamingAssets";
        public static readonly uint MAX_PACKET_LEN = 81920;

        public static readonly int NET_MSG_HEADER_LEN = Marshal.SizeOf(typeof(NetMsgHeader)) + Marshal.SizeOf(typeof(STNode2GSMsgHeader));
        public static readonly int NET_NET_MSG_HEADER_LEN = Marshal.SizeOf(typeof(NetMsgHeader));
		public static readonly float TEXT_BOX_POS_UPDATE_INTERVAL = 0.25f;
    }
}
