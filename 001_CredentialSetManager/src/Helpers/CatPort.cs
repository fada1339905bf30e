/*
 * Groups an interface index with a module number, a port number and a port name.
 */
namespace CredentialSetManager.Helpers
{
    internal struct CatPort
    {
        public int IfIndex;
        public int Module;
        public int Port;
        public string PortName;
    }
}
