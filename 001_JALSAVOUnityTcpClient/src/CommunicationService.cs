/*
 * Wraps the shared Communicator into request and reply calls for one DCS client, and Initiallize
 * must run before any other member that touches the connection, because communicator is only
 * assigned there. Bytes arriving over TCP are split into commands by UnityProtocol.ResolveToList
 * and routed by category. PFD replies fill pfdControlDataDict, which GetPFDValue and GetPFDID
 * poll. Login replies set LoginState and loginFlag, which Login and Logout poll. UDP search
 * replies keep DCSServerList up to date, and a background thread removes stale servers from it.
 * Every waiting call blocks its caller for up to about 2 seconds (200 polls of 10 ms).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace JALSAVO.UnityTcpClient
{
    public class CommunicationService
    {
        public event EventHandler<CommExceptionEventArgs> CommunicationException;
        public event EventHandler<TalkDataEventArgs> ReceivedTalkData;
        public event EventHandler<LoginDataEventArgs> ReceivedLoginData;

        public UnityLoginState LoginState { get; set; }
        public UserInfo UserInfo { get; set; }

        /// <summary>
        /// Reads the Communicator's flag, so it throws NullReferenceException until Initiallize has
        /// assigned communicator.
        /// </summary>
        public bool Connected { get { return communicator.Connected; } }
        private Communicator communicator;
        /// <summary>
        /// Holds the latest PFD reply for each PFD name, and also serves as the lock shared by the
        /// reply handler and the polling methods.
        /// </summary>
        private Dictionary<string, PFDControlData> pfdControlDataDict;
        /// <summary>
        /// Login and Logout clear this flag. The first login reply received afterwards sets it, and
        /// that ends their polling loop.
        /// </summary>
        private bool loginFlag;
        /// <summary>
        /// Sent as the project of the user in every Login request.
        /// </summary>
        private string projectInfoID;

        /// <summary>
        /// Backing store for DCSServerList: changes made through the BindingList land in this list,
        /// and GetDCSServerList copies from it.
        /// </summary>
        private List<DCSServerInfo> dcsServerList = new List<DCSServerInfo>();
        public BindingList<DCSServerInfo> DCSServerList;

        public CommunicationService()
        {
            LoginState = UnityLoginState.Logout;
            DCSServerList = new BindingList<DCSServerInfo>(dcsServerList);
        }

        /// <summary>
        /// Subscribes to the Communicator's events and starts the pruning thread. Each call adds
        /// another set of handlers and another thread.
        /// </summary>
        public void Initiallize(string projectInfoID)
        {
            communicator = Communicator.Instance;
            pfdControlDataDict = new Dictionary<string, PFDControlData>();
            communicator.RaiseException += new EventHandler<CommExceptionEventArgs>(Communicator_RaiseException);
            communicator.ReceivedData += new EventHandler<ReceiveDataEventArgs>(Communicator_ReceivedData);
            communicator.ReceivedSearchDCSData += new EventHandler<ReceiveHeartDataEventArgs>(Communicator_ReceivedSearchDCSData);
            this.projectInfoID = projectInfoID;

            // A background thread does not keep the process alive, so this endless loop ends when
            // the application exits.
            var thread = new Thread(removeDCSServer);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// Every 2 seconds, removes each server whose last reply is more than 5 seconds old. For
        /// example, a server stamped at t=0 still survives the check at t=4 (cutoff t=-1) but is
        /// removed at t=6 (cutoff t=1). The loop runs backwards so that RemoveAt does not shift
        /// items that have not been checked yet.
        /// </summary>
        private void removeDCSServer()
        {
            while (true)
            {
                Thread.Sleep(2000);
                var now = DateTime.Now;
                lock (DCSServerList)
                {
                    for (int i = DCSServerList.Count - 1; i >= 0; i--)
                    {
                        if (DCSServerList[i].Timestamp < now.AddSeconds(-5))
                            DCSServerList.RemoveAt(i);
                    }
                }
            }
        }

        private void Communicator_ReceivedSearchDCSData(object sender, ReceiveHeartDataEventArgs e)
        {
            byte[] data = e.Data;
            var commandList = UnityProtocol.ResolveToList(data);
            foreach (var uCommand in commandList)
            {
                var command = uCommand as UnitySearchDCSCommand;
                // Packets that are not search replies, or that carry no server info (a request's is
                // empty, and the caller's own broadcast comes back here), are skipped.
                if (command == null || command.DCSServerInfo == null || command.DCSServerInfo.ProjectInfoID == Guid.Empty)
                    continue;
                // The server's address comes from the datagram's sender rather than from the
                // payload, and it is the key used below to find an existing entry.
                command.DCSServerInfo.DCSServerIP = e.RemoteEP.Address.ToString();
                command.DCSServerInfo.Timestamp = DateTime.Now;
                lock (DCSServerList)
                {
                    // Keeps one entry per IP address. A known server has its fields updated on the
                    // same object, so the refreshed Timestamp keeps it from being pruned.
                    var dcs = DCSServerList.FirstOrDefault(p => p.DCSServerIP == e.RemoteEP.Address.ToString());
                    if (dcs != null)
                    {
                        dcs.ProjectInfoID = command.DCSServerInfo.ProjectInfoID;
                        dcs.ProjectName = command.DCSServerInfo.ProjectName;
                        dcs.RawMeterial = command.DCSServerInfo.RawMeterial;
                        dcs.DCSUserName = command.DCSServerInfo.DCSUserName;
                        dcs.Timestamp = command.DCSServerInfo.Timestamp;
                    }
                    else
                    {
                        DCSServerList.Add(command.DCSServerInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Only PFDData, Talk and Login commands are handled here. Search commands and any other
        /// category that arrives over TCP are ignored.
        /// </summary>
        private void Communicator_ReceivedData(object sender, ReceiveDataEventArgs e)
        {
            byte[] data = e.Data;

            var commandList = UnityProtocol.ResolveToList(data);
            foreach (var command in commandList)
            {
                switch (command.Category)
                {

                    case UnityCommandCategory.PFDData: receivedPFDData(command); break;
                    case UnityCommandCategory.Talk: receivedTalkData(command); break;
                    case UnityCommandCategory.Login: receiveLoginData(command); break;
                }
            }
        }

        /// <summary>
        /// The first reply after Login or Logout cleared loginFlag only sets the flag, and the
        /// waiting method then raises ReceivedLoginData. Later replies, which nobody is waiting
        /// for, raise the event directly. UserInfo is replaced only when the reply reports Login.
        /// </summary>
        private void receiveLoginData(UnityCommand command)
        {
            var loginCommand = command as UnityLoginCommand;
            LoginState = loginCommand.LoginState;
            if (loginCommand.LoginState == UnityLoginState.Login)
            {
                this.UserInfo = loginCommand.UserInfo;
            }
            if (!loginFlag)
                loginFlag = true;
            else
                ReceivedLoginData?.Invoke(this, new LoginDataEventArgs(loginCommand.LoginState));
        }

        /// <summary>
        /// On the first reply for a name, the handler creates an entry with the reply's ID and
        /// name. It then sets the property called data type plus "Value", for example OP sets
        /// OPValue. If no such property exists, the exception is swallowed and the entry keeps its
        /// value of 0, which a waiting GetPFDValue will then return.
        /// </summary>
        private void receivedPFDData(UnityCommand command)
        {
            lock (pfdControlDataDict)
            {
                var pfdDataCommand = command as UnityPFDDataCommand;
                if (!pfdControlDataDict.ContainsKey(pfdDataCommand.PFDName))
                    pfdControlDataDict.Add(pfdDataCommand.PFDName, new PFDControlData()
                    {
                        ID = pfdDataCommand.ID,
                        PFDName = pfdDataCommand.PFDName
                    });

                try
                {
                    Type t = typeof(PFDControlData);
                    PropertyInfo p = t.GetProperty(pfdDataCommand.PFDDataType.ToString() + "Value");
                    p.SetValue(pfdControlDataDict[pfdDataCommand.PFDName], pfdDataCommand.PFDValue, null);
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Broadcasts a search request and returns at once. Replies arrive later through
        /// Communicator_ReceivedSearchDCSData, so callers read the results afterwards with
        /// GetDCSServerList.
        /// </summary>
        public void SearchDCS()
        {
            lock (dcsServerList)
            {
                UnitySearchDCSCommand command = new UnitySearchDCSCommand();
                byte[] data = UnityProtocol.Resolve(command);
                communicator.UdpBroadcast(data);
            }
        }

        /// <summary>
        /// Requires a connection and a login. It sends a Write command and does not wait for any
        /// reply. A failure of the write itself surfaces later as CommunicationException, through
        /// Communicator_RaiseException.
        /// </summary>
        public void SetPFDValue(string pfdName, PFDValueType valueType, double value)
        {
            if (!communicator.Connected)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:没有与DCS建立连接。")));
                return;
            }

            if (LoginState != UnityLoginState.Login)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:用户没有登录!")));
                return;
            }

            UnityPFDDataCommand command = new UnityPFDDataCommand();
            command.PFDName = pfdName;
            command.PFDDataType = valueType;
            command.PFDValue = value;
            command.UnityCommandAction = "Write";
            byte[] data = UnityProtocol.Resolve(command);
            communicator.Send(data);
        }

        private void receivedTalkData(UnityCommand command)
        {
            var talkCommand = command as UnityTalkCommand;
            ReceivedTalkData?.Invoke(this, new TalkDataEventArgs(talkCommand.Content));
        }

        /// <summary>
        /// Passes the Communicator on as the sender, not this service.
        /// </summary>
        private void Communicator_RaiseException(object sender, CommExceptionEventArgs e)
        {
            CommunicationException?.Invoke(sender, e);
        }

        /// <summary>
        /// Only starts an asynchronous connect. Connected turns true once the Communicator's
        /// connect callback succeeds, so a call made straight after this can still be refused as
        /// not connected.
        /// </summary>
        public void Connect(string ipAddress, int port)
        {
            communicator.Connect(ipAddress, port);
        }

        public void Disconnect()
        {
            communicator.Disconnect();
        }

        /// <summary>
        /// Drops the cached entry, sends a Read, then checks every 10 ms, up to 200 times, for a
        /// fresh reply. It returns true with the value once the entry appears. A timeout returns
        /// false without raising CommunicationException, unlike GetPFDID.
        /// </summary>
        public bool GetPFDValue(string pfdName, PFDValueType valueType, ref double result)
        {
            if (!communicator.Connected)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:没有与DCS建立连接。")));
                return false;
            }

            if (LoginState != UnityLoginState.Login)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:用户没有登录!")));
                return false;
            }

            SendGetPFDInfo(pfdName, valueType);
            for (int i = 0; i < 200; i++)
            {
                Thread.Sleep(10);
                // The reply handler adds the entry before it sets the value, both under this lock.
                lock (pfdControlDataDict)
                {
                    if (pfdControlDataDict.ContainsKey(pfdName))
                    {
                        result = GetPFDValue(pfdControlDataDict[pfdName], valueType);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Asks for the OP reading only so that a reply creates the entry, then returns the ID that
        /// this reply carried. On timeout it reports the missing control and returns Guid.Empty.
        /// </summary>
        public Guid GetPFDID(string pfdName)
        {
            if (!communicator.Connected)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:没有与DCS建立连接。")));
                return Guid.Empty;
            }

            if (LoginState != UnityLoginState.Login)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:用户没有登录!")));
                return Guid.Empty;
            }

            SendGetPFDInfo(pfdName, PFDValueType.OP);
            for (int i = 0; i < 200; i++)
            {
                Thread.Sleep(10);
                lock (pfdControlDataDict)
                {
                    if (pfdControlDataDict.ContainsKey(pfdName))
                    {
                        return pfdControlDataDict[pfdName].ID;
                    }
                }
            }
            CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception(string.Format("错误: 控件 {0} 不存在!", pfdName))));
            return Guid.Empty;
        }


        /// <summary>
        /// Sends a login for userName in projectInfoID and waits up to about 2 seconds. When a
        /// reply arrives, it raises ReceivedLoginData with the LoginState the handler stored, which
        /// may be Logout. On timeout it raises CommunicationException instead.
        /// </summary>
        public void Login(string userName)
        {
            if (!communicator.Connected)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:没有与DCS建立连接。")));
                return;
            }


            // Cleared before the send, so that the reply handler's first-reply branch belongs to
            // this call and does not raise the event a second time.
            loginFlag = false;
            UnityLoginCommand command = new UnityLoginCommand();
            UserInfo userInfo = new UserInfo();
            userInfo.UserName = userName;
            userInfo.ProjectInfoID = projectInfoID;
            command.UserInfo = userInfo;
            command.LoginState = UnityLoginState.Login;
            byte[] data = UnityProtocol.Resolve(command);
            communicator.Send(data);
            for (int i = 0; i < 200; i++)
            {
                Thread.Sleep(10);
                if (loginFlag)
                {
                    ReceivedLoginData?.Invoke(this, new LoginDataEventArgs(LoginState));
                    return;
                }
            }
            CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误: 登录超时，请重新登录!")));
        }

        /// <summary>
        /// Does nothing when not logged in. It does not check the connection: if the connection is
        /// gone, Send drops the packet and the wait ends in the timeout report.
        /// </summary>
        public void Logout()
        {
            if (LoginState != UnityLoginState.Login)
                return;
            UnityLoginCommand command = new UnityLoginCommand();
            command.UserInfo = UserInfo;
            command.LoginState = UnityLoginState.Logout;
            byte[] data = UnityProtocol.Resolve(command);
            // Cleared before sending, as in Login, so that a quick reply is not lost.
            loginFlag = false;
            communicator.Send(data);
            for (int i = 0; i < 200; i++)
            {
                Thread.Sleep(10);
                if (loginFlag)
                {
                    ReceivedLoginData?.Invoke(this, new LoginDataEventArgs(LoginState));
                    return;
                }
            }
            CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误: 与DCS通信超时，请重试!")));
        }

        /// <summary>
        /// Requires a connection and a login, then sends the text as a Talk command without waiting
        /// for a reply.
        /// </summary>
        public void SendTalkData(string talk)
        {
            if (!communicator.Connected)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:没有与DCS建立连接。")));
                return;
            }

            if (LoginState != UnityLoginState.Login)
            {
                CommunicationException?.Invoke(this, new CommExceptionEventArgs(new Exception("错误:用户没有登录!")));
                return;
            }

            UnityTalkCommand command = new UnityTalkCommand();
            command.Content = talk;
            byte[] data = UnityProtocol.Resolve(command);
            communicator.Send(data);
        }

        /// <summary>
        /// Returns a copy, so the caller can enumerate it while the pruning thread and the UDP
        /// handler keep changing the list.
        /// </summary>
        public DCSServerInfo[] GetDCSServerList()
        {
            lock (DCSServerList)
                return dcsServerList.ToArray();
        }

        /// <summary>
        /// The properties found this way are doubles.
        /// </summary>
        private double GetPFDValue(PFDControlData pfdControl, PFDValueType valueType)
        {
            // The enum's name picks the property: OP reads OPValue and PV reads PVValue.
            PropertyInfo p = pfdControl.GetType().GetProperty(valueType.ToString() + "Value");
            return (double)p.GetValue(pfdControl, null);
        }

        /// <summary>
        /// Removing the entry before sending makes the pollers wait for a reply to this request
        /// rather than return an older value.
        /// </summary>
        private void SendGetPFDInfo(string PFDName, PFDValueType valueType)
        {
            lock (pfdControlDataDict)
                pfdControlDataDict.Remove(PFDName);
            UnityPFDDataCommand command = new UnityPFDDataCommand();
            command.PFDName = PFDName;
            command.PFDDataType = valueType;
            command.UnityCommandAction = "Read";
            byte[] data = UnityProtocol.Resolve(command);
            communicator.Send(data);
        }
    }
}
