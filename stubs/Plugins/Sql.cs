// Stand-ins for SQLite4Unity3d and BDFramework.Sql: SQLite4Unity3d hands on to the sqlite-net-pcl
// package; BDFramework.Sql's query object turns Where/ToSearch into a SELECT on the table named after T.
using System.Collections.Generic;

namespace SQLite4Unity3d
{
    public class PrimaryKeyAttribute : SQLite.PrimaryKeyAttribute { }
    public class AutoIncrementAttribute : SQLite.AutoIncrementAttribute { }

    public class SQLiteConnection : SQLite.SQLiteConnection
    {
        public SQLiteConnection(string databasePath) : base(databasePath)
        {
            // As Unity's SQLite does, take "text" in a WHERE as a string when no column has that name.
            SQLitePCL.raw.sqlite3_db_config(Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DML, 1, out int _);
        }
    }
}

namespace BDFramework.Sql
{
    using SQLite4Unity3d;

    public static class SqliteLoder
    {
        /// <summary>The database file's name under StreamingAssets/&lt;platform&gt;.</summary>
        public static string DbName = "LocalDB.db";
        public static SQLiteConnection CreateConnetion(string path) => new SQLiteConnection(path);
    }

    public class SQLiteService
    {
        readonly SQLiteConnection connection;
        public SQLiteService(SQLiteConnection connection) { this.connection = connection; }
        public TableQuery GetTableRuntime() => new TableQuery(connection);
    }

    public class TableQuery
    {
        readonly SQLiteConnection connection;
        readonly List<string> conditions = new List<string>();
        internal TableQuery(SQLiteConnection connection) { this.connection = connection; }

        public TableQuery Where(string where)
        {
            conditions.Add("(" + where + ")");
            return this;
        }

        public List<T> ToSearch<T>(string selection = "*") where T : new()
        {
            string sql = "SELECT " + selection + " FROM " + typeof(T).Name;
            if (conditions.Count > 0) sql += " WHERE " + string.Join(" AND ", conditions);
            return connection.Query<T>(sql);
        }
    }
}
