/*
 * Single shared transport that owns one TCP connection and two UDP sockets. The UDP socket bound
 * to port 5688 broadcasts search requests to that port and keeps receiving replies, raising
 * ReceivedSearchDCSData for each. The detector sends a one-byte probe to port 5689 and waits for
 * an answer. Connect, Send and reads all run asynchronously. Each TCP read raises ReceivedData
 * with the bytes received, and write and connect errors go out through RaiseException. The
 * Connected field is changed by the connect callback, the read callback and Disconnect.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace JALSAVO.UnityTcpClient
{
    public class Communicator
    {
        static Communicator _instance;
        /// <summary>
        /// The lock makes concurrent first callers share one instance. Creating it binds UDP port
        /// 5688, so a SocketException from that bind propagates out of this getter.
        /// </summary>
        public static Communicator Instance
        {
            get
            {
                lock (sync)
                {
                    if (_instance == null)
                        _instance = new Communicator();
                }
                return _instance;
            }
        }

        //internal 
        private TcpClient tcpClient;
        private UdpClient udpClient;
        /// <summary>
        /// Unbound socket with a 2-second receive timeout, used only by Detect.
        /// </summary>
        private UdpClient detector;

        //event
        public event EventHandler<CommExceptionEventArgs> RaiseException;
        public event EventHandler<ReceiveDataEventArgs> ReceivedData;
        public event EventHandler<ReceiveHeartDataEventArgs> ReceivedSearchDCSData;
        public bool Connected = false;

        private Communicator()
        {
            udpClient = new UdpClient(5688);
            // Receiving starts at construction, so replies to a broadcast are caught whenever they
            // arrive.
            udpClient.BeginReceive(udpReceiveCallback,udpClient);
            detector = new UdpClient() { Client = { ReceiveTimeout = 2000 } };
        }

        /// <summary>
        /// Empty datagrams and receive errors are dropped. The receive is armed again after every
        /// datagram.
        /// </summary>
        private void udpReceiveCallback(IAsyncResult ar)
        {
            var client = (UdpClient)ar.AsyncState;
            IPEndPoint remote = null;
            var data = new byte[0];
            try
            {
                // On failure, data stays empty and remote stays null, and the check below skips
                // the datagram.
                data = client.EndReceive(ar, ref remote);
            }
            catch
            { }
            if (data.Length != 0)
            {
                ReceivedSearchDCSData?.Invoke(this, new ReceiveHeartDataEventArgs(data, remote));
            }
            udpClient.BeginReceive(udpReceiveCallback, udpClient);
        }

        /// <summary>
        /// Sends to the broadcast address on port 5688. The send completes in udpSendCallback.
        /// </summary>
        public void UdpBroadcast(byte[] data)
        {
            IPEndPoint remote = new IPEndPoint(IPAddress.Broadcast, 5688);
            udpClient.BeginSend(data, data.Length, remote, udpSendCallback, udpClient);
        }

        /// <summary>
        /// Blocks for up to 2 seconds and returns true if any non-empty datagram comes back.
        /// IPAddress.Parse and the Send sit outside the try block, so their exceptions reach the
        /// caller.
        /// </summary>
        public bool Detect(string ipAddress)
        {
            IPEndPoint remote = new IPEndPoint(IPAddress.Parse(ipAddress), 5689);
            detector.Send(new byte[] { 1 }, 1, remote);

            bool result = false;
            try
            {
                var data = detector.Receive(ref remote);
                if (data.Length != 0)
                    result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// After completing the send, it starts another receive on the same socket. Each completed
        /// receive then re-arms itself in udpReceiveCallback.
        /// </summary>
        private void udpSendCallback(IAsyncResult ar)
        {
            var client = (UdpClient)ar.AsyncState;
            client.EndSend(ar);
            client.BeginReceive(udpReceiveCallback, client);
        }

        /// <summary>
        /// Ignored while already connected. Each attempt creates a fresh TcpClient, and the outcome
        /// is handled in asyncCallbackConnect.
        /// </summary>
        public void Connect(string ipAddress, int port)
        {
            if (Connected)
                return;
            tcpClient = new TcpClient(AddressFamily.InterNetwork);
            tcpClient.ReceiveTimeout = 2000;
            tcpClient.SendTimeout = 2000;
            tcpClient.BeginConnect(ipAddress, port, asyncCallbackConnect, tcpClient);
        }

        /// <summary>
        /// Drops the data without any report while not connected.
        /// </summary>
        public void Send(byte[] data)
        {
            if (!Connected)
                return;
            // This buffer only fills the state object; the write takes data directly.
            var buffer = new byte[tcpClient.SendBufferSize];
            var state = new TcpClientState(tcpClient, buffer);
            var stream = state.NetworkStream;
            stream.BeginWrite(data, 0, data.Length, asyncCallbackSend, state);
        }

        private void asyncCallbackSend(IAsyncResult ar)
        {
            var state = (TcpClientState)ar.AsyncState;
            try
            {
                state.NetworkStream.EndWrite(ar);
            }
            catch (Exception ex)
            {
                RaiseException?.Invoke(this, new CommExceptionEventArgs(ex));
            }
        }

        /// <summary>
        /// A failed connect is reported through RaiseException and leaves Connected false. A
        /// successful one sets Connected and starts the read loop, with a buffer sized to the
        /// client's receive buffer.
        /// </summary>
        private void asyncCallbackConnect(IAsyncResult ar)
        {
            if (Connected)
                return;
            var client = (TcpClient)ar.AsyncState;
            try
            {
                client.EndConnect(ar);
            }
            catch (Exception ex)
            {
                RaiseException?.Invoke(this, new CommExceptionEventArgs(ex));
            }

            if (!client.Connected)
                return;
            Connected = true;
            var buffer = new byte[client.ReceiveBufferSize];
            var state = new TcpClientState(client, buffer);
            var stream = state.NetworkStream;
            stream.BeginRead(state.Buffer, 0, buffer.Length, asyncCallbackReadData, state);
        }

        /// <summary>
        /// A read may hold part of a packet or several packets, and they are passed on unchanged.
        /// Zero bytes or a read error is treated as a disconnect; a connection that is no longer the
        /// current one leaves Connected alone.
        /// </summary>
        private void asyncCallbackReadData(IAsyncResult ar)
        {
            var state = (TcpClientState)ar.AsyncState;
            int recv = 0;
            var stream = state.NetworkStream;

            try
            {
                recv = stream.EndRead(ar);
            }
            catch
            { recv = 0; }

            if (recv == 0)
            {
                //断开连接
                if (state.Client == tcpClient)
                    Connected = false;
                state.Close();
                return;
            }
            // Copying exactly recv bytes hands the handler only what this read produced, because
            // the shared buffer is reused by the next read.
            byte[] data = new byte[recv];
            Buffer.BlockCopy(state.Buffer, 0, data, 0, recv);
            ReceivedData?.Invoke(this, new ReceiveDataEventArgs(data));
            stream.BeginRead(state.Buffer, 0, state.Buffer.Length, asyncCallbackReadData, state);
        }

        /// <summary>
        /// Clears the flag, then closes and replaces tcpClient. The pending read on the old client
        /// then finds state.Client different from tcpClient and does not change Connected.
        /// </summary>
        public void Disconnect()
        {
            if (!Connected)
                return;
            Connected = false;
            tcpClient.Close();
            tcpClient = new TcpClient(AddressFamily.InterNetwork);
        }

        /// <summary>
        /// Static initialisers run before Instance is first used, so this lock object exists even
        /// though it is declared below the getter.
        /// </summary>
        static object sync = new object();
    }
}
