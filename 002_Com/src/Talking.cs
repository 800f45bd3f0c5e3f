/*
 * Polls chat messages every twentieth frame and renders each one as a cloned bubble under a scroll
 * view. SendInfo pushes the input field text through Communication and, on failure, adds a local
 * notice bubble. ReadInfo only runs while FindController reports the exact started status, and it
 * sorts each incoming line into a sent or received bubble by whether it carries the current user's
 * id marker.
 */
using Common;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 对话
/// </summary>
public class Talking : MonoBehaviour
{
    /// <summary>
    /// 输入信息
    /// </summary>
    public InputField sendInfo;
    /// <summary>
    /// 父节点
    /// </summary>
    public Transform textInfoGet;
    public Transform textInfoSend;
    public Transform ScrollViewInfoContent;
    public Text textError;
    /// <summary>
    /// 开始时间
    /// </summary>
    DateTime dtFrom = new DateTime();
    private void Update()
    {
        // Example: polling happens on frames 20, 40, 60 and so on.
        if (Time.frameCount % 20 == 0)
            ReadInfo();
    }
    /// <summary>
    /// 读取信息
    /// </summary>
    public void ReadInfo()
    {
        // This is an exact string comparison, so any other status skips reading entirely.
        if (MonoSingleton<FindController>.Instance.GetDCSStart() == "已经开始")
        {
            string[] thisinfos = Communication.Instance.Getinfo();
            // A null array means nothing new; empty entries inside it are skipped below.
            if (thisinfos != null)
            {
                string StrInfo = string.Empty;
                foreach (string str in thisinfos)
                {
                    if (str.Length > 0)
                    {
                        // A line with the user's id followed by " >>" counts as the user's own
                        // message and uses the send template.
                        if (str.Contains(Communication.Instance._UserID + " >>"))
                        {
                            Transform tmp = Instantiate(textInfoSend, ScrollViewInfoContent);
                            tmp.GetChild(0).GetComponent<Text>().text = (str.Replace("\\u000a", "\n").Replace("\\u000d", "\r")).Trim() + "\r\n";
                        }
                        else
                        {
                            string[] strs;
                            // The split character is the first one found among 'a', 'd', then ':';
                            // only lines that split into two or more pieces get a received bubble,
                            // others are just logged.
                            if (str.Contains("a"))
                                strs = str.Split('a');
                            else if (str.Contains("d"))
                                strs = str.Split('d');
                            else
                                strs = str.Split(':');
                            if (strs.Length > 1)
                            {
                                Transform tmp = Instantiate(textInfoGet, ScrollViewInfoContent);
                                tmp.GetChild(0).GetComponent<Text>().text = (str.Replace("\\u000a", "\n").Replace("\\u000d", "\r")).Trim()+"\r\n";
                                Debug.Log(strs[1]);
                            }
                            else
                            {
                                Debug.Log(strs[0]);
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 发送信息
    /// </summary>
    public void SendInfo()
    {
        string info = sendInfo.text;
        if (Communication.Instance.SendInfo(info))
        {
        }
        else
        {
            Transform tmp = Instantiate(textInfoSend, ScrollViewInfoContent);
            // A false return from Communication.SendInfo shows a not-logged-in notice in a send
            // bubble; the input text is not cleared in either case.
            tmp.GetChild(0).GetComponent<Text>().text ="未登录DCS无法通信";
        }
    }
}
