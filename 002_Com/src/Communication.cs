/*
 * Connects the Unity client to the DCS service through WcfClass and SQLDbHelper, keeping session
 * values in files under streaming assets. A caller first opens the database (InitConnectDCSSql or
 * InitConnectDCSSqlByProjectData), fills the team list with UpdateServerList and picks an entry
 * with Join, which writes the chosen user, team and server IP back to the files. InitDCSStartGame
 * then reads those files, creates the WCF client and hooks Update into GameInit's per-frame event.
 * From then on Update keeps the static valve table hsHands current, which the opening getters
 * read, while the setters and switch methods send commands through the same client.
 */
using System;
using System.Collections;
using System.Net;
using JALSAVO.WinFormNews;
using System.Collections.Generic;
using System.Data;
using UnityEngine;
using System.IO; 



#region [通讯接口]

public class Communication 
{
	
	/// <summary>
	/// Valve name in upper case mapped to its latest opening text; static, so every caller sees the
	/// same table.
	/// </summary>
	public static Hashtable hsHands=new Hashtable();
	
	private static Communication _instance;
	public string _UserID = string.Empty;
	private string _TeamID = string.Empty;
	private string _ServerIP = string.Empty;
	
	public  static bool isLogin = false;
	/// <summary>
	/// Name of the device row that KaiGuanStartStopBei and KaiGuanLamp look for in the hand data.
	/// </summary>
	public static string strStartStop = "P-101";

	public bool ConnectSqlServer;
	public bool bOld;

	JALSAVO.WinFormNews.WcfClass wcf;
	JALSAVO.WinFormNews.SQLDbHelper sqlhelp;
	List<string> dropOptionListInfo = new List<string>();//队伍编号及用户名
	/// <summary>
	/// Slot number passed to ReadInfo; Join sets it to 5 to 9 when a slot is taken.
	/// </summary>
	int iUserNum = 5;

	/// <summary>
	/// Time of the last poll; Update compares against it to space its requests to the service.
	/// </summary>
	DateTime dtFrom;

	public Communication()
	{
	}

	#region [外部调用]

