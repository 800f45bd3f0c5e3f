/// <summary>
/// 操作模式
/// </summary>
public enum SelectOperMode
{
    /// <summary>
    /// 未选择模式
    /// </summary>
    NULL = 0,
    /// <summary>
    /// 技术学习
    /// </summary>
    TechnologyLearning = 1,
    /// <summary>
    /// 钻进与DCS操作
    /// </summary>
    SDAndDCSOperate = 2,
    /// <summary>
    /// 设备认知
    /// </summary>
    EquipmentToLearn = 3,
    HSE = 4,
}

/// <summary>
/// 溢流模式
/// </summary>
public enum SelectYiLiuMode
{
    NULL = 0,
    起钻 = 1,
    下钻 = 2,
    钻进 = 3,
}

/// <summary>
/// 工艺场景：延迟焦化、加氢裂化
/// </summary>
public enum SelectScene
{
    YCJH,
    JQLH,
}

/// <summary>
/// 工作模式：练习、考核
/// </summary>
public enum WorkingMode
{
    Practise,
    Examine,
}
