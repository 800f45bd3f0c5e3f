/*
 * Event payloads raised by Communicator, and the per-connection state passed through its
 * asynchronous reads and writes.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace JALSAVO.UnityTcpClient
{
    #region 网络通信全局声明
    public class ReceiveDataEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
        public ReceiveDataEventArgs(byte[] data)
        {
            Data = data;
        }
    }

    /// <summary>
    /// Also carries the sender's endpoint, from which the search handler takes the server's IP
    /// address.
    /// </summary>
    public class ReceiveHeartDataEventArgs : EventArgs
    {
        public byte[] Data { get; set; }
        public IPEndPoint RemoteEP { get; set; }
        public ReceiveHeartDataEventArgs(byte[] data, IPEndPoint remote)
        {
            Data = data;
            RemoteEP = remote;
        }
    }

    public class CommExceptionEventArgs : EventArgs
    {
        public Exception Exception;
        public CommExceptionEventArgs(Exception ex)
        {
            Exception = ex;
        }
    }

    /// <summary>
    /// Bundles a client with its read buffer and stream for the asynchronous callbacks.
    /// </summary>
    public class TcpClientState
    {
        /// <summary>
        /// 客户端
        /// </summary>
        public TcpClient Client { get; set; }

        /// <summary>
        /// 缓冲区
        /// </summary>
        public Byte[] Buffer { get; set; }

        public NetworkStream NetworkStream { get; set; }

        /// <summary>
        /// TcpClient.GetStream throws InvalidOperationException when the client is not connected.
        /// </summary>
        public TcpClientState(TcpClient client, Byte[] buffer)
        {
            Client = client;
            Buffer = buffer;
            NetworkStream = Client.GetStream();
        }

        /// <summary>
        /// Closes the client, replaces it with a new unconnected TcpClient, drops the buffer, and
        /// then closes the stream it obtained earlier.
        /// </summary>
        public void Close()
        {
            Client.Close();
            Client = new TcpClient(System.Net.Sockets.AddressFamily.InterNetwork);
            Buffer = null;
            NetworkStream.Close();
        }
    }
    #endregion
}
