/*
 * Computes MD5 digests as lowercase hexadecimal text, either from a string encoded as UTF-8 or
 * from a file's bytes read as a stream.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// hash帮助类
/// </summary>
public class HashHelper
{
    /// <summary>
    /// A null input makes Encoding.GetBytes throw ArgumentNullException.
    /// </summary>
    public static string CreateMD5ByString(string input)
    {
        MD5 md5Hash = MD5.Create();
        byte[] data = Encoding.UTF8.GetBytes(input);
        byte[] hash = md5Hash.ComputeHash(data);
        StringBuilder sBuilder = new StringBuilder();
        for (var i = 0; i < hash.Length; i++)
        {
            // "x2" writes each byte as two lowercase hex digits, so 0x0A becomes "0a" and the
            // 16-byte digest becomes 32 characters.
            sBuilder.Append(hash[i].ToString("x2"));
        }

        return sBuilder.ToString();
    }

    /// <summary>
    /// 计算文件的MD5值
    /// </summary>
    public static string CreateMD5ByFile(string fileName)
    {
        var md5 = string.Empty;
        // A missing file yields an empty string rather than an exception, so callers cannot tell
        // it apart from an unreadable result by type.
        if (File.Exists(fileName))
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                MD5 get_md5 = MD5.Create();
                byte[] hash = get_md5.ComputeHash(fs);
                get_md5.Clear();
                StringBuilder sBuilder = new StringBuilder();
                for (var i = 0; i < hash.Length; i++)
                {
                    sBuilder.Append(hash[i].ToString("x2"));
                }

                md5 = sBuilder.ToString();
            }
        }

        return md5;
    }
}
