/*
 * Row model for a SQLite4Unity3d table, keyed by Id, storing equipment id, name, state and type as
 * strings.
 */
using SQLite4Unity3d;
using System;

namespace Game.Data
{
    /// <summary>
    /// 引出接口
    /// </summary>
    [Serializable]
    public class Ycjh
    {
        [PrimaryKey]
        public double Id { get; set; }
        public string EquipId { get; set; }
        public string EquipName { get; set; }
        public string State { get; set; }
        public string Type { get; set; }
    }
}
