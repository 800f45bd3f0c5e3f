/*
 * Row model for a SQLite4Unity3d table, keyed by Id, with three free-text string columns per
 * record.
 */
using SQLite4Unity3d;
using System;

namespace Game.Data
{
    /// <summary>
    /// 工况模型
    /// </summary>
    [Serializable]
    public class Workingcondition
    {
        [PrimaryKey]
        public double Id { get; set; }
        public string ItemContent { get; set; }
        public string WorkingCondtionType { get; set; }
        public string Technology { get; set; }
    }
}
