// Stand-in for the Modbus TCP master that the driller's console script drives (outside code, no
// package is served): connects, reads holding registers (function 3) and writes one register
// (function 6), waits for the reply and raises the response or exception event with it.
using System;
using System.IO;
using System.Net.Sockets;

namespace ModbusTcp
{
    public class Master : IDisposable
    {
        public delegate void ResponseData(ushort id, byte function, byte[] values);
        public delegate void ExceptionData(ushort id, byte function, byte exception);
        public event ResponseData OnResponseData;
        public event ExceptionData OnException;

        readonly TcpClient client;

        public Master(string ip, ushort port) { client = new TcpClient(ip, port); }

        public void ReadHoldingRegister(ushort id, byte unit, ushort startAddress, ushort numInputs)
            => Send(id, unit, 3, startAddress, numInputs);

        public void WriteSingleRegister(ushort id, byte unit, ushort startAddress, byte[] values)
            => Send(id, unit, 6, startAddress, (ushort)(values[0] << 8 | values[1]));

        /// <summary>Sends one request frame (MBAP header, function, address, value) and hands the
        /// whole reply frame to the response event, or its code to the exception event.</summary>
        void Send(ushort id, byte unit, byte function, ushort address, ushort value)
        {
            byte[] frame = { (byte)(id >> 8), (byte)id, 0, 0, 0, 6, unit, function, (byte)(address >> 8), (byte)address, (byte)(value >> 8), (byte)value };
            var stream = client.GetStream();
            stream.Write(frame, 0, frame.Length);
            byte[] head = Read(stream, 7);
            byte[] body = Read(stream, (head[4] << 8 | head[5]) - 1);
            byte[] reply = new byte[7 + body.Length];
            head.CopyTo(reply, 0);
            body.CopyTo(reply, 7);
            if ((body[0] & 0x80) != 0) OnException?.Invoke(id, function, body[1]);
            else OnResponseData?.Invoke(id, function, reply);
        }

        static byte[] Read(Stream s, int n)
        {
            var b = new byte[n];
            for (int r = 0; r < n;)
            {
                int k = s.Read(b, r, n - r);
                if (k == 0) throw new IOException("connection closed");
                r += k;
            }
            return b;
        }

        public void Dispose() => client.Close();
    }
}
