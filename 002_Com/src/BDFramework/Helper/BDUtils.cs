/*
 * Maps a Unity runtime platform to a platform folder name. Windows editor and player give
 * "Windows" and Android gives "Android"; any platform not listed falls back to "Windows".
 */
using UnityEngine;


namespace BDFramework.Helper
{
    /// <summary>
    /// 功能接口实现集
    /// </summary>
    public static class BDUtils
    {
        /// <summary>
        /// 获取平app台路径
        /// </summary>
        /// <returns></returns>
        public static string GetPlatformPath(RuntimePlatform platform)
        {
            switch (platform)
            {
                case RuntimePlatform.WindowsEditor:
                    return "Windows";
                case RuntimePlatform.WindowsPlayer:
                    return "Windows";
                case RuntimePlatform.Android:
                    return "Android";
                case RuntimePlatform.IPhonePlayer:
                // Both macOS targets share the "iOS" name with iPhone builds, so an editor on a
                // Mac resolves to the same folder as a device build.
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                    return "iOS";
                default:
                    return "Windows";
            }
        }
    }
}
