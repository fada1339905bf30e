/*
 * Pieces of a Jet OLE DB connection string for the local .mdb file, and of SQL text built by
 * string concatenation.
 */
namespace CredentialSetManager.Helpers
{
    internal static class DatabaseCommon
    {
        public const string Provider = @"Microsoft.Jet.OLEDB.4.0";
        public const string DataSource = @"SharedCredentialsDatabase.mdb";
        public const string ProviderName = "Provider";
        public const string DataSourceName = "Data Source";
        public const string SelectAll = @"select * from ";
        public const string DeleteAll = @"delete * from ";
        public const string InsertInto = @"insert into ";
        /// <summary>
        /// Goes between the column list and the value list of an insert, closing one parenthesis
        /// and opening the next.
        /// </summary>
        public const string ValuesSeparator = @")VALUES(";
        public const string CommaSeparator = @",";
    }
}
