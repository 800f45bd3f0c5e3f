/*
 * One server found by a DCS search: the handler sets DCSServerIP from the sender and Timestamp
 * from the arrival time, and pruning uses Timestamp.
 */
using System;

namespace JALSAVO.UnityTcpClient
{
    public class DCSServerInfo
    {
        public Guid ProjectInfoID { get; set; }
        public string ProjectName { get; set; }
        public string RawMeterial { get; set; }
        public string DCSUserName { get; set; }
        public string DCSServerIP { get; set; }
        public DateTime Timestamp { get; set; }
    }
}
