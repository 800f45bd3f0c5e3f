/*
 * Identifies the user in login commands; Login sets UserName and ProjectInfoID.
 */
namespace JALSAVO.UnityTcpClient
{
    public class UserInfo
    {
        public string UserName { get; set; }
        public int RunMode { get; set; }

        public string ProjectInfoID { get; set; }
    }
}
