/*
 * Walks the login screen through empty fields, the self-closing hint, the quit request and a
 * successful login, and checks that QXTimer defers a timer registered inside a callback to the
 * next frame.
 */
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
        // With only the account filled, the hint is still up 150 frames later and gone after 60
        // more.
        Session.Run("type " + Ui + "AccInput student", "click " + Ui + "LoginBtn", "frame 150");
        Assert.True(Session.Shown("Canvas/HintUI(Clone)"));
        Session.Run("frame 60");
        Assert.Null(Session.Find("Canvas/HintUI(Clone)"));

        // The scene stays in place after the quit request, so the login below still runs on it.
        Session.Run("click " + Ui + "QuitBtn");
        Assert.True(Engine.QuitRequested);

        Session.Run("type " + Ui + "PwdInput 123", "click " + Ui + "LoginBtn");
        Assert.True(Session.Shown("Canvas/SelectModeUI(Clone)"));
        Assert.Null(Session.Find("Canvas/FirstLoginUI(Clone)"));
    }

    [Fact]
    public void ATimerCallbackMayRegisterAnotherTimer()
    {
        Session.Start();
        var fired = new System.Collections.Generic.List<string>();
        // The inner timer, registered while the first one fires, runs on the next frame, after the
        // callback already queued.
        QXTimer.Instance.Register(0, a => { QXTimer.Instance.Register(0, b => { fired.Add("inner"); return true; }); fired.Add("first"); return true; });
        QXTimer.Instance.Register(0, a => { fired.Add("second"); return true; });
        Session.Run("frame");
        Assert.Equal(new[] { "first", "second" }, fired);
        Session.Run("frame");
        Assert.Equal(new[] { "first", "second", "inner" }, fired);
        Assert.Empty(Engine.Exceptions);
    }
}
