/*
 * Signal kinds numbered 0 to 10, including heartbeat and IP query pairs, each followed by its
 * acknowledgment.
 */
namespace DataFormat
{
    public enum DataSignal
    {
        BadRequest = 0,
        HeartBeat = 1,
        HeartAck = 2,
        Ask = 3,
        Ans = 4,
        Normal = 5,
        NormalWithReturn = 6,
        IAmClosing = 7,
        Log = 8,
        IpQry = 9,
        IpAck = 10,
    }
}
