/*
 * Command types sent to and from the DCS as JSON through UnityProtocol. Category tells the decoder
 * which subclass to build.
 */
using System;

namespace JALSAVO.UnityTcpClient
{
    /// <summary>
    /// Json.NET writes enums as numbers by default, so reordering these members changes the values
    /// on the wire.
    /// </summary>
    public enum UnityCommandCategory
    {
        PFDData,
        Talk,
        Login,
        SearchDCS
    }

    public enum UnityLoginState
    {
        Logout,
        Login
    }

    /// <summary>
    /// The member names are also joined with "Value" to find PFDControlData properties by
    /// reflection, so renaming one breaks those lookups.
    /// </summary>
    public enum PFDValueType
    { OP, PV = 2 }

    public class UnityCommand
    {
        public UnityCommandCategory Category { get; set; }

        /// <summary>
        /// CommunicationService sets "Read" or "Write" here for PFD commands.
        /// </summary>
        public string UnityCommandAction { get; set; }

        public UnityCommand(UnityCommandCategory category)
        {
            this.Category = category;
        }
    }

    public class UnityPFDDataCommand : UnityCommand
    {
        public Guid ID { get; set; }

        public string PFDName { get; set; }

        public PFDValueType PFDDataType { get; set; }

        public double PFDValue { get; set; }

        public UnityPFDDataCommand() : base(UnityCommandCategory.PFDData)
        {
        }
    }

    public class UnityTalkCommand : UnityCommand
    {
        public string Content { get; set; }

        public UnityTalkCommand() : base(UnityCommandCategory.Talk)
        {
        }
    }

    public class UnityLoginCommand : UnityCommand
    {
        public UnityLoginCommand() : base(UnityCommandCategory.Login)
        { }

        public UnityLoginState LoginState { get; set; }

        public UserInfo UserInfo { get; set; }
    }

    /// <summary>
    /// The constructor's empty DCSServerInfo is what a search request carries.
    /// </summary>
    public class UnitySearchDCSCommand : UnityCommand
    {
        public UnitySearchDCSCommand() : base(UnityCommandCategory.SearchDCS)
        {
            DCSServerInfo = new DCSServerInfo();
        }

        public DCSServerInfo DCSServerInfo { get; set; }
    }
}