	public static Communication Instance
	{
		get
		{
			if (_instance == null)
				_instance = new Communication();
			return _instance;
		}
	}
	/// <summary>
	/// The connection text is the whole content of the database file in streaming assets, and must
	/// be set before UpdateServerList or Join use sqlhelp.
	/// </summary>
	public void InitConnectDCSSql()
	{
		string str = string.Empty;
		string FilePath =System.IO.Path.Combine(Application.streamingAssetsPath, "数据库.txt");
		FileInfo fi = new FileInfo(FilePath);
		if (fi.Exists)
		{
			StreamReader sr = new StreamReader(FilePath);
			str = sr.ReadToEnd();
			sr.Close();
		}
		Debug.Log (str);
		sqlhelp = new JALSAVO.WinFormNews.SQLDbHelper(str);
		
	
	}
	//从工程取出SQL数据连接
	public void InitConnectDCSSqlByProjectData(string strDBIP)
	{
		// Same as InitConnectDCSSql, but the connection text comes from the caller.
		sqlhelp = new JALSAVO.WinFormNews.SQLDbHelper(strDBIP);
	}

	
	/// <summary>
	/// 初始化DCS服务
	/// </summary>
	public void InitDCSStartGame()
	{

		// Reads the files Join writes, so a session started by Join can be resumed here. The WCF
		// client is built only once, from the server IP file's text; every command method does
		// nothing while it is still missing.
		string TeamIDFilePath =System.IO.Path.Combine(Application.streamingAssetsPath, "TeamID.txt");
		FileInfo ftid = new FileInfo(TeamIDFilePath);
		if (ftid.Exists)
		{
			
			StreamReader srtid = new StreamReader(TeamIDFilePath);
			string strtid = srtid.ReadToEnd();
			srtid.Close();
		}


		
		string FilePathuid =System.IO.Path.Combine(Application.streamingAssetsPath, "UID.txt");
		FileInfo fiuid = new FileInfo(FilePathuid);
		if (fiuid.Exists)
		{
			
			StreamReader sruid = new StreamReader(FilePathuid);
			string struid = sruid.ReadToEnd();
			_UserID = struid;
			sruid.Close();
		}


		string FilePath =System.IO.Path.Combine(Application.streamingAssetsPath, "队长IP.txt");
		FileInfo fi = new FileInfo(FilePath);
		string strip = string.Empty;
		if (fi.Exists)
		{
			
			StreamReader sr = new StreamReader(FilePath);
			strip = sr.ReadToEnd();
			_ServerIP = strip;
			sr.Close();
		}
		
		
		if (wcf == null)
		{
			wcf = new WcfClass(strip);
		}

		dtFrom = System.DateTime.Now;
		GameInit._update += Update;

	}
	/// <summary>
	/// Each entry is the first column of a row in the first table; if the query returns no table,
	/// the list from the previous call is returned.
	/// </summary>
	public List<string> UpdateServerList()
	{
		DataSet ds = sqlhelp.GetMultiUserTeamNameAndUID_WAITING();
		Debug.Log (ds.Tables.Count);
		if (ds.Tables.Count > 0)
		{
			dropOptionListInfo = new List<string>();
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				dropOptionListInfo.Add(ds.Tables[0].Rows[i][0].ToString());
			}
		}
		return dropOptionListInfo;
	}

	/// <summary>
	/// 加入游戏
	/// </summary>
	/// <param name="uidText"></param>
	/// <param name="dropDownValue"></param>
	/// <returns></returns>
	public bool Join(string uidText, int dropDownValue)
	{
		string _InputUID = string.Empty;
		string _InputTeamID = string.Empty;
		string _InputServerIP = string.Empty;
		bool joined = false;
		if (dropOptionListInfo.Count == 0)
		{
			return false;
		}

		// The uid is trimmed, lower-cased and stripped of spaces, so " Ab C " becomes "abc".
		if (uidText.Trim().ToLower().Replace(" ", "").Length > 0)
		{
			_InputUID = uidText.Trim().ToLower().Replace(" ", "");
			if (dropOptionListInfo.Count > 0)
			{
				if (dropOptionListInfo[dropDownValue].Split(':').Length > 1)
				{
					_InputTeamID = dropOptionListInfo[dropDownValue].Split(':')[1].Trim();
					_InputServerIP = dropOptionListInfo[dropDownValue].Split(':')[0].Split(' ')[0].Trim();
				}
			}
			if (string.IsNullOrEmpty(_InputUID) || string.IsNullOrEmpty(_InputServerIP))
			{
				Debug.Log("当前没有登录DCS");
				return false;
			}
			// The session fields are set here, before any slot is tried, so they change even if no
			// slot is free.
			string userID = GetIP() + " " + _InputUID;
			_TeamID = _InputTeamID;
			_UserID = userID;
			_ServerIP = _InputServerIP;
			
			// Slots 1 to 5 are tried in order and the first one the database accepts is kept.
			for (int i = 1; i <= 5; i++)
			{
				if (sqlhelp.UpdateMultiUserWC12345(userID, _InputTeamID, i) == true)
				{
					// Slot 1 gives 5 and slot 5 gives 9.
					iUserNum = i + 4;
					
					isLogin = true;
					joined = true;
					break;
				}
			}
			
			// Each file is rewritten only if it already exists; UserNum gets the current slot
			// number whether or not a slot was taken.
			string FilePath3 =System.IO.Path.Combine(Application.streamingAssetsPath, "UserNum.txt");
			FileInfo fi3 = new FileInfo(FilePath3);
			if (fi3.Exists)
			{
				
				StreamWriter sr3 = new StreamWriter(FilePath3);
				sr3.Write(iUserNum);
				sr3.Close();
			}

			string FilePath = System.IO.Path.Combine(Application.streamingAssetsPath, "UID.txt");
			FileInfo fi = new FileInfo(FilePath);
			if (fi.Exists)
			{
				
				StreamWriter sr = new StreamWriter(FilePath);
				sr.Write(_InputUID);
				sr.Close();
			}

			string FilePath2 = System.IO.Path.Combine(Application.streamingAssetsPath, "队长IP.txt");
			FileInfo fi2 = new FileInfo(FilePath2);
			if (fi2.Exists)
			{
				
				StreamWriter sr2 = new StreamWriter(FilePath2);
				sr2.Write(_InputServerIP);
				sr2.Close();
			}


			string FilePath5 = System.IO.Path.Combine(Application.streamingAssetsPath, "TeamID.txt");
			FileInfo fi5 = new FileInfo(FilePath5);
			if (fi5.Exists)
			{
				
				StreamWriter sr5 = new StreamWriter(FilePath5);
				sr5.Write(_InputTeamID);
				sr5.Close();
			}

			
			
		}
		return joined;

	}

	/// <summary>
	/// The first address whose text is under 16 characters is taken, which fits any IPv4 address;
	/// with none, a warning message string is returned.
	/// </summary>
	private string GetIP()
	{
		string IP = "未能读取到本机IP地址，请检查网络连接是否正常！";
		
		IPHostEntry IpHost = Dns.GetHostEntry(Dns.GetHostName());
		foreach (IPAddress IpAddress in IpHost.AddressList)
		{
			if (IpAddress.ToString().Length < 16)
			{
				IP = IpAddress.ToString();
				break;
			}
		}

		return IP;

	}


	/// <summary>
	/// 获取信息
	/// </summary>
	/// <returns></returns>
	public string[] Getinfo()
	{
		// Reads the info for the slot chosen by Join; null before InitDCSStartGame has made the
		// client.
		if (wcf != null)
		{
			return wcf.ReadInfo(iUserNum);
		}
		return null;
	}
	/// <summary>
	/// 发送信息
	/// </summary>
	/// <returns></returns>
	public bool SendInfo(string message)
	{
		bool bOk = false;
		if (wcf != null)
		{
			// The message goes to the "全部" channel, prefixed with the user ID and a header line.
			bOk=wcf.WriteListInfoMulti(_UserID + " >> 全部: \n" + message, "全部");
		}
		return bOk;
	}



	#endregion

	#region [内部调用]
	/// <summary>
	/// 循环不停地获得DCS最新信息
	/// </summary>
	private void Update()
	{
		// Called every frame through GameInit._update once InitDCSStartGame has subscribed it.
		if (wcf != null)
		{
			DateTime NowTime = System.DateTime.Now;
			// Seconds is only the seconds part of the difference, so 1.9 s gives 1 and no poll,
			// while 2.0 s gives 2 and polls.
			if ((NowTime - dtFrom).Seconds > 1)
			{
				// Each row has the form "name;value".
				string[] saHand = wcf.GetHandDatas();
				if (saHand != null)
				{
					// A reply with a single row leaves the table unchanged.
					if (saHand.Length > 1)
					{
						try
						{
							// Rows overwrite by key, stored upper-cased as GetShouFaKaiDu looks them up.
							for (int i = 0; i < saHand.Length; i++)
							{
								var DataSp = saHand[i].Split(';');
								hsHands[DataSp[0].ToUpper()]=DataSp[1];
							}
						}
						catch { }
					}
				}
				// The timer resets after every poll, including one that returns nothing.
				dtFrom = NowTime;
			}
		}

	}
	/// <summary>
	/// 获取手阀的开度
	/// </summary>
	/// <param name="strFaMen">手阀名称</param>
	/// <returns></returns>
	public string GetShouFaKaiDu(string strFaMen)
	{
		// The name is upper-cased to match the keys Update stores; an unknown valve gives an empty
		// string.
		if (hsHands.ContainsKey(strFaMen.ToUpper()))
		{
			return hsHands[strFaMen.ToUpper()].ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// 设置手阀开度
	/// </summary>
	/// <param name="strFaMen"></param>
	/// <param name="strKaiDu"></param>
	/// <returns></returns>
	public bool SetShouFaKaiDu(string strFaMen, string strKaiDu)
	{
		bool bOk = false;
		if (wcf != null)
		{
			// Sends "name;value" to the service; the local table changes only when a later poll
			// returns the new value.
			bOk = wcf.WriteListFromClient(strFaMen + ";" + strKaiDu);
		}
		return bOk;
	}

	/// <summary>
	/// 清理数据
	/// </summary>
	public void DisPose()
	{
		// Stops polling and marks the user logged out; the WCF client is kept.
		GameInit._update -= Update;
		isLogin = false;

		if (sqlhelp != null)
		{
			sqlhelp.Close();
		}
	}




	/// <summary>
	/// 开关启动主泵
	/// </summary>
	public void KaiGuanStartStopZhu(string name,bool bKai)
	{
		// Reads the current device state live, not from hsHands.
		if (wcf == null) return;
		string[] saHand = wcf.GetHandDatas();
		if (saHand == null) return;
		
		foreach (string de in saHand)
		{
			var DataSp = de.Split(';');
			if (DataSp[0] == name)
			{
				// A value above 0 means running, so "MainClick" is sent only when the wanted state
				// differs: row "P-101;1" with bKai false sends a click and sets bOld true.
				// int.Parse throws if the value is not an integer.
				if (int.Parse(DataSp[1]) > 0)
				{

					if (bKai == false)
					{
						wcf.WriteListFromClient(name + ";MainClick");
						bOld = true;
					}
				}
				else
				{
					if (bKai == true)
					{
						wcf.WriteListFromClient(name + ";MainClick");
					}
					bOld=false;

				}

			}


		}

	}
	/// <summary>
	/// 开关启动备泵
	/// </summary>
	public void KaiGuanStartStopBei()
	{
		// Needs the client made by InitDCSStartGame; otherwise it returns at once.
		if (wcf == null) return;
		string[] saHand = wcf.GetHandDatas();
		if (saHand == null) return;

		foreach (string de in saHand)
		{
			var DataSp = de.Split(';');
			if (DataSp[0] == strStartStop)
			{
				
					// Sent once for each matching row, whatever its value.
					wcf.WriteListFromClient(strStartStop + ";SpareClick");
			}
		}
	}
	//指示灯开与关
	public void KaiGuanLamp()
	{
		
		// Works like KaiGuanStartStopBei but sends "Click", once per matching row.
		if (wcf == null) return;
		string[] saHand = wcf.GetHandDatas();
		if (saHand == null) return;
		
		foreach (string de in saHand)
		{
			var DataSp = de.Split(';');
			if (DataSp[0] == strStartStop)
			{

				// The row's value is not read, so each call sends one toggle command per matching
				// row.
				wcf.WriteListFromClient(strStartStop + ";Click");
			}
		}
	}

	#endregion
}
#endregion
