/*
 * Defines the wire format: a 2-byte big-endian length that counts the header itself, followed by
 * UTF-8 JSON. For example, 98 bytes of JSON give length 100, sent as bytes 0 and 100. The encoder
 * writes one packet; ResolveToList splits a buffer holding several packets in a row. Failures give
 * null or a shorter list and never an exception.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Text;

namespace JALSAVO.UnityTcpClient
{
    public class UnityProtocol
    {
        /// <summary>
        /// Reads the JSON once as the base type to learn Category, then again as the matching
        /// subclass. Invalid JSON or an unknown category returns null.
        /// </summary>
        public static UnityCommand Resolve(byte[] data)
        {
            try
            {
                string json = Encoding.UTF8.GetString(data);
                JObject j = JObject.Parse(json);
                var command = j.ToObject<UnityCommand>();
                switch (command.Category)
                {
                    case UnityCommandCategory.PFDData: return j.ToObject<UnityPFDDataCommand>();
                    case UnityCommandCategory.Talk: return j.ToObject<UnityTalkCommand>();
                    case UnityCommandCategory.Login: return j.ToObject<UnityLoginCommand>();
                    case UnityCommandCategory.SearchDCS: return j.ToObject<UnitySearchDCSCommand>();
                    default: return null;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Takes one packet and then recurses on the rest. For example, in a 30-byte buffer
        /// starting 0,12, bytes 2 to 11 are the first body and the last 18 bytes are parsed again.
        /// A truncated or too-short packet throws inside its own call, and that call's catch keeps
        /// every packet already added.
        /// </summary>
        public static List<UnityCommand> ResolveToList(byte[] data)
        {
            List<UnityCommand> result = new List<UnityCommand>();

            try
            {
                int packageLen = data[0] * 256 + data[1];
                var body = new byte[packageLen - 2];
                Buffer.BlockCopy(data, 2, body, 0, packageLen - 2);

                var cmd = Resolve(body);
                if (cmd != null)
                    result.Add(cmd);

                int rem = data.Length - packageLen;
                if (rem > 0)
                {
                    var rest = new byte[rem];
                    Buffer.BlockCopy(data, packageLen, rest, 0, rem);
                    result.AddRange(ResolveToList(rest));
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 将数据转换为JSON字符串，并转换为utf8编码
        /// </summary>
        /// <param name="command"></param>
        public static byte[] Resolve(UnityCommand command)
        {
            try
            {
                JObject j = JObject.FromObject(command);
                // Removes the CRLF line breaks from Json.NET's indented output, keeping the body
                // on one line.
                string json = j.ToString().Replace("\r\n", "");
                byte[] data = Encoding.UTF8.GetBytes(json);
                byte[] packet = new byte[data.Length + 2];
                // The header can hold total lengths up to 65535. Example: 300 bytes of JSON give
                // 302, written as bytes 1 and 46.
                packet[0] = (byte)((data.Length + 2) / 256);
                packet[1] = (byte)((data.Length + 2) % 256);
                Buffer.BlockCopy(data, 0, packet, 2, data.Length);
                return packet;
            }
            catch
            { }
            return null;
        }
    }
}
