/*
 * Talks to an HTTP service on port 8081 under WindowsService/WCF/WcfEndpoint, with one URL per
 * remote operation. Most calls go to the static host strServerIP, set by the constructor and
 * shared by every instance and by the static methods. GongKuangName, ReadData and JoinDCS instead
 * reread the first line of the IP file on each call. Replies are not parsed as JSON: known wrapper
 * text and quotes are cut out and the rest is split on commas, and yes/no replies count as true
 * when the text contains "true" in any case. Some methods catch failures; the rest pass exceptions
 * to the caller.
 */
namespace JALSAVO.WinFormNews
{
    using System;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Web;
    using UnityEngine;

    public class WcfClass
    {
        /// <summary>
        /// Set only by JoinToDcs after a successful join; nothing in this class sets it back to
        /// false.
        /// </summary>
        public static bool isJoin = false;
        public static string strServerIP = "127.0.0.1";

        /// <summary>
        /// A non-null ip argument is used as given. With null, the whole IP file in StreamingAssets
        /// is read and trimmed, and a missing file leaves 127.0.0.1. A file with several lines
        /// keeps all of them here, while ReadDcsIP takes only the first line.
        /// </summary>
        public WcfClass(string ip = null)
        {
            if (ip != null)
            {
                strServerIP = ip;
            }
            else
            {
                string str = "127.0.0.1";
                string path = Path.Combine(Application.streamingAssetsPath, "队长IP.txt");
                FileInfo info = new FileInfo(path);
                if (info.Exists)
                {
                    StreamReader reader = new StreamReader(path);
                    str = reader.ReadToEnd().Trim();
                    reader.Close();
                }
                strServerIP = str; 
            }


        }

        /// <summary>
        /// Posts an empty form and turns the reply into an array. For
        /// {"GetAutoDatasResult":["a","b"]}, removing the prefix, every quote and the closing "]}"
        /// leaves a,b, which gives ["a","b"]. An empty list leaves an empty string, and Split then
        /// returns one empty element, not an empty array. A comma inside an item splits it into two
        /// elements. Network errors reach the caller.
        /// </summary>
        public string[] GetAutoDatas()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/GetAutoDatas");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // Opening the request stream and disposing it at once sends the POST with a
            // zero-length body before GetResponse is called.
            using (request.GetRequestStream())
            {
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            string input = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            response.Close();
            input = input.Replace("{\"GetAutoDatasResult\":[", string.Empty);
            input = input.Replace("\"", string.Empty);
            input = input.Replace("]}", string.Empty);
            return input.Split(new char[] { ',' });
        }

        public string[] GetHandDatas()
        {
            // Any failure is caught here: it is logged, Application.Quit is requested and null is
            // returned. Quit does not end this call and is ignored in the editor, so callers still
            // receive null.
            try
            {


                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/GetHandDatas");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                using (request.GetRequestStream())
                {
                }
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                string input = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                response.Close();
                input = input.Replace("{\"GetHandDatasResult\":[", string.Empty);
                input = input.Replace("\"", string.Empty);
                input = input.Replace("]}", string.Empty);
                return input.Split(new char[] { ',' });
            }
            catch (Exception)
            {
                Debug.Log("计算机积极拒绝！！！！");
                OkQuitClick();
                return null;
            }

        }
        
        /// <summary>
        /// Sends both counts as query values in a GET. Any occurrence of TRUE in the reply, in any
        /// case, counts as success, so {"initResult":true} returns true; exceptions go to the
        /// caller.
        /// </summary>
        public bool init(int iautoCount, int ihandCount)
        {
            bool succeeded = false;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/init?iautoCount=" + iautoCount.ToString() + "&ihandCount=" + ihandCount.ToString());
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string str = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (str.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                }
            }
            return succeeded;
        }

        public string[] ReadClientOperations()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/ReadClientOperations");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (request.GetRequestStream())
            {
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            string input = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            response.Close();
            input = input.Replace("{\"ReadClientOperationsResult\":[", string.Empty);
            input = input.Replace("\"", string.Empty);
            input = input.Replace("]}", string.Empty);
            return input.Split(new char[] { ',' });
        }

        /// <summary>
        /// Uses the same reply handling as GetAutoDatas but sends a GET with iNC in the query. On
        /// any failure it logs, asks the application to quit and returns null.
        /// </summary>
        public string[] ReadInfo(int iNC)
        {
            try
            {
                string[] strArray = null;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/ReadInfo?iNC=" + iNC);
                request.Method = "GET";
                using (WebResponse response = request.GetResponse())
                {
                    string input = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                    input = input.Replace("{\"ReadInfoResult\":[", string.Empty);
                    input = input.Replace("\"", string.Empty);
                    input = input.Replace("]}", string.Empty);
                    strArray = input.Split(new char[] { ',' });
                }
                return strArray;

            }
            catch (Exception)
            {
                Debug.Log("计算机积极拒绝！！！！");
                OkQuitClick();
                return null;
            }

        }

