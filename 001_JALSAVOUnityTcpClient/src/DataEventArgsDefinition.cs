/*
 * Cached PFD readings and the payloads of the events that CommunicationService raises to its
 * callers.
 */
using System;

namespace JALSAVO.UnityTcpClient
{
    /// <summary>
    /// One cache entry per PFD name. A reply sets only the property that matches its data type, so
    /// the other values keep 0.
    /// </summary>
    public class PFDControlData
    {
        public Guid ID { get; set; }

        public string PFDName { get; set; }

        public double OPValue { get; set; }

        public double PVValue { get; set; }

        public double SVValue { get; set; }
    }

    public class PFDDataEventArgs : EventArgs
    {
        public Guid ID { get; set; }

        public string PFDName { get; set; }

        public PFDValueType PFDValueType { get; set; }

        public double PFDValue { get; set; }
    }

    public class TalkDataEventArgs : EventArgs
    {
        public string Content { get; set; }

        public TalkDataEventArgs(string content)
        {
            Content = content;
        }
    }

    /// <summary>
    /// Carries the login state stored after a login or logout reply.
    /// </summary>
    public class LoginDataEventArgs : EventArgs
    {
        public UnityLoginState LoginState { get; set; }

        public LoginDataEventArgs(UnityLoginState loginState)
        {
            LoginState = loginState;
        }
    }
}
