/*
 * Contract exposing a table of IP addresses as a System.Data DataTable.
 */
using System.Data;

namespace CredentialSetManager.Helpers
{
    internal interface ISNMPModel
    {
        DataTable IPaddress { get; }
    }
}
