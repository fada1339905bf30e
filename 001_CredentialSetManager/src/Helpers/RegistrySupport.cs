/*
 * Registry subkey and value name for a Path entry, with backslashes doubled because the string is
 * not verbatim.
 */
namespace CredentialSetManager.Helpers
{
    internal static class RegistrySupport
    {
        public const string PathBranch = "SOFTWARE\\ValteMex.Net\\SWLauncher";
        public const string PathNode = "Path";
    }
}
