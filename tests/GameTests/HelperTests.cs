/*
 * Checks that HashHelper returns MD5 as lowercase hex for a string and for a file, and that
 * BDebug.Log writes only while the BDebug object's IsLog is on.
 */
using System.IO;
using Xunit;

public class HelperTests
{
    [Fact]
    public void Md5OfAStringAndOfAFile()
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "abc");
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashHelper.CreateMD5ByString("abc"));
        Assert.Equal("a7bac2239fcdcb3a067903d8077c4a07", HashHelper.CreateMD5ByString("中文"));
        // The file holds the same bytes as the string, so both hashes match; a path that does not
        // exist gives an empty string.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashHelper.CreateMD5ByFile(file));
        Assert.Equal("", HashHelper.CreateMD5ByFile(file + ".missing"));
    }

    [Fact]
    public void BDebugLogsOnlyWhileItsSceneObjectSaysSo()
    {
        Session.Start();
        BDebug.Log("on");
        Session.Run("set BDebug BDebug.IsLog off", "frame");
        BDebug.Log("off");
        Assert.Contains("on", Session.Log);
        Assert.DoesNotContain("off", Session.Log);
    }
}
