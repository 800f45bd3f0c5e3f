using System.IO;

/// <summary>
/// 文件读取
/// </summary>
public static class FileHelper
{
    /// <summary>
    /// 读出文本文件的全部内容
    /// </summary>
    public static string ReadAllText(string path)
    {
        return File.ReadAllText(path);
    }
}