        private void OkQuitClick()
        {
            Application.Quit();
        }

        /// <summary>
        /// Joins the items with underscores, so ["1","2","3"] is sent as str=1_2_3. The joined text
        /// goes into the URL without URL encoding, and an empty array throws on str[0].
        /// </summary>
        public bool SetAutoDatas(string[] str)
        {
            bool succeeded = false;
            string strs = str[0];
            for (int i = 1; i < str.Length; i++)
            {
                strs = strs + "_" + str[i];
            }
            int length = strs.Length;
            string requestUriString = "http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/SetAutoDatas?str=" + strs;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string reply = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (reply.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Uses the same underscore joining and TRUE test as SetAutoDatas, sent to the SetHandDatas
        /// operation.
        /// </summary>
        public bool SetHandDatas(string[] str)
        {
            bool succeeded = false;
            string strs = str[0];
            for (int i = 1; i < str.Length; i++)
            {
                strs = strs + "_" + str[i];
            }
            int length = strs.Length;
            string requestUriString = "http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/SetHandDatas?str=" + strs;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string reply = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (reply.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                }
            }
            return succeeded;
        }
        /// <summary>
        /// The json text is URL-encoded as UTF-8 before it goes into the query string, so
        /// characters such as &amp; or spaces reach the server as part of the value.
        /// </summary>
        public bool WriteListFromClient(string json)
        {
            bool succeeded = false;
            Encoding encoding = Encoding.GetEncoding("UTF-8");
            string requestUriString = "http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/WriteListFromClient?json=" + HttpUtility.UrlEncode(json, encoding);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string str = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (str.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Both values are URL-encoded as UTF-8; success means the reply contains TRUE in any case.
        /// </summary>
        public bool WriteListInfoMulti(string str, string strUserID_Shou)
        {
            bool succeeded = false;
            Encoding encoding = Encoding.GetEncoding("UTF-8");
            string requestUriString = "http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/WriteListInfoMulti?str=" + HttpUtility.UrlEncode(str, encoding) + "&strUserID_Shou=" + HttpUtility.UrlEncode(strUserID_Shou, encoding);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string reply = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (reply.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Only str is URL-encoded; the integer user id is written with ToString.
        /// </summary>
        public bool WriteListInfoSingle(string str, int iUserID_Shou)
        {
            bool succeeded = false;
            Encoding encoding = Encoding.GetEncoding("UTF-8");
            string requestUriString = "http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/WriteListInfoSingle?str=" + HttpUtility.UrlEncode(str, encoding) + "&iUserID_Shou=" + iUserID_Shou.ToString();
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string reply = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (reply.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                }
            }
            return succeeded;
        }

        /// <summary>
        /// Takes the value after the last colon. For {"ReadServerWorkModeResult":"Auto"}, Substring
        /// skips the colon and opening quote, which leaves Auto"}, and the Replace strips the
        /// closing quote and brace to give Auto. Any exception returns an empty string.
        /// </summary>
        public static string ReadServerWorkMode()
        {

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/ReadServerWorkMode");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            try
            {
                using (request.GetRequestStream())
                {
                }
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                string strHj = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                response.Close();
                int iJd = strHj.LastIndexOf(':');
                string strResNew = strHj.Substring(iJd + 2);
                strResNew = strResNew.Replace("\"}", string.Empty);

                return strResNew;
            }
            catch (Exception)
            {

                return string.Empty;
            }


        }

        
        /// <summary>
        /// Static and uses strServerIP, so it targets whatever host the last constructor set.
        /// Returns whether the lowercased reply contains true; errors reach the caller.
        /// </summary>
        public static bool CheckStartBtnClicked()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/CheckStartBtnClicked");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (request.GetRequestStream())
            {
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            string str = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            response.Close();
            return str.ToLower().Contains("true");
        }
        /// <summary>
        /// Uses the same request and true test as CheckStartBtnClicked, sent to the ReadSetTrend
        /// operation.
        /// </summary>
        public static bool ReadSetTrend()
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + strServerIP + ":8081/WindowsService/WCF/WcfEndpoint/ReadSetTrend");
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            using (request.GetRequestStream())
            {
            }
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            string str = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
            response.Close();
            return str.ToLower().Contains("true");
        }

        /// <summary>
        /// 读取工况名称
        /// </summary>
        /// <param name="iNC">编号</param>
        /// <returns></returns>
        public static string GongKuangName(int iNC)
        {
            // Calls ReadSingleSelect on the host from ReadDcsIP, not strServerIP. The stripped
            // reply is returned without splitting, so several items come back as one
            // comma-separated string.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + ReadDcsIP() + ":8081/WindowsService/WCF/WcfEndpoint/ReadSingleSelect?iNum=" + iNC);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string input = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                input = input.Replace("{\"ReadSingleSelectResult\":[", string.Empty);
                input = input.Replace("\"", string.Empty);
                input = input.Replace("]}", string.Empty);
                return input;
            }

        }
        /// <summary>
        /// 获取IP地址
        /// </summary>
        /// <returns></returns>
        private static string GetIP()
        {
            // Returned unchanged when no address qualifies, and JoinDCS then sends this message
            // text as the client IP.
            string hostIP = "未能读取到本机IP地址，请检查网络连接是否正常！";

            IPHostEntry ipEntry = Dns.GetHostEntry(Dns.GetHostName());

            foreach (IPAddress ip in ipEntry.AddressList)
            {
                // Dotted IPv4 text is at most 15 characters, so this picks the first IPv4 address
                // over longer IPv6 forms. A short IPv6 text such as ::1 would also pass.
                if (ip.ToString().Length < 16)
                {
                    hostIP = ip.ToString();
                    break;
                }
            }
            return hostIP;
        }

        /// <summary>
        /// 加入DCS
        /// </summary>
        public static bool JoinDCS()
        {
            // Reads the host from the file and looks up the local address on every call.
            return JoinToDcs(ReadDcsIP(), GetIP());
        }

        /// <summary>
        /// Registers currentIP with the host through ReadUidAndJoin and sets the static isJoin flag
        /// when the reply contains TRUE. currentIP goes into the URL unencoded.
        /// </summary>
        private static bool JoinToDcs(string dcsIP, string currentIP)
        {
            bool succeeded = false;
            Encoding encoding = Encoding.GetEncoding("UTF-8");
            string requestUriString = "http://" + dcsIP + ":8081/WindowsService/WCF/WcfEndpoint/ReadUidAndJoin?strWCIP=" + currentIP;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestUriString);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string str = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                if (str.ToUpper().Contains("TRUE"))
                {
                    succeeded = true;
                    isJoin = true;
                }
            }
            return succeeded;
        }

        /// <summary>
        /// 读取参数的数组
        /// </summary>
        /// <param name="iNC">编号</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<string[]> ReadData(int iNC)
        {
            string[] strArray = null;
            // Sends the same ReadSingleSelect request as GongKuangName, but splits the stripped
            // text on commas and hands the parts to getQuestionState.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://" + ReadDcsIP() + ":8081/WindowsService/WCF/WcfEndpoint/ReadSingleSelect?iNum=" + iNC);
            request.Method = "GET";
            using (WebResponse response = request.GetResponse())
            {
                string input = new StreamReader(response.GetResponseStream(), Encoding.UTF8).ReadToEnd();
                input = input.Replace("{\"ReadSingleSelectResult\":[", string.Empty);
                input = input.Replace("\"", string.Empty);
                input = input.Replace("]}", string.Empty);
                strArray = input.Split(new char[] { ',' });
            }
            return getQuestionState(strArray); //处理服务器传来的信息

        }

        private static System.Collections.Generic.List<string[]> getQuestionState(string[] strArr)
        {
            System.Collections.Generic.List<string[]> questionList = new System.Collections.Generic.List<string[]>();
            for (int i = 0; i < strArr.Length; i++)
            {
                strArr[i] = strArr[i].Replace(@"\u0009", "\t");   //分隔符 \t

                var question = strArr[i].Split('\t');

                questionList.Add(question);
            }

            return questionList;
        }

        /// <summary>
        /// Returns the trimmed first line of the IP file, or an empty string when the file is
        /// missing. An empty file gives null, because ReadLine returns null and ?. skips Trim.
        /// </summary>
        private static string ReadDcsIP()
        {
            string res = string.Empty;
            string path = Path.Combine(Application.streamingAssetsPath, "队长IP.txt");
            FileInfo info = new FileInfo(path);
            if (info.Exists)
            {
                StreamReader reader = new StreamReader(path);
                res = reader.ReadLine()?.Trim();
                reader.Close();
            }
            return res;
        }

    }
}
