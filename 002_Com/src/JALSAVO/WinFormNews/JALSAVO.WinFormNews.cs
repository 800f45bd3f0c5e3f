/*
 * Wraps one SQL Server connection and the queries a team feature runs on it. The connection is
 * opened on a background thread; success or failure is reported through the
 * Communication.Instance.ConnectSqlServer flag and the "SqlConnectSuccess" global event. The query
 * methods use that shared connection and each builds a new SqlCommand, so they should only be
 * called after the success event. Team rows in MultiUser_Teams are created WAITING, looked up by
 * their id, filled by users claiming NC1–NC5 or WC1–WC5 slots, switched to WORKING, and deleted.
 * Other methods read work sections and count entities for a project.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading;

namespace JALSAVO.WinFormNews
{
    public class SQLDbHelper
    {
        /// <summary>
        /// Shared by every query method; it is assigned on the worker thread started by the
        /// constructor, so it stays null until Open runs.
        /// </summary>
        SqlConnection connection;
        /// <summary>
        /// Holds the text handed to SqlConnection as its connection string, kept here so the worker
        /// thread can read it.
        /// </summary>
        string _strDbIP;
        Thread thread;
        //初始化SQL Server连接字符串
        public SQLDbHelper(string strDbIP)
        {
            try
            {
                // On a new instance the field is still null, so this branch is taken and a
                // connection attempt starts.
                if (connection == null || connection.State != System.Data.ConnectionState.Open)
                {
                    _strDbIP = strDbIP;

                    // The constructor returns at once and the connection opens in the background;
                    // callers learn the outcome from the flag or the event.
                    thread = new Thread(Open);
                    thread.Start();

                }
            }
            catch (Exception)
            {
                Communication.Instance.ConnectSqlServer = false;
                BDebug.Log("连接数据库失败", "red");
            }
        }
        /// <summary>
        /// 打开数据库连接
        /// </summary>
        private void Open()
        {
            // On .NET an exception that escapes this worker thread ends the process, and the
            // constructor's catch cannot see it: a failed connection is flagged here instead.
            try
            {
                connection = new SqlConnection(_strDbIP);
                // Logged before Open is called, so this records the state of the unopened
                // connection.
                BDebug.Log("State===" + connection.State, "red");
                connection.Open();
            }
            catch (Exception)
            {
                Communication.Instance.ConnectSqlServer = false;
                BDebug.Log("连接数据库失败", "red");
                return;
            }
            BDebug.Log("State===" + connection.State, "red");
            // The flag is set before the event is raised, so handlers of "SqlConnectSuccess"
            // already see ConnectSqlServer as true.
            Communication.Instance.ConnectSqlServer = true;
            GlobalEvent.DispatchEvent("SqlConnectSuccess", new object[0]);
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void Close()
        {
            // Close is only called when the connection is open; calling it while Open is still
            // connecting or after Open failed leaves the connection as it is.
            if (connection.State == System.Data.ConnectionState.Open)
            {
                connection.Close();
            }
        }
        /// <summary>
        /// 插入Team信息到MultiUser_Teams表
        /// </summary>
        /// <param name="UID"></param>
        ///  <param name="TName"></param>
        ///   <param name="NC_Num"></param>
        ///   <param name="WC_Num"></param>
        ///   <param name="CTime"></param>
        /// <returns></returns>
        public bool InsertIntoMultiUser_Teams(string UID, string TName, int NC_Num, int WC_Num, string CTime)
        {
            bool succeeded = false;
            SqlCommand cmd = new SqlCommand(string.Empty, connection);
            // A new team starts in the WAITING state and its creator's UID is also written into
            // NC1, so the creator holds the first slot.
            string sql = "INSERT INTO MultiUser_Teams(UID,TeamName,TeamNC_Num,TeamWC_Num,CreateTime,TeamState,NC1) VALUES (@UID,@TName,@NC_Num,@WC_Num,@CTime,'WAITING',@UID)";
            cmd.Parameters.AddWithValue("@UID", (object)UID ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@TName", (object)TName ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@NC_Num", NC_Num);
            cmd.Parameters.AddWithValue("@WC_Num", WC_Num);
            cmd.Parameters.AddWithValue("@CTime", (object)CTime ?? DBNull.Value);
            cmd.CommandText = sql;
            try
            {
                // Any exception from the insert is swallowed, so the caller only gets false and no
                // error detail.
                cmd.ExecuteNonQuery();
                succeeded = true;
            }
            catch
            {

            }

            return succeeded;

        }
        /// <summary>
        /// 获得创建Team信息的Team唯一表示，用于查询用户创建的本次Team信息
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="TName"></param>
        /// <param name="NC_Num"></param>
        /// <param name="WC_Num"></param>
        /// <param name="CTime"></param>
        /// <returns></returns>
        public string GetMultiUser_Teams_ID(string UID, string TName, int NC_Num, int WC_Num, string CTime)
        {
            string ID = string.Empty;
            SqlCommand cmd = new SqlCommand(string.Empty, connection);
            // The team is found by matching all five values given to InsertIntoMultiUser_Teams, so
            // call it with exactly the same arguments. If several rows match, ExecuteScalar
            // returns the id of the first row returned.
            string sql = "select id from MultiUser_Teams where UID=@UID and TeamName=@TName and TeamNC_Num=@NC_Num and TeamWC_Num=@WC_Num and CreateTime=@CTime";
            cmd.Parameters.AddWithValue("@UID", (object)UID ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@TName", (object)TName ?? DBNull.Value);
            cmd.Parameters.AddWithValue("@NC_Num", NC_Num);
            cmd.Parameters.AddWithValue("@WC_Num", WC_Num);
            cmd.Parameters.AddWithValue("@CTime", (object)CTime ?? DBNull.Value);
            cmd.CommandText = sql;
            // No catch here: a database error propagates to the caller.
            ID = cmd.ExecuteScalar().ToString();
            return ID;
        }

        /// <summary>
        /// 更新MultiUser_Teams表的状态，将WAITING更新为WORKING，当开始工作时
        /// </summary>
        /// <param name="TeamID"></param>
        public bool UpdateMultiUser_Teams(string TeamID)
        {
            bool succeeded = false;
            SqlCommand cmd = new SqlCommand(string.Empty, connection);
            // Moves the team from WAITING to WORKING; GetMultiUserTeamNameAndUID_WAITING then no
            // longer lists it.
            cmd.CommandText = "Update MultiUser_Teams Set TeamState = 'WORKING' Where id=@TeamID";
            cmd.Parameters.AddWithValue("@TeamID", (object)TeamID ?? DBNull.Value);
            try
            {
                cmd.ExecuteNonQuery();
                succeeded = true;
            }
            catch
            {

            }
            return succeeded;
        }
        /// <summary>
        /// 根据teamId删除本条Team记录，包括Team信息和Team用户信息
        /// </summary>
        /// <param name="TeamID"></param>
        public bool DeleteFromMultiUser_Teams(string TeamID)
        {
            bool succeeded = false;
            SqlCommand cmd = new SqlCommand(string.Empty, connection);
            // Removes the whole team row, which also holds the member slots, so the members go
            // with it.
            cmd.CommandText = "Delete From MultiUser_Teams Where id=@TeamID";
            cmd.Parameters.AddWithValue("@TeamID", (object)TeamID ?? DBNull.Value);
            try
            {
                cmd.ExecuteNonQuery();
                succeeded = true;
            }
            catch
            {

            }
            return succeeded;
        }
        /// <summary>
        /// 通过teamId获得Team名称和用户数量
        /// </summary>
        /// <returns></returns>
        public DataSet GetMultiUserCreateInfoFromID(string ID)
        {
            DataSet ds = new DataSet();
            // An empty ID skips the query and returns a DataSet with no tables; callers must check
            // Tables.Count before reading Tables[0].
            if (ID.Length > 0)
            {
                SqlCommand oSqlCommand = new SqlCommand(string.Empty, connection);
                string sql = "select TeamName,TeamNC_Num,TeamWC_Num from MultiUser_Teams where ID=@ID";
                oSqlCommand.Parameters.AddWithValue("@ID", ID);
                oSqlCommand.CommandText = sql;
                SqlDataAdapter adapter = new SqlDataAdapter(oSqlCommand);
                adapter.Fill(ds);
            }
            return ds;
        }
        /// <summary>
        /// 返回等待中的所有Team信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetMultiUserTeamNameAndUID_WAITING()
        {
            DataSet ds = new DataSet();
            SqlCommand oSqlCommand = new SqlCommand(string.Empty, connection);
            // STR formats ID right-aligned in ten characters, so UID "u1" with ID 42 gives "u1:"
            // followed by nine spaces and "42"; callers reading the ID back must trim it.
            string sql = "SELECT UID + ': ' + STR(ID) AS TeamNameAndUID FROM MultiUser_Teams WHERE(TeamState = 'WAITING') AND(CreateTime > '{0}')";
            // The date is inserted as text and compared with CreateTime, so only teams created
            // from today's date onward are listed.
            sql = string.Format(sql, DateTime.Now.ToString("yyyy-MM-dd"));
            oSqlCommand.CommandText = sql;
            SqlDataAdapter adapter = new SqlDataAdapter(oSqlCommand);
            adapter.Fill(ds);

            return ds;
        }
        /// <summary>
        /// 返回包括工作完成和工作中的Team
        /// </summary>
        /// <returns></returns>
        public DataSet GetMultiUserTeamNameAndUID_ALL()
        {
            DataSet ds = new DataSet();
            SqlCommand oSqlCommand = new SqlCommand(string.Empty, connection);
            // Same format and date filter as the WAITING list, but teams in any state are
            // included.
            string sql = "SELECT UID + ': ' + STR(ID) AS TeamNameAndUID FROM MultiUser_Teams WHERE (CreateTime > '{0}')";
            sql = string.Format(sql, DateTime.Now.ToString("yyyy-MM-dd"));
            oSqlCommand.CommandText = sql;
            SqlDataAdapter adapter = new SqlDataAdapter(oSqlCommand);
            adapter.Fill(ds);

            return ds;
        }
        /// <summary>
        /// 返回某个Team中的用户信息
        /// </summary>
        /// <param name="ID"></param>
        /// <returns></returns>
        public DataSet GetMultiUsers(string ID)
        {
            DataSet ms = new DataSet();
            if (ID != string.Empty)
            {
                SqlCommand command = new SqlCommand(string.Empty, connection);
                // Columns come back in a fixed order: the NC count then NC1–NC5, then the WC count
                // then WC1–WC5.
                command.CommandText = "SELECT TeamNC_Num,NC1,NC2,NC3,NC4,NC5,TeamWC_Num,WC1,WC2,WC3,WC4,WC5 FROM MultiUser_Teams WHERE id=@ID";
                command.Parameters.AddWithValue("@ID", (object)ID ?? DBNull.Value);
                SqlDataAdapter adapter = new SqlDataAdapter(command);
                adapter.Fill(ms);
            }
            return ms;

        }
        /// <summary>
        ///  返回问及工作区段
        /// </summary>
        /// <returns></returns>
        public DataSet GetWorkSections()
        {
            DataSet ms = new DataSet();
            SqlCommand command = new SqlCommand(string.Empty, connection);
            // The query is restricted to one fixed ProjectInfoID written into the code below, with
            // rows ordered by WorkSectionNo.
            command.CommandText = "SELECT WorkSectionNo, WorkSectionName, ID FROM WorkSection WHERE(ProjectInfoID = '{0}') ORDER BY WorkSectionNo";
            command.CommandText = string.Format(command.CommandText, "3a6c5704-5404-4a8c-9847-024c00ee9345");
            SqlDataAdapter adapter = new SqlDataAdapter(command);
            adapter.Fill(ms);

            return ms;
        }
        /// <summary>
        /// 更新数据库中人员的工作区段
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="Sect"></param>
        /// <param name="TeamID"></param>
        public void UpdateMultiUser_Section(string UID, string Sect, string TeamID)
        {
            if (TeamID != string.Empty)
            {
                SqlCommand command = new SqlCommand(string.Empty, connection);
                // All ten slots are joined with commas, and empty slots become empty strings, so
                // the split always yields ten entries whose index gives the slot.
                command.CommandText = "SELECT ISNULL(NC1, '') +',' + ISNULL(NC2, '') + ',' + ISNULL(NC3, '') + ',' + ISNULL(NC4, '') + ',' + ISNULL(NC5, '') + ',' + ISNULL(WC1, '') + ',' + ISNULL(WC2, '') + ',' + ISNULL(WC3, '') + ',' + ISNULL(WC4, '') + ',' + ISNULL(WC5, '') AS Users FROM MultiUser_Teams Where ID = @TeamID";
                command.Parameters.AddWithValue("@TeamID", (object)TeamID ?? DBNull.Value);
                // @Sect is bound now although the SELECT does not use it, because the same command
                // object is reused for the UPDATE statements below.
                command.Parameters.AddWithValue("@Sect", (object)Sect ?? DBNull.Value);
                // The team row must exist: if no row matches, ExecuteScalar returns null and
                // ToString throws.
                string[] programs = command.ExecuteScalar().ToString().Split(',');
                for (int i = 0; i < programs.Length; i++)
                {
                    if (programs[i] == UID)
                    {
                        // Indexes 0–4 map to NC1–NC5 and 5–9 to WC1–WC5; for example i = 7 gives
                        // "WC" + (7 − 4) = WC3GD.
                        if (i < 5)
                        {
                            command.CommandText = "UPDATE MultiUser_Teams SET NC" + (i + 1).ToString() + "GD = @Sect WHERE ID = @TeamID";
                            // The loop does not stop at the first match, so every slot holding
                            // this UID gets its GD column set to Sect.
                            command.ExecuteNonQuery();
                        }
                        else
                        {
                            command.CommandText = "UPDATE MultiUser_Teams SET WC" + (i - 4).ToString() + "GD = @Sect WHERE ID = @TeamID";
                            command.ExecuteNonQuery();
                        }
                    }

                }
            }

        }
        /// <summary>
        /// 获得用户id的工作区段
        /// </summary>
        /// <param name="UID"></param>
        /// <returns></returns>
        public string GetUserSection(string TeamID, string UID)
        {
            string Sect = string.Empty;
            if (TeamID != string.Empty)
            {
                SqlCommand command = new SqlCommand(string.Empty, connection);
                command.CommandText = "SELECT ISNULL(NC1, '') +',' + ISNULL(NC2, '') + ',' + ISNULL(NC3, '') + ',' + ISNULL(NC4, '') + ',' + ISNULL(NC5, '') + ',' + ISNULL(WC1, '') + ',' + ISNULL(WC2, '') + ',' + ISNULL(WC3, '') + ',' + ISNULL(WC4, '') + ',' + ISNULL(WC5, '') AS Users FROM MultiUser_Teams Where ID = @TeamID";
                command.Parameters.AddWithValue("@TeamID", (object)TeamID ?? DBNull.Value);
                // Same ten-entry slot list as UpdateMultiUser_Section; it throws if no team has
                // this ID.
                string[] programs = command.ExecuteScalar().ToString().Split(',');
                for (int i = 0; i < programs.Length; i++)
                {
                    if (programs[i] == UID)
                    {
                        if (i < 5)
                        {
                            // Reads the section column that UpdateMultiUser_Section writes for the
                            // same slot index, e.g. i = 2 reads NC3GD.
                            command.CommandText = "Select NC" + (i + 1).ToString() + "GD From MultiUser_Teams WHERE ID = @TeamID";
                            // If the UID is in several slots, the value from the last matching
                            // slot is returned; if it is in none, the empty string is returned.
                            Sect = command.ExecuteScalar().ToString();
                        }
                        else
                        {
                            command.CommandText = "Select WC" + (i - 4).ToString() + "GD From MultiUser_Teams WHERE ID = @TeamID";
                            Sect = command.ExecuteScalar().ToString();
                        }
                    }
                }
            }
            return Sect;
        }
        /// <summary>
        /// 更新数据库中内检查员的数量
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="ID"></param>
        /// <param name="iNum"></param>
        /// <returns></returns>
        public bool UpdateMultiUserNC2345(string UID, string ID, int iNum)
        {
            bool result = false;
            SqlCommand command = new SqlCommand(string.Empty, connection);
            // iNum becomes part of the column name, so it must be a slot number that exists in the
            // table, such as 2 for NC2. The WHERE clause only claims a free slot, so two users
            // cannot both take it.
            command.CommandText = "UPDATE MultiUser_Teams SET NC" + iNum + " = @UID WHERE NC" + iNum + " is null and id =@ID";
            command.Parameters.AddWithValue("@UID", (object)UID ?? DBNull.Value);
            command.Parameters.AddWithValue("@ID", (object)ID ?? DBNull.Value);
            // The result is true only when a row changed: false means the slot was already taken
            // or no team has this id.
            if (command.ExecuteNonQuery() > 0)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 更新数据库中内检查员的数量——退出团队
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="ID"></param>
        /// <param name="iNum"></param>
        /// <returns></returns>
        public bool UpdateMultiUserNC2345Ti(string UID, string ID, int iNum)
        {
            bool result = false;
            SqlCommand command = new SqlCommand(string.Empty, connection);
            // The slot is only cleared if it still holds this UID, so a user cannot empty a slot
            // someone else has taken.
            command.CommandText = "UPDATE MultiUser_Teams SET NC" + iNum + " = null WHERE NC" + iNum + " =@UID and id =@ID";
            command.Parameters.AddWithValue("@UID", (object)UID ?? DBNull.Value);
            command.Parameters.AddWithValue("@ID", (object)ID ?? DBNull.Value);
            if (command.ExecuteNonQuery() > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 更新数据库中外检查员的数量
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="ID"></param>
        /// <param name="iNum"></param>
        /// <returns></returns>
        public bool UpdateMultiUserWC12345(string UID, string ID, int iNum)
        {
            bool result = false;
            SqlCommand command = new SqlCommand(string.Empty, connection);
            // Same claim rule as UpdateMultiUserNC2345, applied to the WC slots.
            command.CommandText = "UPDATE MultiUser_Teams SET WC" + iNum + " = @UID WHERE WC" + iNum + " is null and id =@ID";
            command.Parameters.AddWithValue("@UID", (object)UID ?? DBNull.Value);
            command.Parameters.AddWithValue("@ID", (object)ID ?? DBNull.Value);
            if (command.ExecuteNonQuery() > 0)
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// 更新数据库中外检查员的数量——退出团队
        /// </summary>
        /// <param name="UID"></param>
        /// <param name="ID"></param>
        /// <param name="iNum"></param>
        /// <returns></returns>
        public bool UpdateMultiUserWC12345Ti(string UID, string ID, int iNum)
        {
            bool result = false;
            SqlCommand command = new SqlCommand(string.Empty, connection);
            // Same release rule as UpdateMultiUserNC2345Ti, applied to the WC slots.
            command.CommandText = "UPDATE MultiUser_Teams SET WC" + iNum + " = null WHERE WC" + iNum + " =@UID and id =@ID";
            command.Parameters.AddWithValue("@UID", (object)UID ?? DBNull.Value);
            command.Parameters.AddWithValue("@ID", (object)ID ?? DBNull.Value);
            if (command.ExecuteNonQuery() > 0)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 获得触发器的数量
        /// </summary>
        /// <param name="strProjectInfoID"></param>
        /// <returns></returns>
        public string GetAutoTapCount(string strProjectInfoID)
        {
            string strAutoCount = string.Empty;
            SqlCommand command = new SqlCommand(string.Empty, connection);
            string sql = "SELECT COUNT(*) FROM AutoTapEntity WHERE(ProjectInfoID = @ProjectInfoID)";
            command.Parameters.AddWithValue("@ProjectInfoID", (object)strProjectInfoID ?? DBNull.Value);
            command.CommandText = sql;
            // COUNT(*) always returns one row, so the count is returned as a string, "0" when the
            // project has no entries.
            strAutoCount = command.ExecuteScalar().ToString();
            return strAutoCount;
        }
        /// <summary>
        /// 获得控件的数量
        /// </summary>
        /// <param name="strProjectInfoID"></param>
        /// <returns></returns>
        public string GetHandTapCount(string strProjectInfoID)
        {
            string strHandCount = string.Empty;
            SqlCommand command = new SqlCommand(string.Empty, connection);
            // The outer COUNT counts the rows left by the UNION below it.
            string sql = "SELECT COUNT(*) AS Expr1 FROM(";
            // UNION removes duplicate (PFDName, kind) pairs, so a PFDName listed twice in
            // HandTapEntity counts once. The literal kind column keeps the same PFDName in two
            // different tables counted as two.
            sql += " SELECT PFDName, 'Hand' AS Expr1 FROM HandTapEntity WHERE(ProjectInfoID = @ProjectInfoID)";
            sql += " UNION SELECT PFDName, 'Start' AS Expr1 FROM StartStopButtonEntity WHERE(ProjectInfoID = @ProjectInfoID)";
            sql += " UNION SELECT PFDName, 'Sensor' AS Expr1 FROM SensorEntity WHERE(ProjectInfoID = @ProjectInfoID)";
            sql += " UNION SELECT PFDName, 'Display' AS Expr1 FROM DisplayLampEntity WHERE(ProjectInfoID = @ProjectInfoID)";
            sql += " UNION SELECT PFDName, 'DisplayOp' AS Expr1 FROM DisplayLampOperationEntity WHERE(ProjectInfoID = @ProjectInfoID)";
            sql += " UNION SELECT PFDName, 'Safe' AS Expr1 FROM SafetyTapEntity WHERE(ProjectInfoID = @ProjectInfoID)) AS tbl";
            command.Parameters.AddWithValue("@ProjectInfoID", (object)strProjectInfoID ?? DBNull.Value);
            command.CommandText = sql;
            // The count is returned as a string; parse it if a number is needed.
            strHandCount = command.ExecuteScalar().ToString();
            return strHandCount;
        }
    }
}
