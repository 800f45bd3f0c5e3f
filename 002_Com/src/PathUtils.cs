using System.IO;
using UnityEngine;

public enum SpecialPathType
{
    StreamingAssets,
}

public static class PathUtils
{
    /// <summary>
    /// 获取特殊目录下的文件路径
    /// </summary>
    public static string GetSpecialPath(string fileName, SpecialPathType type)
    {
        return Path.Combine(Application.streamingAssetsPath, fileName);
    }
}
