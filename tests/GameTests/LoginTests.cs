using UnityEngine;
using Xunit;

public class LoginTests
{
    const string Ui = "Canvas/FirstLoginUI(Clone)/";

    [Fact]
    public void LoginScreenChecksTheFieldsOpensModeSelectionAndQuits()
    {
        Session.Start();
        Session.Run("click " + Ui + "LoginBtn");
        Assert.Equal("账号或密码不能为空", Session.Text("Canvas/HintUI(Clone)/Bg/Text"));
        Session.Run("type " + Ui + "AccInput student", "click " + Ui + "LoginBtn", "frame 150");
        Assert.True(Session.Shown("Canvas/HintUI(Clone)"));
        Session.Run("frame 60");
        Assert.Null(Session.Find("Canvas/HintUI(Clone)"));

        Session.Run("click " + Ui + "QuitBtn");
        Assert.True(Engine.QuitRequested);

        Session.Run("type " + Ui + "PwdInput 123", "click " + Ui + "LoginBtn");
        Assert.True(Session.Shown("Canvas/SelectModeUI(Clone)"));
        Assert.Null(Session.Find("Canvas/FirstLoginUI(Clone)"));
    }
}
