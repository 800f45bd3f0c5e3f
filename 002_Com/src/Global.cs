/// <summary>
/// 全局：要切换的场景名，经加载界面切换场景
/// </summary>
public static class Global
{
    /// <summary>
    /// 要加载的场景名
    /// </summary>
    public static string global_name;

    /// <summary>
    /// 打开加载界面，加载 global_name 场景
    /// </summary>
    public static void ShowLoadingUI()
    {
        LoadingArgs args = new LoadingArgs();
        args.LoadSceneName = global_name;
        UIMgr.GetInstance().OpenUI(TypeUI.LoadingUI, args);
    }
}
