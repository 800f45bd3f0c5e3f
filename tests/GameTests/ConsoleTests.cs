/*
 * Checks that ReceiveInfo, once added to the Console object and given a ConsoleDevice's port,
 * decodes the device's two registers and its float readings within one frame. It also checks that
 * eRR_onOrOff writes its state back into the device's register 0x32.
 */
using UnityEngine;
using Xunit;

public class ConsoleTests
{
    [Fact]
    public void ConsoleRegistersAreDecodedAndTheRelayIsWritten()
    {
        var device = new ConsoleDevice(0);
        device.Registers[0] = 0x0555;   // pump switch, emergency stop; BOP, ring 2, gear 0.7, make-up -1
        device.Registers[1] = 0x1500;   // spindle -1, speed -1, switch back
        // Readings are set by index. Below, reading 0 comes back as pumpSpeed1, reading 4 as
        // pumpDesity and reading 9 as brake.
        device.SetReading(0, 12.5f);
        device.SetReading(4, 1.2f);
        device.SetReading(9, 3f);
        Session.Start();
        Session.Run("add Console ReceiveInfo", "set Console ReceiveInfo.port " + device.Port, "frame");
        var info = Session.Find("Console").GetComponent<ReceiveInfo>();

        Assert.True(info.bengkaiguan && info.jinjitingche && info.fangpenqi);
        Assert.False(info.qilaba || info.nijiangbeng3);
        Assert.Equal(2, info.diaohuan);
        Assert.Equal(0.7f, info.dangweixuanze);
        Assert.Equal(-1, info.dingqujinkou);
        Assert.Equal(-1, info.dingquzhuanzhou);
        Assert.Equal(-1, info.dingquzhuansu);
        Assert.Equal(-1, info.kaiguanqianhou);
        Assert.Equal(12.5, info.pumpSpeed1);
        Assert.Equal(1.2f, (float)info.pumpDesity);
        Assert.Equal(3, info.brake);
        Assert.Contains("读取寄存器通讯正常", Session.Log);

        Session.Run("call Console ReceiveInfo.eRR_onOrOff on");
        // Switching on writes 0x0100 to register 0x32, and switching off writes 0 back, so the
        // device's table is the only place the relay state shows.
        Assert.Equal(0x0100, device.Registers[0x32]);
        Session.Run("call Console ReceiveInfo.eRR_onOrOff off");
        Assert.Equal(0, device.Registers[0x32]);
        device.Stop();
    }
}
