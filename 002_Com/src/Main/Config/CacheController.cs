namespace Main.Config
{
    /// <summary>
    /// 缓存控制（Biao只引用此类，不用其成员）
    /// </summary>
    public static class CacheController
    {
    }
}
