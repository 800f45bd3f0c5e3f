/*
 * Row model for a SQLite4Unity3d table, keyed by Id, holding Name and SceneName strings.
 */
using SQLite4Unity3d;

namespace Game.Data
{
    /// <summary>
    /// 设施表
    /// </summary>
    [System.Serializable]
    public class Facility
    {
        [PrimaryKey]
        public double Id { get; set; }
        public string Name { get; set; }
        public string SceneName { get; set; }
    }
}
