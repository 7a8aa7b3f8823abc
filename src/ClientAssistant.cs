/*
 * Client for a two-stage TCP connection. It resolves a gateway host and reads 8 bytes from it that
 * encode the address and port of a second server, then connects there. On that server it answers a
 * challenge by DES-encrypting 80 selected bytes, and after that it exchanges frames that each
 * start with a 3-byte length. The public request methods turn their arguments into a Table tagged
 * with a function id and put it in a queue. A background "Send" thread writes one package at a
 * time and, when a reply is expected, holds the next package until a HeartAck or a reply with the
 * same function id comes back through CallbackEntry. Received frames are queued for a background
 * "Back" thread, which rebuilds Tables and forwards them to the global network callback.
 * Connection failures go through ChangeConnectStatus, which retries from the gateway up to
 * AutoReconnectLimit times before it reports a disconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Security.Cryptography;
using System.IO;
using DataFormat;

namespace ClientProvider
{
    /// <summary>
    /// The constructor starts this instance's "Send" and "Back" background threads, and they run
    /// for the life of the process; Disable closes sockets but does not stop them. Socket
    /// completions arrive on I/O threads, so mStatus, mHasSent, mHasBack and mSendingFuncId are
    /// read and written from several threads without a lock; only the two queues and
    /// mIsTransferNormal are guarded.
    /// </summary>
    public class ClientAssistant
    {
        #region ===============================↓↓↓↓↓↓ 内部定义 ↓↓↓↓↓↓=================================

        #region ================　成员变量　================
        
        /// <summary>
        /// Upper bound of 1 MiB (1,048,576 bytes) for both an outgoing packed Table and an incoming
        /// frame body. mSendBuffer and mRecvBodyBuffer are allocated once at this size, so
        /// SendLogic drops larger packages and StartRecv rejects larger length headers.
        /// </summary>
        private const int mMaxPackageLength = 1024 * 1024;
        /// <summary>
        /// The gateway's answer is exactly this many bytes. GetPointByByte reads them as one Int64,
        /// masks it with mSecretor, and NodeNum2Str splits the result into a four-part address and
        /// a 32-bit port.
        /// </summary>
        private const int mRouterInfoLength = 8;

        /// <summary>
        /// Raised from ChangeConnectStatus on whatever thread finished the last socket step: true
        /// after the handshake and StartLocalWork succeed, false only once the retries are used up.
        /// A retry in progress raises nothing.
        /// </summary>
        public delegate void OnConnectStatusChanged(bool isConnected);
        public event OnConnectStatusChanged ConnectStatusChangedEvent;

        /// <summary>
        /// Every diagnostic line of this class goes through Logger, which drops the text when no
        /// handler is attached and swallows exceptions thrown by handlers.
        /// </summary>
        public delegate void LoggerDelegate(string _log);
        public event LoggerDelegate LoggerEvent;

        /// <summary>
        /// Moves Disconnected -&gt; TryConnect on Enable, TryConnect -&gt; Connected after a
        /// successful handshake, and back to Disconnected on Disable or when failures exceed
        /// AutoReconnectLimit. Errors in the data phase do not change it; they only clear
        /// mIsTransferNormal.
        /// </summary>
        private ClientStatus mStatus = ClientStatus.Disconnected;
        public ClientStatus Status
        {
            get { return mStatus; }
        }

        /// <summary>
        /// The host text and port stored by Enable; each retry in EnableServer resolves them again,
        /// so a host name can map to a new address between attempts.
        /// </summary>
        private string mIP = string.Empty;
        private int mPort = 0;
        /// <summary>
        /// Number of automatic retries after a failure. With 0, the first failure reports a
        /// disconnect. With 2, failures one and two start a new attempt from the gateway, and the
        /// third sets Disconnected and raises the event with false.
        /// </summary>
        private int mAutoReconnectLimit = 0;
        public int AutoReconnectLimit
        {
            get { return mAutoReconnectLimit; }
            set { mAutoReconnectLimit = value; }
        }

        /// <summary>
        /// The setter ignores values below 1, so the value stays at least 1 (default 10).
        /// </summary>
        private int mTimeoutInSeconds = 10;
        public int TimeoutInSeconds
        {
            get { return mTimeoutInSeconds; }
            set
            {
                if(value >= 1)
                {
                    mTimeoutInSeconds = value;
                }
            }
        }

        /// <summary>
        /// Consecutive failures since the last success. Enable and a successful
        /// ChangeConnectStatus(true) reset it to 0, and each failure adds one before it is compared
        /// with mAutoReconnectLimit.
        /// </summary>
        private int mCurrentTryForReconnect = 0;

        /// <summary>
        /// Text sources for the DES key and IV. The constructor turns each one into exactly 8 ASCII
        /// bytes, padding or cutting the text as needed.
        /// </summary>
        const string mStrKey = "PLACEHOLDER_KEY";
        const string mStrIV = "PLACEHOLDER_IV";
        byte[] mKey;
        byte[] mIV;
        /// <summary>
        /// The challenge payload is read as 20 groups of 5 bytes. One byte per group is skipped,
        /// leaving 20 * 4 = 80 bytes to encrypt.
        /// </summary>
        const int mQuestionIntLength = 20;
        /// <summary>
        /// Number of ciphertext bytes sent back after the leading status byte.
        /// </summary>
        const int mAnswerBytesLength = 25;
        /// <summary>
        /// 102 bytes: 2 leading bytes, where byte 1 picks which position in every 5-byte group is
        /// skipped, followed by the 100-byte payload.
        /// </summary>
        private byte[] mQuestionBuffer = new byte[mQuestionIntLength * 5 + 2];
        /// <summary>
        /// The 80 kept bytes of the challenge, in order; this is the plaintext given to DES.
        /// </summary>
        private byte[] mRealQuestionBuffer = new byte[mQuestionIntLength *4];
        /// <summary>
        /// 26 bytes: index 0 is a status byte, indices 1..25 hold the answer.
        /// </summary>
        private byte[] mAnswerBuffer = new byte[1 + mAnswerBytesLength];

        /// <summary>
        /// True from a successful connect until the first send or receive error in the data phase.
        /// It is written under mSyncRootTransfer, while the property getter reads it without the
        /// lock.
        /// </summary>
        private bool mIsTransferNormal = false;
        public bool IsTransferNormal
        {
            get { return mIsTransferNormal; }
        }
        private object mSyncRootTransfer = new object();

        /// <summary>
        /// mConnArgs is reused across the gateway connect, gateway receive, router connect and
        /// handshake steps, and is disposed and recreated between them. mRecvArgs and mSendArgs
        /// exist only in the data phase and both route completions to IO_Complete.
        /// </summary>
        private SocketAsyncEventArgs mConnArgs = null;
        private SocketAsyncEventArgs mRecvArgs = null;
        private SocketAsyncEventArgs mSendArgs = null;

        /// <summary>
        /// The gateway connection exists only until its 8 bytes are read; it is closed before the
        /// router connect starts.
        /// </summary>
        private IPEndPoint mNetGateEndPoint = null;
        private Socket mNetGateSocket = null;

        /// <summary>
        /// Filled across possibly partial receives; mRouterInfoReceived counts the bytes in it so
        /// each receive continues where the last stopped.
        /// </summary>
        private byte[] mRouterInfoBuffer = new byte[mRouterInfoLength];
        private int mRouterInfoReceived = 0;

        /// <summary>
        /// The router socket carries the handshake and then all framed traffic in both directions.
        /// </summary>
        private IPEndPoint mRouterEndPoint = null;
        private Socket mRouterSocket = null;
        private byte[] mHeartBeat = null;
        private int mHeartBeatLength = 0;
        private byte[] mHeartAck = null;
        private int mHeartAckLength = 0;
        private byte[] mHeartAckContainer = null;

        /// <summary>
        /// Send state: mQSend is guarded by mSyncRootSend. mHasSent is false while the current
        /// package is still being written, and mHasBack is false while a reply is awaited.
        /// mSendingFuncId holds the function id that reply must carry, or -1 when none is awaited.
        /// SendLogic starts nothing new unless both flags are true.
        /// </summary>
        private object mSyncRootSend = null;
        private Queue<Table> mQSend = null;
        private bool mHasBack = true;
        private bool mHasSent = true;
        /// <summary>
        /// Woken by BeginSend, by ProcessSend and StartSend when a package is fully written, and by
        /// CallbackEntry when a reply arrives. As an AutoResetEvent, several Sets before one wait
        /// count as one, which is why SendLogic dequeues on each wake.
        /// </summary>
        private AutoResetEvent mSendEvent = null;
        private Thread mSendThread = null;
        private int mSendingFuncId = -1;
        /// <summary>
        /// Reads Count without taking mSyncRootSend, so the number is a snapshot that the Send
        /// thread may change at once.
        /// </summary>
        public int SendCount
        {
            get { return mQSend.Count; }
        }
        public bool HasBack
        {
            get { return mHasBack; }
        }
        public bool HasSent
        {
            get { return mHasSent; }
        }

        /// <summary>
        /// Time of the last heartbeat check; HeartBeat sends nothing while less than mHeartBeatGap
        /// seconds have passed since it.
        /// </summary>
        private DateTime mLastHeartBeat = DateTime.Now;
        /// <summary>
        /// Minimum seconds between heartbeat sends; the HeartBeatGap setter raises anything below 3
        /// to 3.
        /// </summary>
        private int mHeartBeatGap = 5;
        private AutoResetEvent mHeartBeatEvent = null;
        private SocketAsyncEventArgs mHeartBeatArgs = null;
        private UserToken mHeartBeatToken = null;
        /// <summary>
        /// Created on the first real HeartBeat call. CallbackEntry sets it when a HeartAck arrives,
        /// which ends HeartBeat's wait early.
        /// </summary>
        private AutoResetEvent mHeartBeatTimerEvent = null;

        /// <summary>
        /// Receive hand-off: the I/O thread enqueues complete frame bodies under mSyncRootRecv and
        /// sets mBackEvent; the "Back" thread drains the queue and parses each body.
        /// </summary>
        private object mSyncRootRecv = null;
        private Queue<byte[]> mQRecv = null;
        private AutoResetEvent mBackEvent = null;
        private Thread mCallbackThread = null;
        public int RecvCount
        {
            get { return mQRecv.Count; }
        }

        /// <summary>
        /// Each incoming frame starts with a 3-byte big-endian body length, collected here before
        /// the body is read.
        /// </summary>
        private byte[] mRecvHeadBuffer = new byte[3];
        /// <summary>
        /// Reused for every frame body, so a finished body is copied out to its own array before
        /// the next receive can overwrite it.
        /// </summary>
        private byte[] mRecvBodyBuffer = new byte[mMaxPackageLength];

        /// <summary>
        /// Holds the package being sent. It keeps its bytes after a failed send, and StartLocalWork
        /// resends them from byte 0 after a reconnect.
        /// </summary>
        private byte[] mSendBuffer = new byte[mMaxPackageLength];

        /// <summary>
        /// mSendToken tracks the offset and length of the package in mSendBuffer. mRecvToken tracks
        /// the header or body phase and the offset of the frame being read, and StartLocalWork
        /// replaces it on each connect.
        /// </summary>
        private UserToken mSendToken = new UserToken();
        private UserToken mRecvToken = null;

        /// <summary>
        /// 64-bit mask XORed with the gateway's 8 bytes (read as an Int64) before they are split
        /// into address and port.
        /// </summary>
        private long mSecretor = BitConverter.ToInt64(new byte[] { 0, 0, 0, 0, 0, 0, 0, 0 }, 0);
        #endregion

        /// <summary>
        /// Derives the DES key and IV, pre-packs the heartbeat Tables and starts the two worker
        /// threads, which then sleep on their events until data arrives. No network activity
        /// happens until Enable.
        /// </summary>
        public ClientAssistant()
        {
            // PadRight then Substring makes the key exactly 8 characters: shorter text is filled
            // with '0', longer text is cut to its first 8. The IV on the next line is filled with
            // '9' instead.
            mKey = Encoding.ASCII.GetBytes(mStrKey.PadRight(8, '0').Substring(0, 8));
            mIV = Encoding.ASCII.GetBytes(mStrIV.PadRight(8, '9').Substring(0, 8));
            mQuestionBuffer = new byte[mQuestionIntLength * 5 + 2];
            mRealQuestionBuffer = new byte[mQuestionIntLength * 4];
            mAnswerBuffer = new byte[1 + mAnswerBytesLength];

            // Packs heartbeat and heartbeat-ack Tables with function id 0 once and keeps their
            // byte lengths.
            mHeartBeat = new Table().QuickSet(DataSignal.HeartBeat, 0).Pack();
            mHeartBeatLength = mHeartBeat.Length;
            mHeartAck = new Table().QuickSet(DataSignal.HeartAck, 0).Pack();
            mHeartAckLength = mHeartAck.Length;
            mHeartAckContainer = new byte[mHeartAckLength]; 

            // Both threads exist before any socket does; they only block on their AutoResetEvents,
            // so starting them this early is harmless.
            InitSendModule();
            InitBackModule();
        }
        #endregion ===============================↑↑↑↑↑↑ 内部定义 ↑↑↑↑↑↑=================================
        #region ===============================↓↓↓↓↓↓ 建立连接 ↓↓↓↓↓↓=================================
        /// <summary>
        /// Entry point for connecting. It returns false without doing anything unless Status is
        /// Disconnected, so a second Enable during an attempt or a live connection is refused. The
        /// final outcome comes later through ConnectStatusChangedEvent.
        /// </summary>
        public bool Enable(string _ip, int _port)
        {
            if (mStatus != ClientStatus.Disconnected)
            {
                Logger("[Warning] Server is not disconnected. You can not enable the server now!");
                return false;
            }

            // Gives this Enable a fresh retry budget and the TryConnect state that
            // ChangeConnectStatus needs so it does not ignore the coming results.
            mStatus = ClientStatus.TryConnect;
            mCurrentTryForReconnect = 0;
            mIP = _ip;
            mPort = _port;
            // True only means the first attempt started; false means name resolution failed and
            // ChangeConnectStatus(false) has already either retried or given up.
            return EnableServer();
        }

        /// <summary>
        /// Starts one full attempt, gateway then router, and is called again by ChangeConnectStatus
        /// for each retry.
        /// </summary>
        private bool EnableServer()
        {
            // Closes sockets and args left over from the previous attempt, so a retry never runs
            // beside a stale connection.
            DisableServer();

            // A resolution failure counts as an attempt failure. With retries left,
            // ChangeConnectStatus calls EnableServer again, so repeated DNS failures recurse until
            // the counter passes the limit. For example, limit 1: the first failure sets the count
            // to 1 and retries, and the second sets 2 > 1 and reports false.
            if (!GetIPEndPoint(mIP, mPort, out mNetGateEndPoint))
            {
                ChangeConnectStatus(false);
                return false;
            }
            mStatus = ClientStatus.TryConnect;
            Connect2NetGate();
            return true;
        }

        /// <summary>
        /// Setting Disconnected before closing matters: completions that fire as the sockets close
        /// call ChangeConnectStatus(false), which returns at once in this state, so no retry starts
        /// and no event fires.
        /// </summary>
        public void Disable()
        {
            mStatus = ClientStatus.Disconnected;
            DisableServer();
        }
        /// <summary>
        /// Both socket fields and all three args fields are cleared to null, so later calls see
        /// nothing to close. It does not touch the send and receive queues, the worker threads or
        /// the pending-reply flags.
        /// </summary>
        private void DisableServer()
        {
            FreeSocket(ref mNetGateSocket);
            FreeSocket(ref mRouterSocket);

            FreeArgs(ref mConnArgs);
            FreeArgs(ref mRecvArgs);
            FreeArgs(ref mSendArgs);
        }

        /// <summary>
        /// True only when connected and nothing is outstanding: the last package was fully written
        /// and no reply is still awaited.
        /// </summary>
        public bool IsNetworkValid
        {
            get
            {
                return mHasBack && mHasSent && mStatus == ClientStatus.Connected;
            }
        }

        /// <summary>
        /// The only effect of a data-phase error: it clears IsTransferNormal under the lock. It
        /// does not close sockets, change Status or start a reconnect.
        /// </summary>
        private void TransferException()
        {
            lock (mSyncRootTransfer)
            {
                mIsTransferNormal = false;
            }
        }

        // 成功/失败
        private void ChangeConnectStatus(bool isConnected)
        {
            // Outcomes are ignored after Disable. This is also what stops the retry loop when
            // Disable is called while an attempt is running.
            if (mStatus == ClientStatus.Disconnected)
            {
                return;
            }
            // Success: re-enables transfer, resets the failure count and restarts the heartbeat
            // clock before the event reports true.
            if (isConnected)
            {
                lock (mSyncRootTransfer)
                {
                    mIsTransferNormal = true;
                }
                mCurrentTryForReconnect = 0;
                mLastHeartBeat = DateTime.Now;
                mStatus = ClientStatus.Connected;
            }
            else
            {
                // Counts this failure first, so with mAutoReconnectLimit = 0 the very first
                // failure gives 1 > 0 and reports a disconnect.
                mCurrentTryForReconnect++;
                if (mCurrentTryForReconnect > mAutoReconnectLimit)
                {
                    mStatus = ClientStatus.Disconnected;
                }
                else
                {
                    // A retry restarts from the gateway, not just the router, because EnableServer
                    // resolves mIP again and reconnects to it.
                    if (!EnableServer())
                    {
                        Logger("[Error] Fail to enable your system! Check your IP and Port, and ensure they are valid!");
                    }
                    else
                    {
                        Logger("[Info] Reconnect " + mCurrentTryForReconnect);
                    }
                    // During a retry no event is raised; listeners only hear about the final
                    // success or the final failure.
                    return;
                }
            }
            // Handler exceptions are logged and swallowed, so a faulty listener cannot break the
            // socket completion path that called this.
            if (ConnectStatusChangedEvent != null)
            {
                try
                {
                    ConnectStatusChangedEvent(isConnected);
                }
                catch (System.Exception e)
                {
                    Logger("[Error] ChangeConnectStatus:" + e.Message);
                }
            }
        }
        #endregion ===============================↑↑↑↑↑↑ 建立连接 ↑↑↑↑↑↑=================================




        /////////////////////////////////////////////////////////////////////////////////////////////////

        #region ===============================↓↓↓↓↓↓ NetGate模块 ↓↓↓↓↓↓=================================
        private void Connect2NetGate()	// 连接
        {
            // The gateway socket is IPv4 TCP, which is why GetIPEndPoint prefers an IPv4 address
            // when DNS returns several.
            mNetGateSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            mConnArgs = new SocketAsyncEventArgs();
            mConnArgs.RemoteEndPoint = mNetGateEndPoint;
            // The socket is also attached to the args; ProcessConnect2NetGate detaches it before
            // disposing the args, and mNetGateSocket keeps ownership of the socket.
            mConnArgs.AcceptSocket = mNetGateSocket;
            mConnArgs.Completed += new EventHandler<SocketAsyncEventArgs>(Connect2NetGate_Complete);

            // ConnectAsync returns false when it finished synchronously; in that case Completed is
            // not raised, so the result must be processed inline.
            bool isPending = true;
            try
            {
                isPending = mNetGateSocket.ConnectAsync(mConnArgs);
            }
            catch (System.Exception e)
            {
                // ConnectAsync can throw instead of reporting through SocketError; both paths
                // release the socket and args and count one failure.
                Logger("[Error] Connect2NetGate:" + e.Message);
                FreeSocket(ref mNetGateSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }

            if (!isPending)
            {
                ProcessConnect2NetGate(mConnArgs);
            }
        }
        /// <summary>
        /// Completion handler for the gateway connect when it finishes asynchronously; both paths
        /// end in ProcessConnect2NetGate.
        /// </summary>
        private void Connect2NetGate_Complete(object _sender, SocketAsyncEventArgs _args)
        {
            ProcessConnect2NetGate(_args);
        }
        /// <summary>
        /// Handles the gateway connect result. On success it swaps mConnArgs for new args wired to
        /// the gateway-receive handler and starts reading the 8 bytes; on failure or exception it
        /// logs, releases the gateway resources and counts one failure.
        /// </summary>
        private void ProcessConnect2NetGate(SocketAsyncEventArgs _args)
        {
            string strLog = string.Empty;
            try
            {
                mConnArgs = _args;
                // Removing a new delegate for the same method and target unsubscribes the
                // original, so a disposed args object keeps no handler.
                mConnArgs.Completed -= new EventHandler<SocketAsyncEventArgs>(Connect2NetGate_Complete);

                if (mConnArgs.SocketError == SocketError.Success)
                {
                    // Starts the 8-byte accumulation from zero for this attempt, so bytes from an
                    // earlier attempt cannot count.
                    mRouterInfoReceived = 0;

                    // Clears the endpoint and socket references before disposal, so disposing the
                    // connect args cannot affect the connected socket.
                    mConnArgs.AcceptSocket = null;
                    mConnArgs.RemoteEndPoint = null;
                    FreeArgs(ref mConnArgs);

                    // Fresh args are used for the receive because the connect args were just
                    // disposed.
                    mConnArgs = new SocketAsyncEventArgs();
                    mConnArgs.Completed += new EventHandler<SocketAsyncEventArgs>(RecvRouterInfoFromNetGate_Complete);
                    StartRecvRouterInfoFromNetGate();
                    return;
                }
                else
                {
                    strLog = "[Warning] ProcessConnect2NetGate: " + mConnArgs.SocketError + "! Try Reconnect...";
                }
            }
            catch (System.Exception e)
            {
                strLog = "[Error] ProcessConnect2NetGateFailure:" + e.Message;
            }

            // strLog is set on both failure paths above, so a single log call serves both the
            // SocketError case and the exception case.
            Logger(strLog);

            FreeSocket(ref mNetGateSocket);
            FreeArgs(ref mConnArgs);

            ChangeConnectStatus(false);
        }

        /// <summary>
        /// Issues one receive for the rest of the 8 gateway bytes, or moves on to the router once
        /// all 8 are in. A missing socket or args, or a negative count, is treated as a failed
        /// attempt.
        /// </summary>
        private void StartRecvRouterInfoFromNetGate()
        {
            if (mConnArgs == null || mNetGateSocket == null || mRouterInfoReceived < 0)
            {
                FreeSocket(ref mNetGateSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }

            // Reached when a previous receive already completed the 8 bytes; the gateway is closed
            // and not read any further.
            if (mRouterInfoReceived >= mRouterInfoLength)
            {
                FreeSocket(ref mNetGateSocket);
                FreeArgs(ref mConnArgs);

                Connect2Router();
            }
            else
            {
                // Receives only the missing bytes at the right place. For example, after 3 bytes
                // arrived the buffer window is offset 3, count 5, so no read can run past the
                // 8-byte buffer.
                mConnArgs.SetBuffer(mRouterInfoBuffer, mRouterInfoReceived, mRouterInfoLength - mRouterInfoReceived);

                bool isPending = true;
                try
                {
                    isPending = mNetGateSocket.ReceiveAsync(mConnArgs);
                }
                catch (System.Exception e)
                {
                    Logger("[Error] StartRecvRouterInfoFromNetGate:" + e.Message);
                    FreeSocket(ref mNetGateSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }
                // Synchronous completion: process inline because Completed will not fire for this
                // receive.
                if (!isPending)
                {
                    ProcessRecvRouterInfoFromNetGate(mConnArgs);
                }
            }
        }

        /// <summary>
        /// Completion handler for the gateway receive when it finishes asynchronously.
        /// </summary>
        private void RecvRouterInfoFromNetGate_Complete(object _sender, SocketAsyncEventArgs _args)
        {
            ProcessRecvRouterInfoFromNetGate(_args);
        }
        /// <summary>
        /// Adds the bytes from one receive to the running count and either asks for more or
        /// continues to the router. Zero bytes with success means the gateway closed early, and
        /// that is handled like a socket error.
        /// </summary>
        private void ProcessRecvRouterInfoFromNetGate(SocketAsyncEventArgs _args)
        {
            string log = string.Empty;
            try
            {
                mConnArgs = _args;
                if (mConnArgs.SocketError == SocketError.Success && mConnArgs.BytesTransferred > 0)
                {
                    // Partial reads are normal for TCP. With chunks of 5 and then 3 bytes the
                    // count goes 5 -> 8, and only the second call moves on to Connect2Router.
                    mRouterInfoReceived += mConnArgs.BytesTransferred;
                    // The receive window never exceeds the missing count, so in practice the total
                    // reaches exactly 8; >= only guards the comparison.
                    if (mRouterInfoReceived >= mRouterInfoLength)
                    {
                        FreeSocket(ref mNetGateSocket);
                        FreeArgs(ref mConnArgs);

                        Connect2Router();
                    }
                    else
                    {
                        StartRecvRouterInfoFromNetGate();
                    }
                    return;
                }
                else
                {
                    log = "[Warning] ProcessRecvRouterInfoFromNetGate: " + mConnArgs.SocketError + "! Try Reconnect...";
                }
            }
            catch (System.Exception e)
            {
                log = "[Error] ProcessRecvRouterInfoFromNetGate: " + e.Message;
            }

            Logger(log);

            FreeSocket(ref mNetGateSocket);
            FreeArgs(ref mConnArgs);

            ChangeConnectStatus(false);
        }
        #endregion ===============================↑↑↑↑↑↑ NetGate模块 ↑↑↑↑↑↑=================================




        /////////////////////////////////////////////////////////////////////////////////////////////////

        #region ===============================↓↓↓↓↓↓ Router模块 ↓↓↓↓↓↓=================================
        private void Connect2Router()
        {
            // If the 8 bytes do not decode to a resolvable endpoint, the attempt fails and any
            // retry starts over from the gateway.
            if (!GetPointByByte(mRouterInfoBuffer, out mRouterEndPoint))
            {
                Logger("[Warning] Invalid Router Info?? Try Reconnect ...");
                ChangeConnectStatus(false);
                return;
            }

            Logger("Connect 2 Router : " + mRouterEndPoint.ToString());

		    FreeSocket(ref mRouterSocket);  // Always make sure the old has been cleaned!
            mRouterSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            // Same connect pattern as the gateway step, but the completion goes to
            // Connect2Router_Complete and success leads into the challenge handshake.
            mConnArgs = new SocketAsyncEventArgs();
            mConnArgs.RemoteEndPoint = mRouterEndPoint;
            mConnArgs.AcceptSocket = mRouterSocket;
            mConnArgs.Completed += new EventHandler<SocketAsyncEventArgs>(Connect2Router_Complete);

            bool isPending = true;
            try
            {
                isPending = mRouterSocket.ConnectAsync(mConnArgs);
            }
            catch (System.Exception e)
            {
                Logger("[Error] Connect2Router:" + e.Message);
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }

            // Synchronous connect completion, processed inline as with the gateway.
            if (!isPending)
            {
                ProcessConnect2Router(mConnArgs);
            }
        }
        /// <summary>
        /// Completion handler for the router connect when it finishes asynchronously.
        /// </summary>
        private void Connect2Router_Complete(object _sender, SocketAsyncEventArgs _args)
        {
            ProcessConnect2Router(_args);
        }
        /// <summary>
        /// After the router accepts the connection, sets up the handshake: one args object with a
        /// fresh UserToken serves both receiving the challenge and sending the answer, and
        /// Validity_Complete tells the two apart.
        /// </summary>
        private void ProcessConnect2Router(SocketAsyncEventArgs _args)
        {
            string log = string.Empty;
            try
            {
                mConnArgs = _args;
                if (mConnArgs.SocketError == SocketError.Success)
                {
                    mConnArgs.RemoteEndPoint = null;
                    mConnArgs.AcceptSocket = null;
                    FreeArgs(ref mConnArgs);

                    // The handshake needs its own args, because the connect args were disposed
                    // just above.
                    mConnArgs = new SocketAsyncEventArgs();
                    mConnArgs.Completed += new EventHandler<SocketAsyncEventArgs>(Validity_Complete);

                    // The token starts at offset 0 (it is new), so the challenge is read from the
                    // start of mQuestionBuffer; the same token later counts answer bytes after
                    // ResetOffset.
                    UserToken ele = new UserToken();
                    mConnArgs.UserToken = ele;

                    StartRecvValidity(mConnArgs, ele);
                    return;
                }
                else
                {
                    log = "[Warning] ProcessConnect2Router: " + mConnArgs.SocketError + " ! Try Reconnect...";
                }
            }
            catch (System.Exception e)
            {
                log = "[Error] ProcessConnect2Router: " + e.Message;
            }

            Logger(log);

            FreeSocket(ref mRouterSocket);
            FreeArgs(ref mConnArgs);

            ChangeConnectStatus(false);
        }

        #region 验证模块
        /// <summary>
        /// One args object does both directions of the handshake, so the completion is routed by
        /// LastOperation; other operations are ignored.
        /// </summary>
        private void Validity_Complete(object _sender, SocketAsyncEventArgs _args)
        {
            switch (_args.LastOperation)
            {
                case SocketAsyncOperation.Receive:		// 验证接收
                    ProcessRecvValidity(_args);
                    break;
                case SocketAsyncOperation.Send:		// 验证发送
                    ProcessSendValidity(_args);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Asks for the rest of the 102-byte challenge, starting at the token's offset. A missing
        /// args or token ends the attempt.
        /// </summary>
        private void StartRecvValidity(SocketAsyncEventArgs _args, UserToken _ut)
        {
            if (_args == null || _ut == null)
            {
                Logger("[逻辑异常] 验证接收器或UserToken丢失");
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }

            bool isPending = true;
            try
            {
                // The window is whatever is still missing. For example, after 40 bytes arrived it
                // is offset 40, count 62.
                _args.SetBuffer(mQuestionBuffer, _ut.Offset, mQuestionBuffer.Length - _ut.Offset);
                isPending = mRouterSocket.ReceiveAsync(_args);
            }
            catch (System.Exception e)
            {
                Logger("[Error] 接收异常:" + e.Message);
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }
            // Synchronous completion, processed inline; an unbroken run of synchronous reads
            // recurses between this method and ProcessRecvValidity.
            if (!isPending)
            {
                ProcessRecvValidity(_args);
            }
        }
        /// <summary>
        /// Collects the challenge across partial receives and, once all 102 bytes are in, builds
        /// the 26-byte answer and starts sending it on the same args. Errors or zero bytes (peer
        /// closed) end the attempt and count a failure.
        /// </summary>
        private void ProcessRecvValidity(SocketAsyncEventArgs _args)
        {
            try
            {
                if (_args == null || _args.SocketError != SocketError.Success || _args.BytesTransferred <= 0)
                {
                    Logger("[通讯异常] SAEA异常");
                    FreeSocket(ref mRouterSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }

                UserToken ut = (UserToken)_args.UserToken;
                if (ut == null)
                {
                    Logger("[逻辑异常] 接收器 UserToken为空");
                    FreeSocket(ref mRouterSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }
                // Advances the token by this read; the comparisons below decide between complete,
                // too long and still missing.
                ut.OffsetBytes(_args.BytesTransferred);
                if (ut.Offset == mQuestionBuffer.Length)	// 接收数据包完整
                {
                    // Byte 1 of the challenge chooses the skipped position in every 5-byte group.
                    // For example, byte 1 = 7 gives offset 2, so payload indexes 2, 7, 12, ... 97
                    // are dropped.
                    int offset = mQuestionBuffer[1] % 5;
                    int realOffset = 0;

                    // Walks the 100 payload bytes, which sit 2 positions further on in the buffer
                    // because of the header. Skipping one index per group leaves 80 bytes, exactly
                    // filling mRealQuestionBuffer.
                    for (int i = 0; i < mQuestionIntLength * 5; i++)
                    {
                        if (i % 5 == offset)
                        {
                            continue;
                        }
                        mRealQuestionBuffer[realOffset] = mQuestionBuffer[i + 2];
                        realOffset++;
                    }

                    // Index 0 of the answer is written only here, so every answer goes out with
                    // this status byte.
                    Buffer.SetByte(mAnswerBuffer, 0, 0x04);//结果先默认为不相同
                    // DES uses the constructor's 8-byte key and IV with the provider's default
                    // mode and padding. A new provider and stream per handshake means no cipher
                    // state carries over between attempts.
                    using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
                    {
	                    using (MemoryStream ms = new MemoryStream())
		                {
			                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(mKey, mIV),
				                CryptoStreamMode.Write))
				                {
					                // All 80 plaintext bytes are written in one call; 80 is a
					                // whole number of 8-byte DES blocks.
					                cs.Write(mRealQuestionBuffer, 0, mQuestionIntLength * 4);
					                // ms.Length is read while the CryptoStream is still open, so
					                // it covers only the ciphertext the stream has already passed
					                // on, not the final block written when the stream is disposed.
					                if (ms.Length > mAnswerBytesLength)
					                {
						                // More than 25 bytes available: only the first 25 go into
						                // the answer after the status byte.
						                Buffer.BlockCopy(ms.GetBuffer(), 0, mAnswerBuffer, 1, mAnswerBytesLength);
					                }
					                else
					                {
						                // Fewer bytes available: the ones produced are copied and
						                // the zero loop below fills the answer out to 25 bytes.
						                // For example, 16 bytes produced leave indexes 17..25 of
						                // mAnswerBuffer at 0.
						                Buffer.BlockCopy(ms.GetBuffer(), 0, mAnswerBuffer, 1, (int)ms.Length);
						                for(int i = (int)ms.Length; i < mAnswerBytesLength; i++)
						                {
						                Buffer.SetByte(mAnswerBuffer, 1 + i, 0x00);
						                }
					                }
				                }
			                }
	                }

                    // The token is reused to count answer bytes sent, so it must start at 0 again.
                    ut.ResetOffset();
                    StartSendValidity(_args, ut);
                }
                else if (ut.Offset > mQuestionBuffer.Length)	// 验证异常
                {
                    // An offset beyond 102 is treated as a protocol error and ends the attempt.
                    Logger("[逻辑异常] 接收器UserToken为空");
                    FreeSocket(ref mRouterSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }
                else		// 未完成验证
                {
                    // Still short of 102 bytes: receive again from the current offset.
                    StartRecvValidity(_args, ut);
                }
            }
            catch (System.Exception e)
            {
                Logger("[Error] ProcessRecvValidity: " + e.Message);
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
            }
        }

        /// <summary>
        /// Sends the rest of the 26-byte answer from the token's offset. A missing args or token
        /// ends the attempt.
        /// </summary>
        private void StartSendValidity(SocketAsyncEventArgs _args, UserToken _ut)
        {
            if (_args == null || _ut == null)
            {
                Logger("[逻辑异常] 发送器丢失");
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }

            bool isPending = true;
            try
            {
                // The window is 26 minus the bytes already sent. For example, after 10 bytes it is
                // offset 10, count 16, so a short send resumes without repeating bytes.
                _args.SetBuffer(mAnswerBuffer, _ut.Offset, mAnswerBytesLength + 1 - _ut.Offset);
                // The challenge and answer both use the router socket, the one that later carries
                // framed data.
                isPending = mRouterSocket.SendAsync(_args);
            }
            catch (System.Exception e)
            {
                Logger("[Error] 发送验证口令异常:" + e.Message);
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
                return;
            }
            if (!isPending)
            {
                ProcessSendValidity(_args);
            }
        }
        /// <summary>
        /// Counts the answer bytes actually written and either resends the rest or finishes the
        /// handshake. Errors and zero-byte sends end the attempt.
        /// </summary>
        private void ProcessSendValidity(SocketAsyncEventArgs _args)
        {
            try
            {
                if (_args == null || _args.SocketError != SocketError.Success || _args.BytesTransferred <= 0)
                {
                    Logger("[通讯异常] SAEA异常");
                    FreeSocket(ref mRouterSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }

                UserToken ut = (UserToken)_args.UserToken;
                if (ut == null)
                {
                    Logger("[逻辑异常] 发送器UserToken为空");
                    FreeSocket(ref mRouterSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }

                ut.OffsetBytes(_args.BytesTransferred);
                // All 26 bytes are out; the server gives no further confirmation in this code, and
                // the data phase starts at once.
                if (ut.Offset == mAnswerBytesLength + 1)		// 发送完成
                {
                    // Only the handshake args are released; the router socket stays open for the
                    // data phase.
                    FreeArgs(ref mConnArgs);
                    // ChangeConnectStatus receives StartLocalWork's result, so a failure to set up
                    // the data args counts as a connection failure and may retry.
                    ChangeConnectStatus(StartLocalWork());		// 开启数据接收/发送
                }
                else if (ut.Offset > mAnswerBytesLength + 1)	// 大于收到的数据?
                {
                    Logger("[逻辑异常] 发送验证口令超过发送集?");
                    FreeSocket(ref mRouterSocket);
                    FreeArgs(ref mConnArgs);

                    ChangeConnectStatus(false);
                    return;
                }
                else	// 未发送完全,继续发送
                {
                    // Partial send: continue from the new offset.
                    StartSendValidity(_args, ut);
                }
            }
            catch (System.Exception e)
            {
                Logger("[Error] ProcessSendValidity: " + e.Message);
                FreeSocket(ref mRouterSocket);
                FreeArgs(ref mConnArgs);

                ChangeConnectStatus(false);
            }
        }
        #endregion
        #region 数据交换模块

        #region 发送模块
        /// <summary>
        /// Creates the send queue, its lock and event, then starts the "Send" thread running
        /// SendLogic as a background thread, so it does not keep the process alive.
        /// </summary>
        private void InitSendModule()
        {
            mSyncRootSend = new object();
            mQSend = new Queue<Table>();
            mSendEvent = new AutoResetEvent(false);
            mHeartBeatEvent = new AutoResetEvent(false);

            mSendThread = new Thread(SendLogic);
            mSendThread.IsBackground = true;
            mSendThread.Name = "Send";
            mSendThread.Start();
        }

        /// <summary>
        /// Same set-up for the receive side: queue, lock, event and the background "Back" thread
        /// running CallbackLogic.
        /// </summary>
        private void InitBackModule()
        {
            mSyncRootRecv = new object();
            mQRecv = new Queue<byte[]>();
            mBackEvent = new AutoResetEvent(false);

            mCallbackThread = new Thread(CallbackLogic);
            mCallbackThread.IsBackground = true;
            mCallbackThread.Name = "Back";
            mCallbackThread.Start();
        }

        /// <summary>
        /// Switches the router connection from the handshake to framed I/O: fresh receive and send
        /// args, a cleared header buffer and a new receive token. If a package was unsent or
        /// unanswered when the last connection broke, it is written again. It returns false only if
        /// this set-up throws.
        /// </summary>
        private bool StartLocalWork()
        {
            try
            {
                // Old args from a previous connection are disposed first, so their handlers cannot
                // fire into the new session.
                FreeArgs(ref mRecvArgs);
                mRecvArgs = new SocketAsyncEventArgs();
                mRecvArgs.Completed += new EventHandler<SocketAsyncEventArgs>(IO_Complete);
                FreeArgs(ref mSendArgs);
                mSendArgs = new SocketAsyncEventArgs();
                mSendArgs.Completed += new EventHandler<SocketAsyncEventArgs>(IO_Complete);
                // The first frame's header must start from zeroes, like every later frame.
                ClearRecvHeadBuffer();

                // Each connection starts a new receive token, so a frame left half-read on the old
                // socket is dropped rather than resumed.
                mRecvToken = new UserToken();
                // mSendToken is created when the object is constructed, so the branch below
                // normally runs.
                if (mSendToken != null)
                {
                    // 继续之前可能未发送成功的数据
                    if (!mHasBack || !mHasSent)
                    {
                        // Resends the whole package still in mSendBuffer: the offset goes back to
                        // 0 while the length stays. mHasSent false blocks SendLogic until
                        // ProcessSend finishes this replay.
                        mSendToken.ResetOffset();
                        mHasSent = false;
                        StartSend();
                    }
                }
                else
                {
                    mSendToken = new UserToken();
                }
                // Set after the replay is started, so no reply is awaited for a replayed request;
                // SendLogic continues once its bytes are written.
                mHasBack = true;

                // Receiving starts after any replay, and from then on each completed frame
                // restarts the next receive.
                StartRecv();

                return true;
            }
            catch (System.Exception e)
            {
                Logger("[Error] StartLocalWork:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Producer side of the send queue, callable from any thread: it enqueues under the lock
        /// and wakes SendLogic. A null Table is ignored. The Table is packed later on the Send
        /// thread, not here.
        /// </summary>
        private void BeginSend(Table _tab)
        {
            if (_tab == null)
            {
                return;
            }

            lock (mSyncRootSend)
            {
                mQSend.Enqueue(_tab);
            }

            mSendEvent.Set();
        }

        /// <summary>
        /// Discards every queued package and forgets any outstanding send or reply, so the next
        /// BeginSend starts at once. It does not wake the Send thread itself, and it does not stop
        /// a send that is already in progress.
        /// </summary>
        public void ClearAllSendPackages()
        {
            lock (mSyncRootSend)
            {
                if (mQSend != null)
                {
                    mQSend.Clear();
                }
                mHasBack = true;
                mHasSent = true;
            }
        }

        /// <summary>
        /// Send loop. On each wake it does nothing while a package is still being written or a
        /// reply is awaited. Otherwise it takes the oldest queued Table, packs it into mSendBuffer
        /// and starts the asynchronous send. It starts at most one package per wake, and the next
        /// wake comes from ProcessSend or CallbackEntry.
        /// </summary>
        private void SendLogic()
        {
            Table tab = null;
            while (true)
            {
                try
                {
                    mSendEvent.WaitOne();

                    // 有可能还没来得及清空
                    if (!mHasSent || !mHasBack)
                    {
                        // Going back to wait is enough: the code that frees the slot (ProcessSend,
                        // StartSend or CallbackEntry) calls mSendEvent.Set.
                        continue;
                    }
                    // Takes the first queued Table, or stops with tab == null when the queue is
                    // empty; the lock is held only for the Dequeue.
                    while (true)
                    {
                        lock (mSyncRootSend)
                        {
                            if (mQSend.Count > 0)
                            {
                                tab = mQSend.Dequeue();
                            }
                            else
                            {
                                tab = null;
                                break;
                            }
                        }
                        if (tab != null)
                        {
                            break;
                        }
                    }
                    if (tab == null)
                    {
                        continue;
                    }

                    // Packing happens here on the Send thread, so request methods return before
                    // serialization.
                    byte[] bPackage = tab.Pack();
                    // An oversized or unpackable Table is logged and dropped. Other queued Tables
                    // wait for the next signal, because the loop goes back to WaitOne.
                    if (bPackage == null || bPackage.Length > mMaxPackageLength)
                    {
                        Logger("[丢包] 请求包过长，无法发送");
                        continue;
                    }

                    // Marks the slot busy before any byte goes out, so a wake that arrives during
                    // the send sees the slot as taken.
                    mHasSent = false;
                    // Only NormalWithReturn and HeartBeat Tables wait for a reply. The reply is
                    // matched by FuncId alone, so any returned Table with that id releases the
                    // slot. Normal Tables free the slot once their bytes are written.
                    if(tab.Signal == DataSignal.NormalWithReturn || tab.Signal == DataSignal.HeartBeat)
                    {
                        mSendingFuncId = tab.FuncId;
                        mHasBack = false;
                    }

                    // The package goes to the fixed buffer. This is what lets StartLocalWork
                    // replay it after a reconnect.
                    Buffer.BlockCopy(bPackage, 0, mSendBuffer, 0, bPackage.Length);

                    if (mSendToken == null)
                    {
                        mSendToken = new UserToken();
                    }
                    else
                    {
                        mSendToken.Reset();
                    }

                    // The length drives both StartSend's window and ProcessSend's completion test.
                    mSendToken.Length = bPackage.Length;
                    mSendToken.IsReturnRequired = (tab.Signal == DataSignal.NormalWithReturn || tab.Signal == DataSignal.HeartBeat);

                    Logger("=========================> " + tab.FuncId + " is sent, mode = " + mSendToken.IsReturnRequired);

                    tab = null;
                    bPackage = null;

                    // Starts writing. If the router socket is gone, StartSend fails into
                    // TransferException and mHasSent stays false until StartLocalWork replays the
                    // package.
                    StartSend();
                }
                catch (System.Exception e)
                {
                    // Any exception in one iteration is logged and the loop continues, so a single
                    // bad Table cannot end the Send thread.
                    Logger("[Error] SendLogic:" + e.Message);
                    if (mSendEvent == null)
                    {
                        mSendEvent = new AutoResetEvent(false);
                    }
                }
            }
        }

        /// <summary>
        /// The setter raises values below 3 to 3. For example, setting 1 stores 3.
        /// </summary>
        public int HeartBeatGap
        {
            get { return mHeartBeatGap; }
            set
            {
                mHeartBeatGap = (value < 3 ? 3 : value);
            }
        }

        /// <summary>
        /// Blocking liveness check. Within mHeartBeatGap seconds of the last check it returns true
        /// without touching the network. Otherwise it queues a HeartBeat Table and waits up to 1000
        /// ms for CallbackEntry to see a HeartAck, returning whether that happened.
        /// </summary>
        public bool HeartBeat()
        {
            // For example, with a gap of 5 and a last check at 12:00:00, a call at 12:00:03
            // returns true at once, and a call at 12:00:06 sends.
            if (mLastHeartBeat.AddSeconds(mHeartBeatGap) > DateTime.Now)
            {
                return true;
            }
            // The clock moves before sending, so another call during the wait takes the early
            // return instead of queuing a second heartbeat.
            mLastHeartBeat = DateTime.Now;

            if (mHeartBeatTimerEvent == null)
            {
                mHeartBeatTimerEvent = new AutoResetEvent(false);
            }
            // Cleared before the send, so only an ack that arrives after this point can make the
            // result true.
            isAlive = false;
            // Goes through the normal queue with FuncId 0, so it waits behind any request whose
            // reply is still pending and can miss the 1000 ms window.
            BeginSend(new Table().QuickSet(DataSignal.HeartBeat, 0));
            // Blocks the calling thread for up to one second; a HeartAck that arrives in time ends
            // the wait early.
            mHeartBeatTimerEvent.WaitOne(1000, false);
            mLastHeartBeat = DateTime.Now;
            // False can mean no ack yet, not necessarily a dead connection; a later HeartAck still
            // sets isAlive and frees the send slot.
            return isAlive;
        }
        private void HB_Send_Completed(object sender, SocketAsyncEventArgs args)
        {
            ProcessSendHeartBeat();
        }

        private void StartSendHeartBeat()
        {
            bool isPending = true;
            try
            {
                if (mHeartBeatToken == null || mHeartBeatArgs == null)
                {
                    mHeartBeatTimerEvent.Set();
                    return;
                }

                if (mHeartBeatToken.Offset >= mHeartBeatLength)
                {
                    return;
                }
                mHeartBeatArgs.SetBuffer(mHeartBeat, mHeartBeatToken.Offset, mHeartBeatLength - mHeartBeatToken.Offset);
                isPending = mRouterSocket.SendAsync(mHeartBeatArgs);
            }
            catch (System.Exception e)
            {
                Logger("[Error] StartSendHeartBeat: " + e.Message);
                mHeartBeatTimerEvent.Set();
                return;
            }
            if (!isPending)
            {
                ProcessSendHeartBeat();
            }
        }
        private void ProcessSendHeartBeat()
        {
            try
            {
                if (mHeartBeatArgs == null || mHeartBeatToken == null || mHeartBeatArgs.SocketError != SocketError.Success || mHeartBeatArgs.BytesTransferred <= 0)
                {
                    mHeartBeatTimerEvent.Set();
                    return;
                }

                mHeartBeatToken.OffsetBytes(mHeartBeatArgs.BytesTransferred);
                if (mHeartBeatToken.Offset < mHeartBeatLength)	// 未发送完成
                {
                    StartSendHeartBeat();
                }
            }
            catch (System.Exception e)
            {
                Logger("[Error] ProcessSendHeartBeat: " + e.Message);
                mHeartBeatTimerEvent.Set();
            }
        }
        #endregion

        #region 收发处理
        /// <summary>
        /// Shared completion handler for mRecvArgs and mSendArgs; LastOperation tells which one
        /// finished.
        /// </summary>
        private void IO_Complete(object _sender, SocketAsyncEventArgs _args)
        {
            switch (_args.LastOperation)
            {
                case SocketAsyncOperation.Receive:		// 接收器
                    ProcessRecv();
                    break;
                case SocketAsyncOperation.Send:		// 发送器
                    ProcessSend();
                    break;
				default:
					Logger("[逻辑异常] 侦测到无法处理的完成信号:" + _args.LastOperation);
					break;
            }
        }
        #endregion

        #region 接收模块
        /// <summary>
        /// Zeroes the 3-byte length header before each frame, so no byte from the previous header
        /// carries over.
        /// </summary>
        private void ClearRecvHeadBuffer()
        {
            mRecvHeadBuffer[0] = 0;
            mRecvHeadBuffer[1] = 0;
            mRecvHeadBuffer[2] = 0;
        }

        /// <summary>
        /// Frame reader. While the token is in the header phase it reads the missing part of the
        /// 3-byte length. In the body phase it checks that length, hands off a completed body, or
        /// reads the missing part of the body. ProcessRecv calls it again after every receive,
        /// which forms the receive loop.
        /// </summary>
        private void StartRecv()
        {
            bool isPending = true;
            try
            {
                // Created lazily in case StartLocalWork's args were disposed by DisableServer.
                if (mRecvArgs == null)
                {
                    mRecvArgs = new SocketAsyncEventArgs();
                    mRecvArgs.Completed += new EventHandler<SocketAsyncEventArgs>(IO_Complete);
                }

                if (mRecvToken.IsHead)
                {
                    // For example, after 1 header byte the window is offset 1, count 2.
                    if (mRecvToken.Offset >= 0 && mRecvToken.Offset < 3)	// 校验头信息还未接收完全
                    {
                        mRecvArgs.SetBuffer(mRecvHeadBuffer, mRecvToken.Offset, 3 - mRecvToken.Offset);
                    }
                    else if (mRecvToken.Offset == 3)	// 头接收完成
                    {
                        mRecvToken.IsHead = false;
                    }
                    else // 头信息异常
                    {
                        // An offset outside 0..3 means the token is out of step with the stream;
                        // receiving stops here and only IsTransferNormal reports it.
                        Logger("[通讯异常] 接收包头数据不合法: offset = " + mRecvToken.Offset);
                        TransferException();
                        return;
                    }
                }

                if (!mRecvToken.IsHead)
                {
                    // Offset 0 in the body phase means the header has just completed, so the
                    // length is decoded before any body byte is read.
                    if (mRecvToken.Offset == 0)	// 标记包长
                    {
                        // Big-endian 24-bit length. For example, header bytes 00 01 2C give
                        // 0*65536 + 1*256 + 44 = 300 body bytes.
                        int dataLength = mRecvHeadBuffer[0] * 256 * 256 + mRecvHeadBuffer[1] * 256 + mRecvHeadBuffer[2];
                        // Lengths of 0 or above 1 MiB are rejected. Three bytes could encode up to
                        // 16,777,215, but the body buffer holds only 1,048,576.
                        if (dataLength > mMaxPackageLength || dataLength <= 0)
                        {
                            Logger("[通讯异常] 接收数据包长度非法: length = " + dataLength);
                            TransferException();
                            return;
                        }

                        mRecvToken.Length = dataLength;
                    }
                    else if (mRecvToken.Offset == mRecvToken.Length) // 已收到的数据长度与期望长度相等-------接收完毕
                    {
                        // Copies exactly Length bytes out of the shared body buffer; the copy is
                        // what the Back thread later parses.
                        byte[] bInstance = new byte[mRecvToken.Length];
                        Buffer.BlockCopy(mRecvBodyBuffer, 0, bInstance, 0, mRecvToken.Length);
                        BeginCallback(bInstance);
                        bInstance = null;

                        // Resets the token and header bytes for the next frame, then starts
                        // receiving it.
                        mRecvToken.Reset();
                        ClearRecvHeadBuffer();	// 以便下一次检查头数据
                        StartRecv();
                        return;
                    }
                    else if (mRecvToken.Offset > mRecvToken.Length || mRecvToken.Offset < 0) //出错情况：offset > length
                    {
                        // An offset past the declared length or below zero stops the receive loop,
                        // the same way as the header errors.
                        Logger("[通讯异常] 接收数据包不合法: offset = " + mRecvToken.Offset + ", length = " + mRecvToken.Length);
                        TransferException();
                        return;
                    }

                    // Reads only the missing part of the body. For example, Length 300 with 120
                    // bytes in gives offset 120, count 180.
                    mRecvArgs.SetBuffer(mRecvBodyBuffer, mRecvToken.Offset, mRecvToken.Length - mRecvToken.Offset);
                }
                // The router socket is shared with the sender; reads and writes use separate args
                // and proceed independently.
                isPending = mRouterSocket.ReceiveAsync(mRecvArgs);
            }
            catch (System.Exception e)
            {
                Logger("[Error] 接收异常 : " + e.Message);
                TransferException();
                return;
            }
            // Synchronous completion, processed inline. A long run of synchronous receives nests
            // StartRecv and ProcessRecv calls.
            if (!isPending)
            {
                ProcessRecv();
            }
        }

        /// <summary>
        /// Accounts for one completed receive and keeps the receive loop going. A full header
        /// switches the token to the body phase with the offset back at 0, and a full body is
        /// handed to BeginCallback before the next frame starts. A socket error or a zero-byte read
        /// (peer closed) ends the loop and clears IsTransferNormal.
        /// </summary>
        private void ProcessRecv()
        {
            try
            {
                // After this return nothing restarts receiving on this socket until a new
                // connection runs StartLocalWork.
                if (mRecvArgs.SocketError != SocketError.Success || mRecvArgs.BytesTransferred <= 0)
                {
                    Logger("[Warning] \t接收器或UserToken丢失");
                    TransferException();
                    // 此次接收的数据丢失，由UI重新发送请求
                    return;
                }
                // Offset counts header bytes in the header phase and body bytes in the body phase;
                // the phase switch below resets it.
                mRecvToken.OffsetBytes(mRecvArgs.BytesTransferred);
                if (mRecvToken.IsHead)
                {
                    // The offset goes back to 0 so StartRecv sees the body phase at offset 0 and
                    // decodes the length from mRecvHeadBuffer.
                    if (mRecvToken.Offset == 3)	// 接收到头部校验信息
                    {
                        mRecvToken.IsHead = false;
                        mRecvToken.ResetOffset();
                    }
                }
                else
                {
                    // Full body received: the same hand-off and reset as in StartRecv, with
                    // StartRecv issuing the next read.
                    if (mRecvToken.Offset == mRecvToken.Length)		// 接收数据完成
                    {
                        byte[] bInstance = new byte[mRecvToken.Length];
                        Buffer.BlockCopy(mRecvBodyBuffer, 0, bInstance, 0, mRecvToken.Length);
                        BeginCallback(bInstance);
                        bInstance = null;

                        mRecvToken.Reset();
                        ClearRecvHeadBuffer();
                        StartRecv();
                        return;
                    }
                }
            }
            catch (System.Exception e)
            {
                Logger("[Error] ProcessRecv : " + e.Message);
                TransferException();
                return;
            }
            // Partial header or body: StartRecv works out the next window from the updated token.
            StartRecv();
        }
        /// <summary>
        /// Hands one frame body from the socket thread to the Back thread. The body is only queued
        /// here; parsing and user callbacks happen on the Back thread, so the next receive is not
        /// delayed by them.
        /// </summary>
        private void BeginCallback(byte[] _data)
        {
            try
            {
                if (_data == null)
                {
                    return;
                }

                lock (mSyncRootRecv)
                {
                    mQRecv.Enqueue(_data);
                }

                // Wakes the Back thread; several frames queued before it wakes are all handled in
                // one drain.
                mBackEvent.Set();
            }
            catch (System.Exception e)
            {
                Logger("[Error] BeginCallback : " + e.Message);
            }
        }

        /// <summary>
        /// Back thread loop: it wakes on mBackEvent and empties the receive queue. Each body
        /// becomes a Table through Table.CreateTable and goes to CallbackEntry, in the order the
        /// frames arrived.
        /// </summary>
        private void CallbackLogic()
        {
            while (true)
            {
                try
                {
                    mBackEvent.WaitOne();

                    // The queue is drained fully, because an AutoResetEvent merges several Sets
                    // into one wake.
                    while (true)
                    {
                        byte[] data = null;
                        // The lock is held only for Dequeue, so BeginCallback can keep enqueuing
                        // while a callback runs.
                        lock (mSyncRootRecv)
                        {
                            if (mQRecv.Count > 0)
                            {
                                data = mQRecv.Dequeue();
                            }
                            else
                            {
                                break;
                            }
                        }

                        // A body that does not parse yields null and is skipped without a
                        // callback.
                        Table result = Table.CreateTable(data);
                        if (result == null)
                        {
                            continue;
                        }
                        // Runs on this thread. If a handler throws, the catch below logs it, and
                        // anything still queued waits until the next frame sets mBackEvent.
                        CallbackEntry(result);
                    }
                }
                catch (System.Exception e)
                {
                    Logger("[Warning] CallbackLogic : " + e.Message);
                    if (mBackEvent == null)
                    {
                        mBackEvent = new AutoResetEvent(false);
                    }
                }
            }
        }
        #endregion

        #region 发送模块
        /// <summary>
        /// Writes the part of mSendBuffer not yet sent. When the offset already equals the length
        /// it marks the package sent and wakes SendLogic instead. Exceptions, such as a null router
        /// socket, go to TransferException and leave mHasSent false.
        /// </summary>
        private void StartSend()
        {
            bool isPending = true;
            try
            {
                // Also covers a zero-length token, which finishes at once without touching the
                // socket.
                if (mSendToken.Offset >= mSendToken.Length)	// 发送完毕
                {
                    mHasSent = true;
                    mSendEvent.Set();
                    return;
                }

                if (mSendArgs == null)
                {
                    mSendArgs = new SocketAsyncEventArgs();
                    mSendArgs.Completed += new EventHandler<SocketAsyncEventArgs>(IO_Complete);
                }

                // For example, Length 500 with 300 bytes sent gives offset 300, count 200.
                mSendArgs.SetBuffer(mSendBuffer, mSendToken.Offset, mSendToken.Length - mSendToken.Offset);
                // A send completed synchronously is processed inline below, so StartSend and
                // ProcessSend may recurse for a package written in many small pieces.
                isPending = mRouterSocket.SendAsync(mSendArgs);
            }
            catch (System.Exception e)
            {
                Logger("[Error] StartSend : " + e.Message);
                TransferException();
                return;
            }
            if (!isPending)
            {
                ProcessSend();
            }
        }

        /// <summary>
        /// Counts bytes written. When the package is complete it marks mHasSent and wakes
        /// SendLogic; otherwise it sends the rest. Errors and zero-byte sends leave mHasSent false,
        /// which holds the queue until a reconnect replays the package.
        /// </summary>
        private void ProcessSend()
        {
            try
            {
                if (mSendArgs.SocketError != SocketError.Success || mSendArgs.BytesTransferred <= 0)
                {
                    Logger("[通讯异常] 发送错误:" + mSendArgs.SocketError + "," + mSendArgs.BytesTransferred);
                    TransferException();
                    return;
                }

                mSendToken.OffsetBytes(mSendArgs.BytesTransferred);
                // The slot may stay taken even now: for a reply-required package mHasBack stays
                // false until CallbackEntry sees the reply.
                if (mSendToken.Offset >= mSendToken.Length)	// 请求发送已成功
                {
                    mHasSent = true;
                    mSendEvent.Set();
                }
                else	// 请求发送未完成
                {
                    // TCP may accept fewer bytes than requested; the next window starts at the
                    // updated offset.
                    StartSend();
                }
            }
            catch (System.Exception e)
            {
                Logger("[Error] ProcessSend : " + e.Message);
                TransferException();
                return;
            }
        }
        #endregion

        #region 关闭模块
        /// <summary>
        /// Splits a 64-bit value into an address and a port using the machine's byte order. Bytes
        /// 0..3 become "b0.b1.b2.b3", and bytes 4..7 are read as an Int32 port; on a little-endian
        /// machine port bytes 90 1F 00 00 give 0x1F90 = 8080.
        /// </summary>
        private bool NodeNum2Str(long _numNode, out string _ip, out int _port)
        {
            byte[] bIP = BitConverter.GetBytes(_numNode);
            if (bIP == null || bIP.Length < 8)
            {
                _ip = string.Empty;
                _port = 0;
                return false;
            }
            _ip = string.Format("{0}.{1}.{2}.{3}", bIP[0], bIP[1], bIP[2], bIP[3]);
            _port = BitConverter.ToInt32(bIP, 4);
            return true;
        }
        /// <summary>
        /// URL -> IP
        /// </summary>
        private bool GetIPEndPoint(string _ip, int _port, out IPEndPoint _endPoint)
        {
            // Resolves text to an endpoint, logging every address found. It returns false and a
            // null endpoint on any failure, including an empty result, whose ipAdds[0] throws and
            // is caught below.
            try
            {
                Logger(" ip is " + _ip);
                // Accepts both host names and literal addresses; NodeNum2Str's dotted text comes
                // through this same call.
                IPAddress[] ipAdds = Dns.GetHostAddresses(_ip);
                if (ipAdds != null)
                {
                    // Starts with the first address and switches to the first IPv4 address if the
                    // first one is not IPv4. Once an IPv4 address is chosen the condition is
                    // false, so later entries never replace it.
                    IPAddress target = ipAdds[0];
                    foreach (IPAddress ip in ipAdds)
                    {
                        Logger(ip.ToString());
                        if (target.AddressFamily != AddressFamily.InterNetwork && ip.AddressFamily == AddressFamily.InterNetwork)
                        {
                            target = ip;
                        }
                    }
                    // The port is used as given; a value outside 0..65535 makes the IPEndPoint
                    // constructor throw, which the catch below turns into false.
                    _endPoint = new IPEndPoint(target, _port);
                    return true;
                }
                _endPoint = null;
                Logger("IP Info Is Null!");
                return false;
            }
            catch (System.Exception e)
            {
                Logger("GetIPEndPointException:" + e.Message);
                _endPoint = null;
                return false;
            }
        }
        /// <summary>
        /// Decodes the gateway's 8 bytes into the router endpoint: read as Int64, XOR with
        /// mSecretor, split by NodeNum2Str, then resolve through GetIPEndPoint.
        /// </summary>
        private bool GetPointByByte(byte[] _bytes, out IPEndPoint _endPoint)
        {
            _endPoint = null;
            try
            {
                string ip = string.Empty;
                int port = 0;
                // BitConverter reads in machine byte order, the same order NodeNum2Str uses to
                // split the value, so the bytes map consistently within one machine.
                if (!NodeNum2Str(BitConverter.ToInt64(_bytes, 0) ^ mSecretor, out ip, out port))
                {
                    return false;
                }
                return GetIPEndPoint(ip, port, out _endPoint);
            }
            catch (System.Exception e)
            {
                Logger("GetPointByByteException:" + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Closes a socket and always clears the caller's field through ref, even if Close throws;
        /// the error is only logged. A null field is left alone, so calling it twice is harmless.
        /// </summary>
        private void FreeSocket(ref Socket _socket)
        {
            if (_socket != null)
            {
                try
                {
                    _socket.Close();
                }
                catch (System.Exception e)
                {
                    Logger("[Error] " + e.Message + "\n[Trace]" + e.StackTrace);
                }
                finally
                {
                    _socket = null;
                }
            }
        }

        /// <summary>
        /// Same pattern for args: Dispose errors are logged and the caller's field is set to null
        /// in every case.
        /// </summary>
        private void FreeArgs(ref SocketAsyncEventArgs _args)
        {
            if (_args != null)
            {
                try
                {
                    _args.Dispose();
                }
                catch (System.Exception e)
                {
                    Logger("[Error] " + e.Message + "\n[Trace] " + e.StackTrace);
                }
                finally
                {
                    _args = null;
                }
            }
        }
        #endregion
        #endregion
        #endregion ===============================↑↑↑↑↑↑ Router模块 ↑↑↑↑↑↑=================================
        #region ================= LoggerEvent =====================
        /// <summary>
        /// Forwards a message to LoggerEvent when a handler is attached and ignores any exception a
        /// handler throws, so logging can never break a socket or worker path.
        /// </summary>
        private void Logger(string _log)
        {
            if (LoggerEvent == null)
            {
                return;
            }
            try
            {
                LoggerEvent(_log);
            }
            catch
            {
            }
        }
        #endregion ================= LoggerEvent =====================

        /// <summary>
        /// Set by CallbackEntry on the Back thread and read by HeartBeat on the caller's thread
        /// after its wait, without a lock.
        /// </summary>
        private bool isAlive = false;


        #region ================= Request =====================

        /// <summary>
        /// Queues FuncId 10000 with four columns: player id, cost mode, speed mode and history
        /// score, each as decimal text. It always uses NormalWithReturn, so later requests wait
        /// until a reply with FuncId 10000 arrives.
        /// </summary>
        public void ApplyForPvp(uint _playerId, byte _costMode, byte _isSpeedMode, uint _historyScore)
        {
            try
            {
                Table tab = new Table();
                // Declares four columns; the AddRecord call must supply exactly as many values in
                // the same order.
                tab.InitTable(4, false);
                tab.FuncId = 10000;
                tab.Signal = DataSignal.NormalWithReturn;

                tab.AddRecord(_playerId.ToString(), _costMode.ToString(), _isSpeedMode.ToString(), _historyScore.ToString());

                // Only queues the Table; success here says nothing about delivery, and the reply
                // comes through CallbackEntry on the Back thread.
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ApplyForPvp_Exception:" + e.Message);

                // A local failure while building the request becomes a one-column BadRequest Table
                // named "error_info" with the same FuncId. Listeners therefore get a result for
                // this function either way.
                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 10000;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ApplyForPvp_Exception:" + e.Message);

                // The error Table skips the network and goes to CallbackEntry on the caller's
                // thread. If its FuncId equals the one being awaited, it also releases the send
                // slot.
                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 10001 with player id, cost mode and run mode. It always uses Normal, so no
        /// reply is awaited and the next request may go once these bytes are written.
        /// </summary>
        public void TryCancelPvp(uint _playerId, byte _costMode, byte _runMode)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 10001;
                tab.Signal = DataSignal.Normal;

                tab.AddRecord(_playerId.ToString(), _costMode.ToString(), _runMode.ToString());

                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TryCancelPvp_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 10001;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TryCancelPvp_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        

        /// <summary>
        /// Queues FuncId 20000 with six columns: game id, host id, channel, platform, refresh token
        /// and app channel, always NormalWithReturn.
        /// </summary>
        public void SDKLogin(string _gameId, int _hostId, string _channel, string _platform, string _refresh_token, byte _app_channel)
        {
            // Called outside the try, so an exception from the global EnableServer reaches the
            // caller instead of becoming an error Table.
            PublicHolder.Instance.GlobalData.EnableServer(true);

            try
            {
                Table tab = new Table();
                tab.InitTable(6, false);
                tab.FuncId = 20000;
                tab.Signal = DataSignal.NormalWithReturn;
                tab.AddRecord(_gameId, _hostId.ToString(), _channel, _platform, _refresh_token, _app_channel.ToString());
                BeginSend(tab);
                // Also logs through the global logger; this runs only if queuing did not throw.
                PublicHolder.Instance.GlobalData.Logger("    protected SDKLogin() - oauth", false);
            }
            catch (System.Exception e)
            {
                Logger("sdkLogin exception: " + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 20000;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("sdkLogin exception: " + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Second overload, FuncId 20001, with eight columns: game id, host id, channel, platform,
        /// ip, username, session id and app channel. Same global set-up and error handling as the
        /// six-argument version.
        /// </summary>
        public void SDKLogin(string _gameId, int _hostId, string _channel, string _platform, 
            string _ip, string _username, string _sessionId, int _app_channel)
        {
            PublicHolder.Instance.GlobalData.EnableServer(true);

            try
            {
                Table tab = new Table();
                tab.InitTable(8, false);
                tab.FuncId = 20001;
                tab.Signal = DataSignal.NormalWithReturn;
                tab.AddRecord(_gameId, _hostId.ToString(), _channel, _platform, 
                    _ip, _username, _sessionId, _app_channel.ToString());
                BeginSend(tab);
                PublicHolder.Instance.GlobalData.Logger("    protected SDKLogin() - sauth", false);
            }
            catch (System.Exception e)
            {
                Logger("sdkLogin exception: " + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 20001;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("sdkLogin exception: " + e.Message);

                CallbackEntry(errorTab);
            }
        }


        /// <summary>
        /// Queues FuncId 1 with social-network type, social-network id and guid. With
        /// isReturnRequired false the Signal is Normal: SendLogic does not wait for a reply, and
        /// the next queued request goes once these bytes are written.
        /// </summary>
        public void PlayerLogin(byte _snType, string _snId, string _guid, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 1;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);

                tab.AddRecord(_snType.ToString(), _snId, _guid);

                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PlayerLogin_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 1;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PlayerLogin_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 2 with one column, _id. The Signal depends on isReturnRequired as in
        /// PlayerLogin.
        /// </summary>
        public void InitSystem(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 2;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("InitSystem_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 2;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("InitSystem_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 3 with one column, _id.
        /// </summary>
        public void GetFriendInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 3;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("GetFriendInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 3;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetFriendInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 4 with my id, social-network type and the friend's social-network id, in
        /// that column order.
        /// </summary>
        public void AddFriendWithSocialNetwork(uint _myId, byte _snType, string _friendSnId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 4;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _snType.ToString(), _friendSnId);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("AddFriendWithSocialNetwork_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 4;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("AddFriendWithSocialNetwork_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 5 with my id and friend id.
        /// </summary>
        public void AddFriendWithID(uint _myId, uint _friendId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 5;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _friendId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("AddFriendWithID_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 5;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("AddFriendWithID_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 6 with my id and friend id, the same layout as FuncId 5; only the function
        /// id tells the two apart.
        /// </summary>
        public void DelFriend(uint _myId, uint _friendId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 6;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _friendId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("DelFriend_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 6;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("DelFriend_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 7 with my id and friend id.
        /// </summary>
        public void GiveEnergy(uint _myId, uint _friendId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 7;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _friendId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GiveEnergy_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 7;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GiveEnergy_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 8 with _id and the byte _hintOrNot as decimal text.
        /// </summary>
        public void HintWhenEnergyFull(uint _id, byte _hintOrNot, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 8;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _hintOrNot.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("HintWhenEnergyFull_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 8;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("HintWhenEnergyFull_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 9 with _id and _mode.
        /// </summary>
        public void ReadMessage(uint _id, uint _mode, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2,  false);
                tab.FuncId = 9;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _mode.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("ReadMessage_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 9;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ReadMessage_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 10 with five columns: id, message type, the two validity strings exactly
        /// as given, and _rnd. The strings are not parsed or checked here.
        /// </summary>
        public void ExecMessage(uint _id, byte _msgType, string _str_beginValid, string _str_endValid, uint _rnd, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 10;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _msgType.ToString(), _str_beginValid, _str_endValid, _rnd.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("ExecMessage_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 10;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ExecMessage_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
            
        }

        /// <summary>
        /// Queues FuncId 11 with one column, _id.
        /// </summary>
        public void ExecAllMessages(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 11;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("ExecAllMessages_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 11;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ExecAllMessages_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 12 with one column, _myId.
        /// </summary>
        public void GetTutorialInfo(uint _myId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 12;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetTutorialInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 12;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetTutorialInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 13 with _myId and _unlockItem.
        /// </summary>
        public void UnlockTutorial(uint _myId, byte _unlockItem, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2,  false);
                tab.FuncId = 13;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _unlockItem.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UnlockTutorial_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 13;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UnlockTutorial_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 14 with _myId and _passItem.
        /// </summary>
        public void PassTutorial(uint _myId, byte _passItem, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 14;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _passItem.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PassTutorial_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 14;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PassTutorial_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 15 with _id and _type.
        /// </summary>
        public void AddCoinByJade(uint _id, byte _type, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 15;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("AddCoinByJade_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 15;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("AddCoinByJade_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 16 with one column, _id.
        /// </summary>
        public void GetBankInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 16;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetBankInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 16;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetBankInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 17 with _id and _ninjaIndex.
        /// </summary>
        public void SelectNinja(uint _id, byte _ninjaIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 17;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninjaIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SelectNinja_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 17;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SelectNinja_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 18 with three columns: id, ninja index and sword index.
        /// </summary>
        public void ChangeSword(uint _id, byte _ninjaIndex, byte _swordIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 18;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninjaIndex.ToString(), _swordIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ChangeSword_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 18;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ChangeSword_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 19 with _id and _dragonIndex.
        /// </summary>
        public void SelectDragon(uint _id, byte _dragonIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 19;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _dragonIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SelectDragon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 19;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SelectDragon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 20 with _id and _dragonIndex, the same layout as FuncId 19.
        /// </summary>
        public void UnlockDragon(uint _id, byte _dragonIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 20;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _dragonIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UnlockDragon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 20;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UnlockDragon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 21 with one column, _id.
        /// </summary>
        public void GetEverydayTaskInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 21;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetEverydayTaskInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 21;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetEverydayTaskInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 22 with _id and the nickname text as given; its length is limited only by
        /// the 1 MiB package cap in SendLogic.
        /// </summary>
        public void SetNickname(uint _id, string _nickname, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 22;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _nickname);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetNickname_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 22;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetNickname_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 23 with one column, _id.
        /// </summary>
        public void GetCompetitorInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 23;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetCompetitorInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 23;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetCompetitorInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 24 with no columns; QuickSet fills in only the signal and function id.
        /// </summary>
        public void GetCompetitionStatus(bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                // QuickSet returns the Table it configures, and that result is what gets queued.
                tab = tab.QuickSet((isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal), 24);
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("GetCompetitionStatus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 24;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetCompetitionStatus_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 25 with no columns, built through QuickSet like FuncId 24.
        /// </summary>
        public void GetCurrentOnlineNoticeInfo(bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab = tab.QuickSet((isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal), 25);
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("GetCurrentOnlineNoticeInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 25;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetCurrentOnlineNoticeInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 26 with one column, _id.
        /// </summary>
        public void GetVirtualRankInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 26;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetVirtualRankInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 26;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetVirtualRankInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 27 with _id and _score.
        /// </summary>
        public void SetVirtualRankScore(uint _id, uint _score, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2,  false);
                tab.FuncId = 27;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _score.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetVirtualRankScore_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 27;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetVirtualRankScore_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 28 with one column, _id.
        /// </summary>
        public void PassVirtualRank(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 28;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PassVirtualRank_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 28;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PassVirtualRank_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 29 with one column, _id.
        /// </summary>
        public void ReadCompetitionReward(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 29;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ReadCompetitionReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 29;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ReadCompetitionReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 30 with one column, _id.
        /// </summary>
        public void GetCompetitionReward(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 30;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetCompetitionReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 30;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetCompetitionReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 31 with id, activity id and amount.
        /// </summary>
        public void ExecSystemActivity(uint _id, uint _activityId, uint _amount, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 31;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _activityId.ToString(), _amount.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ExecSystemActivity_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 31;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ExecSystemActivity_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 32 with my id, the friend's social-network type and the friend's
        /// social-network id.
        /// </summary>
        public void IniviteFriendToOurGame(uint _myId, byte _friendSnType, string _friendSnId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 32;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _friendSnType.ToString(), _friendSnId);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("IniviteFriendToOurGame_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 32;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("IniviteFriendToOurGame_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 33 with one column, _myId.
        /// </summary>
        public void GetInvitedFriendId(uint _myId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 33;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetInvitedFriendId_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 33;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetInvitedFriendId_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 34 with fifteen columns, in this order: id, ip, device model, height,
        /// width, os name, os version, mac address, udid, nation, app channel, app version, isp,
        /// role level and root flag.
        /// </summary>
        public void UpdateLogInfo(uint _id, string _ip, string _device_model, uint _device_height, uint _device_width,
			byte _os_name, string _os_ver, string _mac_addr, string _udid, int _nation, byte _app_channel, string _app_ver, string _isp, uint _role_level,byte _is_root, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(15,  false);
                tab.FuncId = 34;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ip, _device_model, _device_height.ToString(), _device_width.ToString(),
					_os_name.ToString(), _os_ver, _mac_addr, _udid, _nation.ToString(), _app_channel.ToString(), _app_ver, _isp, _role_level.ToString(),_is_root.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UpdateLogInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 34;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UpdateLogInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 35 with one column, _id.
        /// </summary>
        public void SetLogActivation(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 35;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetLogActivation_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 35;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetLogActivation_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 36 with one column, _id.
        /// </summary>
        public void SetLogLogin(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 36;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetLogLogin_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 36;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetLogLogin_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 37 with four columns: id, scene, last operation and money sum.
        /// </summary>
        public void SetLogLogout(uint _id, byte _scene, byte _last_operation, uint _money_sum, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(4,  false);
                tab.FuncId = 37;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _scene.ToString(), _last_operation.ToString(), _money_sum.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetLogLogout_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 37;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetLogLogout_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 38 with social-network type and social-network id. It needs no player id,
        /// so it can run before login.
        /// </summary>
        public void CheckAccount(byte _snType, string _snId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 38;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_snType.ToString(), _snId);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("CheckAccount_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 38;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("CheckAccount_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 39 with the guest account text, social-network type and social-network id.
        /// </summary>
        public void SwitchAccount(string _guestAccount, byte _snType, string _snId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 39;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_guestAccount, _snType.ToString(), _snId);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SwitchAccount_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 39;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SwitchAccount_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 40 with no columns, built through QuickSet.
        /// </summary>
        public void CheckMaintenance(bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab = tab.QuickSet((isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal), 40);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("CheckMaintenance_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 40;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("CheckMaintenance_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 41 with id, activation id and code.
        /// </summary>
        public void GetActivationReward(uint _id, uint _activationId, uint _code, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 41;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _activationId.ToString(), _code.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetActivationReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 41;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetActivationReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 42 with _id and _newState.
        /// </summary>
        public void SetRejectEnergyStatus(uint _id, byte _newState, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 42;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _newState.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetRejectEnergyStatus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 42;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetRejectEnergyStatus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 43 with one column, _id.
        /// </summary>
        public void GetLoginRecord(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 43;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("GetLoginRecord_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 43;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetLoginRecord_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 44 with one column, _id.
        /// </summary>
        public void TakeLoginReward(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 44;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("TakeLoginReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 44;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeLoginReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 45 with one column, _id.
        /// </summary>
        public void GetStrangerToContinue(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 45;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
	        }
	        catch (System.Exception e)
            {
                Logger("GetStrangerToContinue_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 45;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetStrangerToContinue_Exception:" + e.Message);

                CallbackEntry(errorTab);
	        }
        }

        /// <summary>
        /// Queues FuncId 46 with my id and friend id.
        /// </summary>
        public void ConfirmToMakeFriend(uint _myId, uint _friendId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 46;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _friendId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ConfirmToMakeFriend_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 46;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ConfirmToMakeFriend_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 47 with my id and friend id, the same layout as FuncId 46.
        /// </summary>
        public void CancelToMakeFriend(uint _myId, uint _friendId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 47;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_myId.ToString(), _friendId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("CancelToMakeFriend_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 47;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("CancelToMakeFriend_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 48 with one column, _id.
        /// </summary>
        public void RefreshAddFriendBonus(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 48;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("RefreshAddFriendBonus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 48;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("RefreshAddFriendBonus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 49 with one column, the platform id byte as decimal text.
        /// </summary>
        public void GetVersionInfo(byte _platformId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 49;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_platformId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetVersionInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 49;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetVersionInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 50 with one column, _id.
        /// </summary>
        public void GetTitleMissionInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 50;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetTitleMissionInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 50;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetTitleMissionInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 51 with five columns: id followed by the four bytes _first to _fourth.
        /// </summary>
        public void InitTitleMission(uint _id, byte _first, byte _second, byte _third, byte _fourth, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 51;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _first.ToString(), _second.ToString(), _third.ToString(), _fourth.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("InitTitleMission_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 51;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("InitTitleMission_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 52 with the same five-column layout as FuncId 51.
        /// </summary>
        public void UnlockTitleMission(uint _id, byte _first, byte _second, byte _third, byte _fourth, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 52;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _first.ToString(), _second.ToString(), _third.ToString(), _fourth.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UnlockTitleMission_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 52;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UnlockTitleMission_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 53 with _id and _index.
        /// </summary>
        public void PassTitleMission(uint _id, byte _index, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 53;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _index.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PassTitleMission_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 53;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PassTitleMission_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 54 with one column, _id.
        /// </summary>
        public void TakeEverydayTaskReward(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 54;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TakeEverydayTaskReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 54;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeEverydayTaskReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 55 with five columns: id, udid, energy flag, temporary sword flag and
        /// special rice flag.
        /// </summary>
        public void StartGame(uint _id, string _udid, byte _useEnergy,
            byte _useTmpSword, byte _useSpecialRice, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 55;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid, _useEnergy.ToString(), _useTmpSword.ToString(), _useSpecialRice.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("StartGame_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 55;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("StartGame_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 56 with 28 columns, one per parameter in declaration order from _id to
        /// _thirdCtnId. Every value is sent as text; the udid goes as given.
        /// </summary>
        public void FinishGame(uint _id, string _udid, uint _gameToken, uint _taskAmount, uint _score,
            uint _coin, uint _distance, uint _timeUsed, byte _performance, byte _riceType, byte _specialSword,
            byte _itemGot, byte _paperCount, byte _openRushCount, int _openRushTime, byte _windCount, int _windTime,
            byte _fireCount, int _fireTime, byte _thunderCount, int _thunerTime, uint _killNinja, uint _killEnemy,
            byte _continueType, uint _zeroCtnId, byte _firstCtnId, byte _secondCtnId, byte _thirdCtnId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(28, false);
                tab.FuncId = 56;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid, _gameToken.ToString(), _taskAmount.ToString(), _score.ToString(),
                    _coin.ToString(), _distance.ToString(), _timeUsed.ToString(), _performance.ToString(), _riceType.ToString(), _specialSword.ToString(),
                    _itemGot.ToString(), _paperCount.ToString(), _openRushCount.ToString(), _openRushTime.ToString(), _windCount.ToString(), _windTime.ToString(),
                    _fireCount.ToString(), _fireTime.ToString(), _thunderCount.ToString(), _thunerTime.ToString(), _killNinja.ToString(), _killEnemy.ToString(),
                    _continueType.ToString(), _zeroCtnId.ToString(), _firstCtnId.ToString(), _secondCtnId.ToString(), _thirdCtnId.ToString());

                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FinishGame_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 56;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FinishGame_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 57 with one column, _id.
        /// </summary>
        public void OpenMiracleEgg(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 57;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("OpenMiracleEgg_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 57;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("OpenMiracleEgg_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 58 with id, type and amount.
        /// </summary>
        public void BuySkillBalls(uint _id, byte _type, byte _amount, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 58;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString(), _amount.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("BuySkillBalls_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 58;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("BuySkillBalls_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 59 with one column, _id.
        /// </summary>
        public void RefreshTitleByFame(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 59;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("RefreshTitleByFame_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 59;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("RefreshTitleByFame_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 60 with _id and _titleExamIndex.
        /// </summary>
        public void TakeTitleExam(uint _id, byte _titleExamIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 60;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _titleExamIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TakeTitleExam_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 60;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeTitleExam_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 61 with _id and _swordIndex.
        /// </summary>
        public void FillHammer4SwordLevelUp(uint _id, byte _swordIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 61;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _swordIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FillHammer4SwordLevelUp_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 61;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FillHammer4SwordLevelUp_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 62 with one column, _id.
        /// </summary>
        public void FillEnergy4Running(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 62;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FillEnergy4Running_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 62;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FillEnergy4Running_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 63 with six columns: id followed by _ninja0 to _ninja4.
        /// </summary>
        public void OperateNinja(uint _id, byte _ninja0, byte _ninja1, byte _ninja2, byte _ninja3, byte _ninja4, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(6, false);
                tab.FuncId = 63;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninja0.ToString(), _ninja1.ToString(), _ninja2.ToString(), _ninja3.ToString(), _ninja4.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("OperateNinja_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 63;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("OperateNinja_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 64 with twelve columns: id followed by _sword0 to _sword10.
        /// </summary>
        public void OperateSword(uint _id, byte _sword0, byte _sword1, byte _sword2, byte _sword3, byte _sword4,
            byte _sword5, byte _sword6, byte _sword7, byte _sword8, byte _sword9, byte _sword10, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(12, false);
                tab.FuncId = 64;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _sword0.ToString(), _sword1.ToString(), _sword2.ToString(), _sword3.ToString(),
                    _sword4.ToString(), _sword5.ToString(), _sword6.ToString(), _sword7.ToString(), _sword8.ToString(),
                    _sword9.ToString(), _sword10.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("OperateSword_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 64;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("OperateSword_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 65 with four columns: id, continue point, continue type and _zeroCtnId.
        /// </summary>
        public void PayContinueFee(uint _id, byte _ctnPoint, byte _ctnType, uint _zeroCtnId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(4,  false);
                tab.FuncId = 65;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ctnPoint.ToString(), _ctnType.ToString(), _zeroCtnId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PayContinueFee_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 65;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PayContinueFee_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 66 with id, type and the _yxAccount text as given.
        /// </summary>
        public void UnlockArchimedes(uint _id, byte _type, string _yxAccount, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3,  false);
                tab.FuncId = 66;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString(), _yxAccount);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UnlockArchimedes_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 66;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UnlockArchimedes_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 67 with _id and the udid text.
        /// </summary>
        public void SetUDIDInfo(uint _id, string _udid, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 67;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetUDIDInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 67;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetUDIDInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 68 with eleven columns: id followed by _ninja0 to _ninja9.
        /// </summary>
        public void OperateNinja2(uint _id, byte _ninja0, byte _ninja1, byte _ninja2, byte _ninja3, byte _ninja4,
			byte _ninja5, byte _ninja6, byte _ninja7, byte _ninja8, byte _ninja9, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(11, false);
                tab.FuncId = 68;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninja0.ToString(), _ninja1.ToString(), _ninja2.ToString(), _ninja3.ToString(),
                    _ninja4.ToString(), _ninja5.ToString(), _ninja6.ToString(), _ninja7.ToString(), _ninja8.ToString(),
                    _ninja9.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("OperateNinja2_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 68;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("OperateNinja2_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 69 with one column, _id.
        /// </summary>
        public void GetAssetCardInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 69;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetAssetCardInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 69;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetAssetCardInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 70 with one column, _id.
        /// </summary>
        public void TakeAssetCardBonus(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 70;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TakeAssetCardBonus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 70;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeAssetCardBonus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 71 with five columns: channel type, system type and the major, minor and
        /// fixed version numbers. It takes no player id.
        /// </summary>
        public void GetLinkInfo(byte _channelType, byte _sysType, int _majorVersion, int _minorVersion, int _fixedVersion, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 71;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_channelType.ToString(), _sysType.ToString(), _majorVersion.ToString(), _minorVersion.ToString(), _fixedVersion.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetLinkInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 71;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetLinkInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 72 with one column, _id.
        /// </summary>
        public void Share2AppStoreAndReward(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 72;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("Share2AppStoreAndReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 72;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("Share2AppStoreAndReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 73 with 91 columns, one per parameter in declaration order from _id to
        /// _coinAll. The AddRecord list has to keep this exact order, because a column has only its
        /// position to identify it.
        /// </summary>
        public void FinishGame2(uint _id, string _udid, uint _gameToken, uint _taskAmount, uint _score,
			uint _coin, uint _distance, uint _timeUsed, byte _performance, byte _riceType, byte _specialSword,
			byte _paperCount, byte _openRushCount, int _openRushTime, byte _windCount, int _windTime,
			byte _fireCount, int _fireTime, byte _thunderCount, int _thunderTime, byte _magnetCount, int _magnetTime,
			byte _sw0Count, int _sw0Time, byte _sw1Count, int _sw1Time, byte _sw2Count, int _sw2Time, byte _sw3Count, int _sw3Time,
			byte _sw4Count, int _sw4Time, byte _sw5Count, int _sw5Time, byte _sw6Count, int _sw6Time, byte _sw7Count, int _sw7Time,
			byte _sw8Count, int _sw8Time, byte _sw9Count, int _sw9Time, byte _sw10Count, int _sw10Time,
			byte _uPaper, byte _uOpenRush, byte _uWind, byte _uFire, byte _uThunder,
			byte _gPaper, byte _gWind, byte _gFire, byte _gThunder, byte _gMagnet, byte _gFeather, byte _gHammer,
			uint _pauseCount, uint _pauseTime, uint _jumpUp, uint _jumpDown, byte _flyCount, uint _flyTime,
			byte _continueType, uint _zeroCtnId, uint _zeroDistance,
			byte _firstCtnNjId, byte _firstCtnNjLv, byte _firstCtnSwId, byte _firstCtnSwLv, uint _firstDistance,
			byte _secondCtnNjId, byte _secondCtnNjLv, byte _secondCtnSwId, byte _secondCtnSwLv, uint _secondDistance,
			byte _thirdCtnNjId, byte _thirdCtnNjLv, byte _thirdCtnSwId, byte _thirdCtnSwLv, uint _thirdDistance,
			byte _lvType, uint _scoreBare, uint _moneyBare, uint _killNinja, uint _monsterCount, uint _monsterScore,
            uint _obstacleCount, uint _obstacleScore, uint _coinScore, uint _coinCount, uint _coinAll,
			bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(91, false);
                tab.FuncId = 73;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid, _gameToken.ToString(), _taskAmount.ToString(), _score.ToString(),
                    _coin.ToString(), _distance.ToString(), _timeUsed.ToString(), _performance.ToString(), _riceType.ToString(), _specialSword.ToString(),
                    _paperCount.ToString(), _openRushCount.ToString(), _openRushTime.ToString(), _windCount.ToString(), _windTime.ToString(),
                    _fireCount.ToString(), _fireTime.ToString(), _thunderCount.ToString(), _thunderTime.ToString(), _magnetCount.ToString(), _magnetTime.ToString(),
                    _sw0Count.ToString(), _sw0Time.ToString(), _sw1Count.ToString(), _sw1Time.ToString(), _sw2Count.ToString(), _sw2Time.ToString(),
                    _sw3Count.ToString(), _sw3Time.ToString(), _sw4Count.ToString(), _sw4Time.ToString(), _sw5Count.ToString(), _sw5Time.ToString(),
                    _sw6Count.ToString(), _sw6Time.ToString(), _sw7Count.ToString(), _sw7Time.ToString(), _sw8Count.ToString(), _sw8Time.ToString(),
                    _sw9Count.ToString(), _sw9Time.ToString(), _sw10Count.ToString(), _sw10Time.ToString(), _uPaper.ToString(), _uOpenRush.ToString(),
                    _uWind.ToString(), _uFire.ToString(), _uThunder.ToString(), _gPaper.ToString(), _gWind.ToString(), _gFire.ToString(), _gThunder.ToString(),
                    _gMagnet.ToString(), _gFeather.ToString(), _gHammer.ToString(), _pauseCount.ToString(), _pauseTime.ToString(), _jumpUp.ToString(),
                    _jumpDown.ToString(), _flyCount.ToString(), _flyTime.ToString(), _continueType.ToString(), _zeroCtnId.ToString(), _zeroDistance.ToString(),
                    _firstCtnNjId.ToString(), _firstCtnNjLv.ToString(), _firstCtnSwId.ToString(), _firstCtnSwLv.ToString(), _firstDistance.ToString(), _secondCtnNjId.ToString(),
                    _secondCtnNjLv.ToString(), _secondCtnSwId.ToString(), _secondCtnSwLv.ToString(), _secondDistance.ToString(), _thirdCtnNjId.ToString(), _thirdCtnNjLv.ToString(),
                    _thirdCtnSwId.ToString(), _thirdCtnSwLv.ToString(), _thirdDistance.ToString(), _lvType.ToString(), _scoreBare.ToString(), _moneyBare.ToString(), _killNinja.ToString(), _monsterCount.ToString(), _monsterScore.ToString(),
                    _obstacleCount.ToString(), _obstacleScore.ToString(), _coinScore.ToString(), _coinCount.ToString(), _coinAll.ToString());

                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FinishGame2_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 73;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FinishGame2_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 74 with _id and _mode.
        /// </summary>
        public void ReadSystemActivity(uint _id, byte _mode, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 74;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _mode.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ReadSystemActivity_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 74;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ReadSystemActivity_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }


        /// <summary>
        /// Queues FuncId 75 with _id and _activityId.
        /// </summary>
        public void TakeSystemActivityReward(uint _id, uint _activityId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 75;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _activityId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TakeSystemActivityReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 75;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeSystemActivityReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 76 with one column, _id.
        /// </summary>
        public void GetDragonFeedInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 76;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetDragonFeedInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 76;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetDragonFeedInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 77 with _id and _dragonIndex.
        /// </summary>
        public void FeedDragon(uint _id, byte _dragonIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 77;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _dragonIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FeedDragon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 77;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FeedDragon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 78 with _id and _dragonIndex, the same layout as FuncId 77.
        /// </summary>
        public void GetDragonFeedReward(uint _id, byte _dragonIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 78;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _dragonIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetDragonFeedReward_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 78;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetDragonFeedReward_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 79 with one column, _id.
        /// </summary>
        public void GetMedalInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 79;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetMedalInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 79;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetMedalInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 80 with platform id, system type and the device id text. It takes no
        /// player id.
        /// </summary>
        public void GetServerInfo(byte _platformId, byte _sysType, string _deviceId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 80;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_platformId.ToString(), _sysType.ToString(), _deviceId);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetServerInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 80;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetServerInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 81 with the same 91-column layout and order as FinishGame2; only the
        /// function id differs.
        /// </summary>
        public void FinishGame3(uint _id, string _udid, uint _gameToken, uint _taskAmount, uint _score,
			uint _coin, uint _distance, uint _timeUsed, byte _performance, byte _riceType, byte _specialSword,
			byte _paperCount, byte _openRushCount, int _openRushTime, byte _windCount, int _windTime,
			byte _fireCount, int _fireTime, byte _thunderCount, int _thunderTime, byte _magnetCount, int _magnetTime,
			byte _sw0Count, int _sw0Time, byte _sw1Count, int _sw1Time, byte _sw2Count, int _sw2Time, byte _sw3Count, int _sw3Time,
			byte _sw4Count, int _sw4Time, byte _sw5Count, int _sw5Time, byte _sw6Count, int _sw6Time, byte _sw7Count, int _sw7Time,
			byte _sw8Count, int _sw8Time, byte _sw9Count, int _sw9Time, byte _sw10Count, int _sw10Time,
			byte _uPaper, byte _uOpenRush, byte _uWind, byte _uFire, byte _uThunder,
			byte _gPaper, byte _gWind, byte _gFire, byte _gThunder, byte _gMagnet, byte _gFeather, byte _gHammer,
			uint _pauseCount, uint _pauseTime, uint _jumpUp, uint _jumpDown, byte _flyCount, uint _flyTime,
			byte _continueType, uint _zeroCtnId, uint _zeroDistance,
			byte _firstCtnNjId, byte _firstCtnNjLv, byte _firstCtnSwId, byte _firstCtnSwLv, uint _firstDistance,
			byte _secondCtnNjId, byte _secondCtnNjLv, byte _secondCtnSwId, byte _secondCtnSwLv, uint _secondDistance,
			byte _thirdCtnNjId, byte _thirdCtnNjLv, byte _thirdCtnSwId, byte _thirdCtnSwLv, uint _thirdDistance,
			byte _lvType, uint _scoreBare, uint _moneyBare, uint _killNinja, uint _monsterCount, uint _monsterScore,
            uint _obstacleCount, uint _obstacleScore, uint _coinScore, uint _coinCount, uint _coinAll,
			bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(91, false);
                tab.FuncId = 81;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid, _gameToken.ToString(), _taskAmount.ToString(), _score.ToString(),
                    _coin.ToString(), _distance.ToString(), _timeUsed.ToString(), _performance.ToString(), _riceType.ToString(), _specialSword.ToString(),
                    _paperCount.ToString(), _openRushCount.ToString(), _openRushTime.ToString(), _windCount.ToString(), _windTime.ToString(),
                    _fireCount.ToString(), _fireTime.ToString(), _thunderCount.ToString(), _thunderTime.ToString(), _magnetCount.ToString(), _magnetTime.ToString(),
                    _sw0Count.ToString(), _sw0Time.ToString(), _sw1Count.ToString(), _sw1Time.ToString(), _sw2Count.ToString(), _sw2Time.ToString(),
                    _sw3Count.ToString(), _sw3Time.ToString(), _sw4Count.ToString(), _sw4Time.ToString(), _sw5Count.ToString(), _sw5Time.ToString(),
                    _sw6Count.ToString(), _sw6Time.ToString(), _sw7Count.ToString(), _sw7Time.ToString(), _sw8Count.ToString(), _sw8Time.ToString(),
                    _sw9Count.ToString(), _sw9Time.ToString(), _sw10Count.ToString(), _sw10Time.ToString(), _uPaper.ToString(), _uOpenRush.ToString(),
                    _uWind.ToString(), _uFire.ToString(), _uThunder.ToString(), _gPaper.ToString(), _gWind.ToString(), _gFire.ToString(), _gThunder.ToString(),
                    _gMagnet.ToString(), _gFeather.ToString(), _gHammer.ToString(), _pauseCount.ToString(), _pauseTime.ToString(), _jumpUp.ToString(),
                    _jumpDown.ToString(), _flyCount.ToString(), _flyTime.ToString(), _continueType.ToString(), _zeroCtnId.ToString(), _zeroDistance.ToString(),
                    _firstCtnNjId.ToString(), _firstCtnNjLv.ToString(), _firstCtnSwId.ToString(), _firstCtnSwLv.ToString(), _firstDistance.ToString(), _secondCtnNjId.ToString(),
                    _secondCtnNjLv.ToString(), _secondCtnSwId.ToString(), _secondCtnSwLv.ToString(), _secondDistance.ToString(), _thirdCtnNjId.ToString(), _thirdCtnNjLv.ToString(),
                    _thirdCtnSwId.ToString(), _thirdCtnSwLv.ToString(), _thirdDistance.ToString(), _lvType.ToString(), _scoreBare.ToString(), _moneyBare.ToString(), _killNinja.ToString(), _monsterCount.ToString(), _monsterScore.ToString(),
                    _obstacleCount.ToString(), _obstacleScore.ToString(), _coinScore.ToString(), _coinCount.ToString(), _coinAll.ToString());

                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FinishGame3_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 81;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FinishGame3_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 82 with one column, _id.
        /// </summary>
        public void GetPlayerDomainInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 82;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetPlayerDomainInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 82;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetPlayerDomainInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 83 with five columns: id and the four domain name strings in order.
        /// </summary>
        public void SetPlayerDomainInfo(uint _id, string _firstDomainName, string _secondDomainName,
            string _thirdDomainName, string _fourthDomainName, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 83;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _firstDomainName, _secondDomainName, _thirdDomainName, _fourthDomainName);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SetPlayerDomainInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 83;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SetPlayerDomainInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 84 with _id and _type.
        /// </summary>
        public void GetPlayerDomainRankList(uint _id, byte _type, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 84;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetPlayerDomainRankList_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 84;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetPlayerDomainRankList_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }


        /// <summary>
        /// Queues FuncId 85 with _id and _type, the same layout as FuncId 84.
        /// </summary>
        public void GetPlayerDomainRank(uint _id, byte _type, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 85;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);

                tab.AddRecord(_id.ToString(), _type.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetPlayerDomainRank_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 85;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetPlayerDomainRank_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }


        /// <summary>
        /// Queues FuncId 86 with one column, _type.
        /// </summary>
        public void GetBestPlayers(byte _type, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 86;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);

                tab.AddRecord(_type.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetBestPlayers_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 86;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetBestPlayers_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 87 with no columns, built through QuickSet.
        /// </summary>
        public void GetPlayerDomainRankStatus(bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab = tab.QuickSet((isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal), 87);
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetPlayerDomainRankStatus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 87;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetPlayerDomainRankStatus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 88 with _id and _spType.
        /// </summary>
        public void Share2SocialPlatform(uint _id, byte _spType, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 88;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _spType.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("Share2SocialPlatform_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 88;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("Share2SocialPlatform_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 89 with _id and _ninjaIndex.
        /// </summary>
        public void UnlockNinja(uint _id, byte _ninjaIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 89;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninjaIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UnlockNinja_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 89;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UnlockNinja_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 90 with 110 columns: the 91 of FinishGame2, in the same order, followed by
        /// nineteen more from _swWaterCount to zeroCtnSwordLevel. Here the continue sword ids are
        /// uint rather than byte, which changes only their range, not the text format.
        /// </summary>
        public void FinishGame4(uint _id, string _udid, uint _gameToken, uint _taskAmount, uint _score,
			uint _coin, uint _distance, uint _timeUsed, byte _performance, byte _riceType, byte _specialSword,
			byte _paperCount, byte _openRushCount, int _openRushTime, byte _windCount, int _windTime,
			byte _fireCount, int _fireTime, byte _thunderCount, int _thunderTime, byte _magnetCount, int _magnetTime,
			byte _sw0Count, int _sw0Time, byte _sw1Count, int _sw1Time, byte _sw2Count, int _sw2Time, byte _sw3Count, int _sw3Time,
			byte _sw4Count, int _sw4Time, byte _sw5Count, int _sw5Time, byte _sw6Count, int _sw6Time, byte _sw7Count, int _sw7Time,
			byte _sw8Count, int _sw8Time, byte _sw9Count, int _sw9Time, byte _sw10Count, int _sw10Time,
			byte _uPaper, byte _uOpenRush, byte _uWind, byte _uFire, byte _uThunder,
			byte _gPaper, byte _gWind, byte _gFire, byte _gThunder, byte _gMagnet, byte _gFeather, byte _gHammer,
			uint _pauseCount, uint _pauseTime, uint _jumpUp, uint _jumpDown, byte _flyCount, uint _flyTime,
			byte _continueType, uint _zeroCtnId, uint _zeroDistance,
			byte _firstCtnNjId, byte _firstCtnNjLv, uint _firstCtnSwId, byte _firstCtnSwLv, uint _firstDistance,
			byte _secondCtnNjId, byte _secondCtnNjLv, uint _secondCtnSwId, byte _secondCtnSwLv, uint _secondDistance,
			byte _thirdCtnNjId, byte _thirdCtnNjLv, uint _thirdCtnSwId, byte _thirdCtnSwLv, uint _thirdDistance,
			byte _lvType, uint _scoreBare, uint _moneyBare, uint _killNinja, uint _monsterCount, uint _monsterScore,
            uint _obstacleCount, uint _obstacleScore, uint _coinScore, uint _coinCount, uint _coinAll,
            byte _swWaterCount, int _swWaterTime, ulong _pvpId, byte _dieType, byte _zeroCtnDieType, byte _firstCtnDieType,
            byte _secondCtnDieType, byte _thirdCtnDieType, byte _msgCtnDieType, uint _clearScreen, uint _hurtTime,
            byte _waterCount, int _waterTime, byte _uWater, byte _gWater, uint _sword_id, uint _sword_lv, uint zeroCtnSwordId,
            uint zeroCtnSwordLevel, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(110, false);
                tab.FuncId = 90;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid, _gameToken.ToString(), _taskAmount.ToString(), _score.ToString(),
                    _coin.ToString(), _distance.ToString(), _timeUsed.ToString(), _performance.ToString(), _riceType.ToString(), _specialSword.ToString(),
                    _paperCount.ToString(), _openRushCount.ToString(), _openRushTime.ToString(), _windCount.ToString(), _windTime.ToString(),
                    _fireCount.ToString(), _fireTime.ToString(), _thunderCount.ToString(), _thunderTime.ToString(), _magnetCount.ToString(), _magnetTime.ToString(),
                    _sw0Count.ToString(), _sw0Time.ToString(), _sw1Count.ToString(), _sw1Time.ToString(), _sw2Count.ToString(), _sw2Time.ToString(),
                    _sw3Count.ToString(), _sw3Time.ToString(), _sw4Count.ToString(), _sw4Time.ToString(), _sw5Count.ToString(), _sw5Time.ToString(),
                    _sw6Count.ToString(), _sw6Time.ToString(), _sw7Count.ToString(), _sw7Time.ToString(), _sw8Count.ToString(), _sw8Time.ToString(),
                    _sw9Count.ToString(), _sw9Time.ToString(), _sw10Count.ToString(), _sw10Time.ToString(), _uPaper.ToString(), _uOpenRush.ToString(),
                    _uWind.ToString(), _uFire.ToString(), _uThunder.ToString(), _gPaper.ToString(), _gWind.ToString(), _gFire.ToString(), _gThunder.ToString(),
                    _gMagnet.ToString(), _gFeather.ToString(), _gHammer.ToString(), _pauseCount.ToString(), _pauseTime.ToString(), _jumpUp.ToString(),
                    _jumpDown.ToString(), _flyCount.ToString(), _flyTime.ToString(), _continueType.ToString(), _zeroCtnId.ToString(), _zeroDistance.ToString(),
                    _firstCtnNjId.ToString(), _firstCtnNjLv.ToString(), _firstCtnSwId.ToString(), _firstCtnSwLv.ToString(), _firstDistance.ToString(), _secondCtnNjId.ToString(),
                    _secondCtnNjLv.ToString(), _secondCtnSwId.ToString(), _secondCtnSwLv.ToString(), _secondDistance.ToString(), _thirdCtnNjId.ToString(), _thirdCtnNjLv.ToString(),
                    _thirdCtnSwId.ToString(), _thirdCtnSwLv.ToString(), _thirdDistance.ToString(), _lvType.ToString(), _scoreBare.ToString(), _moneyBare.ToString(), _killNinja.ToString(), _monsterCount.ToString(), _monsterScore.ToString(),
                    _obstacleCount.ToString(), _obstacleScore.ToString(), _coinScore.ToString(), _coinCount.ToString(), _coinAll.ToString(), _swWaterCount.ToString(), _swWaterTime.ToString(),
                    _pvpId.ToString(), _dieType.ToString(), _zeroCtnDieType.ToString(), _firstCtnDieType.ToString(), _secondCtnDieType.ToString(),
                    _thirdCtnDieType.ToString(), _msgCtnDieType.ToString(), _clearScreen.ToString(), _hurtTime.ToString(),
                    _waterCount.ToString(), _waterTime.ToString(), _uWater.ToString(), _gWater.ToString(), _sword_id.ToString(), _sword_lv.ToString(), zeroCtnSwordId.ToString(),
                    zeroCtnSwordLevel.ToString());

                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("FinishGame4_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 90;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("FinishGame4_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 91 with one column, _id.
        /// </summary>
        public void GetNinjaSkinInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 91;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetNinjaSkinInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 91;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetNinjaSkinInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 92 with id, ninja index and skin index.
        /// </summary>
        public void UnlockNinjaSkin(uint _id, byte _ninjaIndex, byte _skinIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 92;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninjaIndex.ToString(), _skinIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("UnlockNinjaSkin_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 92;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("UnlockNinjaSkin_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 93 with the same three-column layout as FuncId 92.
        /// </summary>
        public void PutOnNinjaSkin(uint _id, byte _ninjaIndex, byte _skinIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 93;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninjaIndex.ToString(), _skinIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PutOnNinjaSkin_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 93;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PutOnNinjaSkin_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 94 with one column, _id.
        /// </summary>
        public void GetShopPackage(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 94;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetShopPackage_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 94;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetShopPackage_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 95 with id, type and system type.
        /// </summary>
        public void BuyShopPackageByJade(uint _id, byte _type, byte _sysType, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 95;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString(), _sysType.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("BuyShopPackageByJade_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 95;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("BuyShopPackageByJade_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 96 with _id and _dragonIndex.
        /// </summary>
        public void OperateDragon(uint _id, byte _dragonIndex, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 96;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _dragonIndex.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("OperateDragon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 96;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("OperateDragon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 97 with _id and _type.
        /// </summary>
        public void TakeUpgradeBenifit(uint _id, byte _type, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 97;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TakeUpgradeBenifit_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 97;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeUpgradeBenifit_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 98 with one column, _id.
        /// </summary>
        public void GetAllPvpWaitingInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 98;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetAllPvpWaitingInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 98;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetAllPvpWaitingInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 99 with _id and the 64-bit _pvpId as decimal text.
        /// </summary>
        public void GetOnePvpWaitingInfo(uint _id, ulong _pvpId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 99;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _pvpId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetOnePvpWaitingInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 99;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetOnePvpWaitingInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 100 with _id and _mode.
        /// </summary>
        public void GetReadyPvpInfo(uint _id, byte _mode, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 100;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _mode.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetReadyPvpInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 100;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetReadyPvpInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 101 with _id and the 64-bit _pvpId.
        /// </summary>
        public void MakeBillOfPvp(uint _id, ulong _pvpId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 101;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _pvpId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("MakeBillOfPvp_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 101;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("MakeBillOfPvp_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 102 with six columns: the five of StartGame plus _mode at the end.
        /// </summary>
        public void StartGame2(uint _id, string _udid, byte _useEnergy,
            byte _useTmpSword, byte _useSpecialRice, byte _mode, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(6, false);
                tab.FuncId = 102;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _udid, _useEnergy.ToString(), _useTmpSword.ToString(), _useSpecialRice.ToString(), _mode.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("StartGame2_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 102;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("StartGame2_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 103 with _id and _msgType.
        /// </summary>
        public void PatchedDealMsg(uint _id, uint _msgType, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 103;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _msgType.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("PatchedDealMsg_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 103;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("PatchedDealMsg_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 104 with one column, _id.
        /// </summary>
        public void GetGameItemList(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 104;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetGameItemList_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 104;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetGameItemList_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 105 with one column, _id.
        /// </summary>
        public void GetWeaponList(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 105;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetWeaponList_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 105;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetWeaponList_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 106 with twelve columns: id and the target weapon index, then five pairs
        /// of type and weapon index, each pair in the order type, index.
        /// </summary>
        public void StrengthenWeapon(uint _id, ulong _wpnIdx, byte _eatType1, ulong _eatWpn1, byte _eatType2, ulong _eatWpn2,
			byte _eatType3, ulong _eatWpn3, byte _eatType4, ulong _eatWpn4, byte _eatType5, ulong _eatWpn5, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(12, false);
                tab.FuncId = 106;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _wpnIdx.ToString(), _eatType1.ToString(), _eatWpn1.ToString(), _eatType2.ToString(), _eatWpn2.ToString(),
                    _eatType3.ToString(), _eatWpn3.ToString(), _eatType4.ToString(), _eatWpn4.ToString(), _eatType5.ToString(), _eatWpn5.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("StrengthenWeapon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 106;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("StrengthenWeapon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 107 with id, weapon index and the three 64-bit evolve indexes.
        /// </summary>
        public void EvolveWeapon(uint _id, ulong _wpnIdx, ulong _evoIdx1, ulong _evoIdx2, ulong _evoIdx3, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(5, false);
                tab.FuncId = 107;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _wpnIdx.ToString(), _evoIdx1.ToString(), _evoIdx2.ToString(), _evoIdx3.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("EvolveWeapon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 107;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("EvolveWeapon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 108 with id, ninja id, source weapon index and target weapon index.
        /// </summary>
        public void SelectWeapon(uint _id, byte _ninjaId, ulong _fromWpnIdx, ulong _toWpnIdx, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(4, false);
                tab.FuncId = 108;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _ninjaId.ToString(), _fromWpnIdx.ToString(), _toWpnIdx.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("SelectWeapon_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 108;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("SelectWeapon_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 109 with one column, _id.
        /// </summary>
        public void GetPlayerDetailInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 109;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetPlayerDetailInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 109;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetPlayerDetailInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 110 with one column, _id.
        /// </summary>
        public void GoodLuckWithFish(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 110;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GoodLuckWithFish_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 110;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GoodLuckWithFish_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 111 with one column, _id.
        /// </summary>
        public void GoodLuckMultiplyTenWithFish(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 111;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GoodLuckMultiplyTenWithFish_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 111;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GoodLuckMultiplyTenWithFish_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 112 with one column, _id.
        /// </summary>
        public void GoodLuckWithCoin(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 112;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GoodLuckWithCoin_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 112;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GoodLuckWithCoin_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 113 with one column, _id.
        /// </summary>
        public void GoodLuckWithJade(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 113;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GoodLuckWithJade_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 113;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GoodLuckWithJade_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 114 with one column, _id.
        /// </summary>
        public void GoodLuckMultiplyTenWithJade(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 114;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GoodLuckMultiplyTenWithJade_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 114;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GoodLuckMultiplyTenWithJade_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 115 with one column, _id.
        /// </summary>
        public void GetExchangableItemList(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 115;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetExchangableItemList_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 115;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetExchangableItemList_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 116 with id, type and item id.
        /// </summary>
        public void ExchangeItemByFish(uint _id, byte _type, uint _itemId, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 116;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString(), _itemId.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("ExchangeItemByFish_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 116;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("ExchangeItemByFish_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 117 with _id and _type.
        /// </summary>
        public void BuyFish(uint _id, byte _type, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(2, false);
                tab.FuncId = 117;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("BuyFish_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 117;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("BuyFish_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 118 with one column, _id.
        /// </summary>
        public void GetBuyJadeBonus(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 118;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetBuyJadeBonus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 118;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetBuyJadeBonus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 119 with one column, _id.
        /// </summary>
        public void TakeBuyJadeBonus(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 119;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("TakeBuyJadeBonus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 119;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("TakeBuyJadeBonus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 120 with one column, _id.
        /// </summary>
        public void GetGoodLuckStatus(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 120;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetGoodLuckStatus_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 120;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetGoodLuckStatus_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 121 with id, type and system type, the same layout as FuncId 95.
        /// </summary>
        public void BuyShopPackageByCash(uint _id, byte _type, byte _sysType, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 121;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString(), _sysType.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("BuyShopPackageByCash_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 121;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("BuyShopPackageByCash_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 122 with one column, _id.
        /// </summary>
        public void GetEnergyInfo(uint _id, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(1, false);
                tab.FuncId = 122;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("GetEnergyInfo_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 122;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("GetEnergyInfo_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }

        /// <summary>
        /// Queues FuncId 123 with the same three-column layout as FuncId 121; only the function id
        /// differs.
        /// </summary>
        public void BuyShopPackageByCash_ForCheckOnly(uint _id, byte _type, byte _sysType, bool isReturnRequired = true)
        {
            try
            {
                Table tab = new Table();
                tab.InitTable(3, false);
                tab.FuncId = 123;
                tab.Signal = (isReturnRequired ? DataSignal.NormalWithReturn : DataSignal.Normal);
                
                tab.AddRecord(_id.ToString(), _type.ToString(), _sysType.ToString());
                BeginSend(tab);
            }
            catch (System.Exception e)
            {
                Logger("BuyShopPackageByCash_ForCheckOnly_Exception:" + e.Message);

                Table errorTab = new Table();
                errorTab.InitTable(1, true);
                errorTab.FuncId = 123;
                errorTab.Signal = DataSignal.BadRequest;
                errorTab.SetFieldName(0, "error_info");
                errorTab.AddRecord("BuyShopPackageByCash_ForCheckOnly_Exception:" + e.Message);

                CallbackEntry(errorTab);
            }
        }
        #endregion ================= Request =====================




        #region ================= Callback =====================
        /// <summary>
        /// Single exit for every Table that reaches listeners, whether parsed from the network on
        /// the Back thread or built as an error on a caller's thread. A HeartAck is handled
        /// entirely here. Any other Table releases the send slot if it carries the awaited FuncId,
        /// then goes to the global network callback.
        /// </summary>
        private void CallbackEntry(Table _tabResult)
        {
	        
            // A HeartAck frees the send slot whatever id is pending, marks the link alive and ends
            // HeartBeat's wait. It is not forwarded to the global callback.
            if(_tabResult.Signal == DataSignal.HeartAck)
            {
                // Clearing the id, setting mHasBack and waking SendLogic lets the next queued
                // package go out.
                mSendingFuncId = -1;
                mHasBack = true;
                mSendEvent.Set();

                // mHeartBeatTimerEvent is created by HeartBeat, so this step relies on HeartBeat
                // having run at least once.
                isAlive = true;
                mHeartBeatTimerEvent.Set();
                Logger("==============> " + _tabResult.FuncId + " is returned!");
                return;
            }
	        
            // Matching uses only the function id. For example, while FuncId 5 is pending, any
            // returned Table with FuncId 5 releases the slot, including a local error Table.
            if (_tabResult.FuncId == mSendingFuncId)	// 好已返回
            {
                mSendingFuncId = -1;
                mHasBack = true;
                mSendEvent.Set();
            }

            Logger("==============> " + _tabResult.FuncId + " is returned!");
	        
	        // Forwarded whether or not it matched the pending id, so unrequested server pushes
	        // also reach the global callback.
	        PublicHolder.Instance.NetworkCallback.CallbackFromServer(_tabResult);
        }
        #endregion ================= Callback =====================
    }
}
