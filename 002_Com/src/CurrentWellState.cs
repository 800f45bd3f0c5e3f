/// <summary>
/// 当前井的工况：起钻、钻进、下钻
/// </summary>
public enum CurrentWellState
{
    起钻,
    钻进,
    下钻,
}
