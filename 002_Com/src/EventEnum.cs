/// <summary>
/// 事故事件（GlobalEvent的键，参数为bool）：溢流、井喷、人员撤离
/// </summary>
public enum EventEnum
{
    YiLiuEvent,
    JingPenEvent,
    RenWuEvent,
}
