/*
 * Drives the exam's stage tree by calling ExamineOperate.SendDateToStage on leaf objects and
 * comparing the log lines each call adds. Each call logs the leaf's index within its own stage,
 * then an end-of-stage marker if it finished a stage, and then the verdict; a refused call can add
 * a prompt from the error table in between. StartExam builds the leaves of the default config and
 * clears the log, and Operate returns only the lines added by one call.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The exam: ExaminTest joins StageConfig (root ← [Operate1..3], [Operate4, Operate5]) to the
/// scene objects; the first sub-stage names the error table ErrorInformation.</summary>
public class ExamTests
{
    const string Root = "SkillExaminationItem/";

    static void StartExam()
    {
        Session.Start();
        Session.Run("add " + Root + "Operate1 BoxCollider", "add " + Root + "Operate2 BoxCollider",
            "add " + Root + "Operate3 BoxCollider", "add " + Root + "Group/Operate4 BoxCollider",
            "add " + Root + "Group/Operate5 BoxCollider", "add SkillExaminationItem ExaminTest", "frame");
        // Drops the lines logged during setup, so Operate sees only its own.
        Session.Log.Clear();
    }

    /// <summary>Operates a leaf as its UnityEvent does and returns what that logged.</summary>
    static string[] Operate(string leaf)
    {
        // The log length before the call; every line after it belongs to this operation.
        int from = Session.Log.Count;
        Session.Run("call " + Root + leaf + " ExamineOperate.SendDateToStage");
        return Session.Log.Skip(from).ToArray();
    }

    [Fact]
    public void LeavesInOrderAreAcceptedThroughBothStagesToTheEnd()
    {
        StartExam();
        Assert.Equal(new[] { "0", "正确" }, Operate("Operate1"));
        Assert.Equal(new[] { "1", "正确" }, Operate("Operate2"));
        // Operate3 closes the first stage, so the end marker comes before the verdict; the second
        // stage counts from 0 again.
        Assert.Equal(new[] { "2", "阶段结束", "正确" }, Operate("Operate3"));
        Assert.Equal(new[] { "0", "正确" }, Operate("Group/Operate4"));
        Assert.Equal(new[] { "1", "阶段结束", "正确" }, Operate("Group/Operate5"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WrongOrderIsRefusedWithoutAdvancingAndRunsTheErrorTable()
    {
        StartExam();
        // The root refuses the second stage, so the first stage's table is not consulted.
        Assert.Equal(new[] { "0", "错误" }, Operate("Group/Operate4"));
        // "1" is Operate2's index within its stage, not the current step; the table adds a prompt
        // for it.
        Assert.Equal(new[] { "1", "请先操作Operate1", "错误" }, Operate("Operate2"));
        Assert.Equal(new[] { "0", "正确" }, Operate("Operate1"));
        // The table has no entry for step 1.
        Assert.Equal(new[] { "2", "错误" }, Operate("Operate3"));
        // The refusals left the step where it was, so Operate2 is still the next leaf.
        Assert.Equal(new[] { "1", "正确" }, Operate("Operate2"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WholeSituationSetStageMakesThatStepCurrent()
    {
        StartExam();
        // At step 0, Operate3 runs the table's WholeSituationSetStage(0, 2).
        Assert.Equal(new[] { "2", "错误" }, Operate("Operate3"));
        // The table moved the first stage to step 2, so Operate3 now closes it, and Operate1 is
        // refused afterwards.
        Assert.Equal(new[] { "2", "阶段结束", "正确" }, Operate("Operate3"));
        Assert.Equal(new[] { "0", "错误" }, Operate("Operate1"));
        // Same argument order as the table's (0, 2): 1;1 makes Operate5 current in the second
        // stage, passing over Operate4.
        Session.Run("call " + Root + "Group/Operate5 SequenceNumber.WholeSituationSetStage 1;1");
        Assert.Equal(new[] { "1", "阶段结束", "正确" }, Operate("Group/Operate5"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ThreeLevelsAdvanceTheRootOnlyWhenTheMiddleStageEnds()
    {
        // root ← [[Operate1], [Operate2, Operate3]], [Operate4]
        Session.Start();
        string dir = Path.Combine(Session.StreamingAssets, "Resources3");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "StageConfig.json"), "{ \"StageName\": \"ExamineItem.SequenceStage\", \"Stages\": [" +
            " { \"StageName\": \"ExamineItem.SequenceStage\", \"Stages\": [" +
            " { \"StageName\": \"ExamineItem.SequenceStage\", \"Stages\": [ { \"StageName\": \"Operate1\" } ] }," +
            " { \"StageName\": \"ExamineItem.SequenceStage\", \"Stages\": [ { \"StageName\": \"Operate2\" }, { \"StageName\": \"Operate3\" } ] } ] }," +
            " { \"StageName\": \"ExamineItem.SequenceStage\", \"Stages\": [ { \"StageName\": \"Operate4\" } ] } ] }");
        // Placed first among Engine.ResourceFolders so this StageConfig is found before the
        // default one.
        Engine.ResourceFolders.Insert(0, dir);
        Session.Run("add " + Root + "Operate1 BoxCollider", "add " + Root + "Operate2 BoxCollider", "add " + Root + "Operate3 BoxCollider",
            "add " + Root + "Operate4 BoxCollider", "add SkillExaminationItem ExaminTest", "frame");
        // Operate3 closes both [Operate2, Operate3] and the middle stage yet logs a single end
        // marker; only then does the root accept Operate4.
        Assert.Equal(new[] { "0", "阶段结束", "正确" }, Operate("Operate1"));
        Assert.Equal(new[] { "0", "正确" }, Operate("Operate2"));
        Assert.Equal(new[] { "1", "阶段结束", "正确" }, Operate("Operate3"));
        Assert.Equal(new[] { "0", "阶段结束", "正确" }, Operate("Operate4"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ScorePanelShowsPromptAndFlooredScoreClearsReturnsToLoginAndQuits()
    {
        Session.Start();
        Session.Run("add ScorePanel/Prompt Text", "add ScorePanel/Score Text", "add ScorePanel UIManager",
            "set ScorePanel UIManager.Text_promptMessage ScorePanel/Prompt",
            "set ScorePanel UIManager.Text_Score ScorePanel/Score",
            "call ScorePanel UIManager.StepromptMessage 1 \"请关闭防喷器;87.9\"");
        Assert.Equal("请关闭防喷器", Session.Text("ScorePanel/Prompt"));
        Assert.Equal("87", Session.Text("ScorePanel/Score"));
        Session.Run("call ScorePanel UIManager.Init");
        Assert.Equal("", Session.Text("ScorePanel/Prompt"));

        // shiyantui loads Login, so the panel is gone after the frame, and a new UIManager is
        // needed to call TuichuApp.
        Session.Run("call ScorePanel UIManager.shiyantui", "frame");
        Assert.Null(Session.Find("ScorePanel"));
        Assert.Equal("Login", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);

        Session.Run("add ScorePanel UIManager", "call ScorePanel UIManager.TuichuApp");
        Assert.True(Engine.QuitRequested);
    }
}
