using System.Text.RegularExpressions;

namespace CredentialSetManager.Helpers
{
    /// <summary>
    /// Tests on the texts that name devices and credentials.
    /// </summary>
    internal static class CredentialSetTest
    {
        /// <summary>
        /// Tells whether the text is a dotted IPv4 address whose octets are at most 255.
        /// </summary>
        public static bool IsIP(string text)
        {
            if (text == null || !Regex.IsMatch(text, Patterns.IpAddressPattern))
            {
                return false;
            }
            foreach (string octet in Regex.Split(text, Patterns.IpOctetsSeparator))
            {
                if (int.Parse(octet) > 255)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
