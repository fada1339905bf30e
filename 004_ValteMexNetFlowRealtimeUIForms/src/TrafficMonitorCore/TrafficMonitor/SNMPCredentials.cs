using SNMPV7Lib;

namespace ValteMex.NetFlowRealtime.UI.TrafficMonitorCore.TrafficMonitor
{
    /// <summary>
    /// The numbers are the SNMP versions, as the credential dialogs take them.
    /// </summary>
    public enum SNMPVersion
    {
        SNMP1 = 1,
        SNMP2 = 2,
        SNMP3 = 3
    }

    public enum AuthenticationTypes
    {
        NoAuthentication,
        MD5,
        SHA1
    }

    public enum PrivacyTypes
    {
        NoAuthentication,
        DES,
        AES
    }

    /// <summary>
    /// Credentials that a device is queried with.
    /// </summary>
    public interface ISNMPCredentials
    {
        /// <summary>
        /// Sets the request's SNMP version and its community or SNMPv3 session.
        /// </summary>
        void Apply(SNMPRequest request);
    }

    public class SNMPCredentialsV2 : ISNMPCredentials
    {
        public SNMPCredentialsV2(string community)
        {
            Community = community;
        }

        public string Community { get; private set; }

        public void Apply(SNMPRequest request)
        {
            request.SNMPVersion = 2;
            request.Community = Community;
        }
    }

    public class SNMPCredentialsV3 : ISNMPCredentials
    {
        public string UserName { get; set; }
        public string ContextName { get; set; }
        public string AuthenticationPassword { get; set; }
        public string AuthenticationKey { get; set; }
        public AuthenticationTypes AuthenticationType { get; set; }
        public string PrivacyPassword { get; set; }
        public string PrivacyKey { get; set; }
        public PrivacyTypes PrivacyType { get; set; }

        public void Apply(SNMPRequest request)
        {
            request.SNMPVersion = 3;
            request.SessionHandle = new V3SessionHandleClass
            {
                Username = UserName,
                ContextName = ContextName,
                AuthPassword = AuthenticationPassword,
                AuthKey = AuthenticationKey,
                AuthType = (SWAuthEnum)AuthenticationType,
                PrivacyPassword = PrivacyPassword,
                PrivacyKey = PrivacyKey,
                PrivacyType = (SWPrivEnum)PrivacyType
            };
        }
    }

    /// <summary>
    /// How a device is queried: the SNMP version, and the community (SNMP v1 and v2) or the name of
    /// the credential set (SNMP v3).
    /// </summary>
    public class DeviceCredentialInfo
    {
        public SNMPVersion SNMPVersion { get; set; }
        public string CredentialSet { get; set; }
    }
}
