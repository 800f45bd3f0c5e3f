// Stand-in for the driller's console hardware (a device): a Modbus TCP slave on 127.0.0.1 that
// serves its holding registers (function 3) and takes single-register writes (function 6), such as
// the relay at 0x32. Registers 0-1 carry the switches and selectors, 2-21 ten big-endian floats.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class ConsoleDevice
{
    public readonly ushort[] Registers = new ushort[64];
    readonly TcpListener listener;

    public ConsoleDevice(int port)
    {
        listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        new Thread(() =>
        {
            try { while (true) { var c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
            catch (SocketException) { }
        }) { IsBackground = true }.Start();
    }

    public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;
    public void Stop() => listener.Stop();

    /// <summary>Sets reading n (0-9) as a big-endian float in registers 2+2n and 3+2n.</summary>
    public void SetReading(int n, float value)
    {
        byte[] b = BitConverter.GetBytes(value);
        Registers[2 + 2 * n] = (ushort)(b[3] << 8 | b[2]);
        Registers[3 + 2 * n] = (ushort)(b[1] << 8 | b[0]);
    }

    void Serve(TcpClient client)
    {
        using (client)
        {
            var s = client.GetStream();
            var req = new byte[12];
            try
            {
                while (true)
                {
                    for (int r = 0; r < 12;) { int k = s.Read(req, r, 12 - r); if (k == 0) return; r += k; }
                    int address = req[8] << 8 | req[9], value = req[10] << 8 | req[11];
                    byte[] pdu;
                    if (req[7] == 3 && address + value <= Registers.Length)
                    {
                        pdu = new byte[2 + 2 * value];
                        pdu[0] = 3;
                        pdu[1] = (byte)(2 * value);
                        for (int i = 0; i < value; i++) { pdu[2 + 2 * i] = (byte)(Registers[address + i] >> 8); pdu[3 + 2 * i] = (byte)Registers[address + i]; }
                    }
                    else if (req[7] == 6 && address < Registers.Length)
                    {
                        Registers[address] = (ushort)value;
                        Console.WriteLine($"register 0x{address:X2} = 0x{value:X4}");
                        pdu = new byte[5];
                        Array.Copy(req, 7, pdu, 0, 5);
                    }
                    else pdu = new byte[] { (byte)(req[7] | 0x80), (byte)(req[7] == 3 || req[7] == 6 ? 2 : 1) };
                    var reply = new byte[7 + pdu.Length];
                    Array.Copy(req, reply, 7);
                    reply[4] = (byte)((pdu.Length + 1) >> 8);
                    reply[5] = (byte)(pdu.Length + 1);
                    pdu.CopyTo(reply, 7);
                    s.Write(reply, 0, reply.Length);
                }
            }
            catch (IOException) { }
        }
    }

    /// <summary>ConsoleDevice [PORT]: then `reg N VALUE` (a register, 0x.. for hex), `reading N VALUE`
    /// (a float reading 0-9), `show`, `quit`.</summary>
    public static void Main(string[] args)
    {
        var d = new ConsoleDevice(args.Length > 0 ? int.Parse(args[0]) : 502);
        Console.WriteLine("console device on 127.0.0.1:" + d.Port);
        string line;
        while ((line = Console.ReadLine()) != null && line != "quit")
        {
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (a.Length == 3 && a[0] == "reg") d.Registers[int.Parse(a[1])] = Convert.ToUInt16(a[2], a[2].StartsWith("0x") ? 16 : 10);
            else if (a.Length == 3 && a[0] == "reading") d.SetReading(int.Parse(a[1]), float.Parse(a[2], System.Globalization.CultureInfo.InvariantCulture));
            else if (a.Length == 1 && a[0] == "show") Console.WriteLine(string.Join(" ", Array.ConvertAll(d.Registers, r => r.ToString("X4"))));
            else Console.WriteLine("reg N VALUE | reading N VALUE | show | quit");
        }
        d.Stop();
    }
}
