namespace System.IO
{
    public static class IPath
    {
        // xioami mix运行会出现找不到 Path.Combine 的问题, 所以自己重写一个加法接口
        public static string Combine(string a, string b)
        {
            // Always joins with a forward slash and never checks for separators already on either
            // side.
            return a + "/" + b;
        }
    }
}
