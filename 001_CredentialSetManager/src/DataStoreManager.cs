/*
 * Reads and writes the device and SNMP credential tables of an OLE DB database. The Retrieve
 * methods load whole tables through RetrieveData, and the Get methods combine those tables through
 * DatabaseHelper lookups into plain string arrays. The Store methods load the current tables and
 * let DatabaseHelper add rows in memory. They then keep only the changed rows with GetChanges and
 * pass them to the private Save methods, which append them to freshly filled tables and insert
 * them through adapters. The four SNMP3 secret columns are decrypted on read and encrypted just
 * before saving. Every operation opens and closes its own connection built from the single
 * connection string set in the constructor.
 */
using System;
using System.Data;
using System.Data.OleDb;
using ValteMex.Logging;
using System.Windows.Forms;
using CredentialSetManager.CryptoModule;
using CredentialSetManager.Helpers;
using CredentialSetManager.Properties;
using CredentialSetManager.Models;

namespace CredentialSetManager
{
    /// <summary>
    /// Holds no state besides the connection string, so separate calls do not share tables.
    /// StoreSNMP3Credentials can block on a Yes/No message box before anything is written.
    /// </summary>
    internal class DataStoreManager
    {
        /// <summary>
        /// Static, so every instance writes through the same logger.
        /// </summary>
        private readonly static Log mLogger = new Log();

        /// <summary>
        /// Built once by the constructor and used by every method that opens a connection.
        /// </summary>
        private string mConnectionString;

        /// <summary>
        /// Given a query string, and a name for the datatable filled creates the table and retrieves the
        /// information contained in the database
        /// </summary>
        /// <param name="query"></param>
        /// <param name="tableName"></param>
        /// <returns></returns>
        private DataTable RetrieveData(String query, String tableName)
        {
            // Stays null only when an exception leaves the method, so a normal return always
            // carries a table.
            DataTable dataTable = null;
            DataSet ds = new DataSet();

            // Records the full connection string before every read.
            mLogger.Info(string.Format(Resources.TheConnectionStringIs, mConnectionString));
            OleDbConnection connection = new OleDbConnection(mConnectionString);
            OleDbDataAdapter adapter = new OleDbDataAdapter(query, connection);

            try
            {
                // Fill would also open and close a closed connection by itself; opening it here
                // makes an open failure raise inside the try.
                connection.Open();

                adapter.Fill(ds, tableName);
                // The DataSet is new, so the table Fill created under tableName is the only one
                // and index 0 is that table.
                dataTable = ds.Tables[0];

                // Closing here and again in finally is harmless, because Close on a closed
                // OleDbConnection does nothing.
                connection.Close();

                mLogger.Info(string.Format(Resources.TheDataWasRetrievedSuccessfully, tableName));
            }
            catch (OleDbException exc)
            {
                // Only OleDbException is caught here. Other exceptions pass through unchanged, and
                // finally still closes the connection.
                mLogger.Error(string.Format(Resources.CannotRetrieveData, tableName));
                // Callers receive a plain System.Exception whose text is the first provider error
                // message, prefixed with "Error: ". The OleDbException is not attached as an inner
                // exception.
                throw new Exception(string.Format("Error: {0}", exc.Errors[0].Message));
            }
            finally
            {
                connection.Close();
            }

            return dataTable;
        }

        /// <summary>
        /// Does the magic for table update, by on a given data adapter, performs the update with newly added data
        /// </summary>
        /// <param name="table">Old data</param>
        /// <param name="newData">New Data</param>
        /// <param name="adapter">Adapter configured for the data</param>
        /// <returns>0 If there was no update, otherwise number greater than 0 indicating the number of rows updated</returns>
        private int UpdateTable(DataTable table, DataTable newData, OleDbDataAdapter adapter)
        {
            // Loads the current database rows first. Fill marks them Unchanged, so Update sends
            // only the rows appended below. For example, with 3 rows in the database and 2 in
            // newData, the table ends with 5 rows, only 2 of them Added, and Update returns 2.
            adapter.Fill(table);

            foreach (DataRow row in newData.Rows)
            {
                // NewRow gives a row with the schema Fill just loaded. ItemArray copies values by
                // position, so newData must list the same columns in the same order as the
                // database query. An ItemArray longer than the column count throws
                // ArgumentException.
                DataRow newRow = table.NewRow();
                newRow.ItemArray = row.ItemArray;

                table.Rows.Add(newRow);
            }

            // Sends each Added row through the INSERT that the OleDbCommandBuilder attached to
            // this adapter generates. The return value is the number of rows affected.
            int updates = adapter.Update(table);

            if (updates > 0)
            {
                // Formatting the DataTable itself prints its ToString(), which is the table name.
                mLogger.Info(string.Format(Resources.TheDataWasUpdatedSuccessfully, table));
            }

            return updates;
        }

        /// <summary>
        /// Fills the table through the given data adapter and performs the update
        /// </summary>
        /// <param name="table">Old data</param>
        /// <param name="newPrivateData">New Data</param>
        /// <param name="SNMP3PrivateAdapter">Adapter configured for the data</param>
        /// <returns>0 If there was no update, otherwise number greater than 0 indicating the number of rows updated</returns>
        private int UpdateSNMP3PrivateDataTable(DataTable table, DataTable newPrivateData, OleDbDataAdapter SNMP3PrivateAdapter)
        {
            SNMP3PrivateAdapter.Fill(table);

            int updates = SNMP3PrivateAdapter.Update(table);

            if (updates > 0)
            {
                mLogger.Info(string.Format(Resources.TheDataWasUpdatedSuccessfully, table));
            }

            return updates;
        }

        private DataTable SetPrivatePrimaryKey(DataTable dt)
        {
            return dt;
        }

        private DataTable SetPrimaryKey(DataTable dt)
        {
            return dt;
        }

        /// <summary>
        /// Replaces each value of columnName with its encrypted form. The cast throws
        /// InvalidCastException if a cell holds DBNull.
        /// </summary>
        private DataTable CryptData(DataTable dt, String columnName)
        {
            foreach (DataRow row in dt.Rows)
            {
                row[columnName] = CryptString((String)row[columnName]);
            }

            // Accepting the changes marks the replaced values as the table's original state, so a
            // later GetChanges does not report them.
            dt.AcceptChanges();

            mLogger.Info(string.Format(Resources.TheDataWasEncryptedSuccessfully, dt.TableName));

            return dt;
        }

        /// <summary>
        /// Mirror of CryptData. It is applied by RetrieveSNMP3PrivateSet to each of the four secret
        /// columns, and every cell must hold a string.
        /// </summary>
        private DataTable DecryptData(DataTable dt, String columnName)
        {
            foreach (DataRow row in dt.Rows)
            {
                row[columnName] = DecryptString((String)row[columnName]);
            }

            // After this call, rows read from the database count as Unchanged even though they now
            // hold plaintext. StoreSNMP3Credentials relies on that to encrypt and save only the
            // rows it adds.
            dt.AcceptChanges();

            mLogger.Info(string.Format(Resources.TheDataWasDecryptedSuccessfully, dt.TableName));

            return dt;
        }

        private String CryptString(String str)
        {
            // Uses the fixed key and IV strings passed to CryptoServices.DESEncrypt. The same pair
            // must appear in DecryptString and in StoreSNMP3Credentials, or stored values cannot
            // be read back.
            String encryptedString = CryptoServices.DESEncrypt(str, "<DESKEY>", "<DES_IV>");
            return encryptedString;
        }

        private String DecryptString(String str)
        {
            // Must use exactly the key and IV that encrypted the stored value.
            String decryptedString = CryptoServices.DESDecrypt(str, "<DESKEY>", "<DES_IV>");
            return decryptedString;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="provider">Database provider</param>
        /// <param name="dataSource">Database path</param>
        public DataStoreManager(String provider, String dataSource)
        {
            // The values are joined as given, so "P" and "db.mdb" produce "Provider=P;Data
            // Source=db.mdb". A ';' inside either value would start a new keyword pair.
            mConnectionString = "Provider=" + provider + ";Data Source=" + dataSource;
            mLogger.Info(Resources.DataStoreManagerWasCreated);
        }

        /// <summary>
        /// Gets the connection string used by this connection
        /// </summary>
        public string ConnectionString
        {
            // Exposes the string built by the constructor. It cannot be changed after
            // construction.
            get { return (mConnectionString); }
        }

        /// <summary>
        /// Each argument is a change set from GetChanges, or null to skip that table. Tables are
        /// written in this order: devices, group names, private data, relations. All writes share
        /// one connection without a transaction, so an error in a later table leaves earlier
        /// inserts in the database. Returns true whenever no exception escapes.
        /// </summary>
        private bool SaveSNMP3Credentials(DataTable deviceSet, DataTable SNMP3GroupsSet, DataTable SNMP3RelationSet, DataTable SNMP3PrivateSet)
        {
            // These empty tables receive the current database rows inside UpdateTable before the
            // new rows are appended.
            DataTable ipTable = new DataTable("Devices");
            DataTable snmpGroupTable = new DataTable("CredentialsSetName");
            DataTable snmpPrivateTable = new DataTable("CredentialsSet");

            DataTable snmpRelationsTable = new DataTable("SNMP3Relations");

            String ipQuery = "select * from Devices";
            String snmpGroupQuery = "select * from CredentialsSetName";
            String snmpPrivateQuery = "select * from CredentialsSet";
            String snmpRelationQuery = "select * from SNMP3Relations";

            OleDbConnection connection = new OleDbConnection(mConnectionString);

            OleDbDataAdapter IPAdapter = new OleDbDataAdapter(ipQuery, connection);
            OleDbDataAdapter SNMP3GroupAdapter = new OleDbDataAdapter(snmpGroupQuery, connection);
            OleDbDataAdapter SNMP3PrivateAdapter = new OleDbDataAdapter(snmpPrivateQuery, connection);
            OleDbDataAdapter SNMP3RelationAdapter = new OleDbDataAdapter(snmpRelationQuery, connection);

            // The builders are never referenced again. Constructing each one binds it to its
            // adapter, which is what supplies the INSERT commands that Update runs.
            OleDbCommandBuilder ipBuilder = new OleDbCommandBuilder(IPAdapter);
            OleDbCommandBuilder snmp3GroupBuilder = new OleDbCommandBuilder(SNMP3GroupAdapter);
            OleDbCommandBuilder snmp3PrivateBuilder = new OleDbCommandBuilder(SNMP3PrivateAdapter);
            OleDbCommandBuilder snmp3RelationBuilder = new OleDbCommandBuilder(SNMP3RelationAdapter);

            try
            {
                //open the connection
                connection.Open();
                mLogger.Info(Resources.ConnectionOpened);

                //the adapter fills the newly created datatable with the information found in the database
                //finally a reload of the information is automatically reloaded

                //store the ip information
                int updates = 0;

                // A null change set means nothing of that kind was added, and that table is
                // skipped.
                if (deviceSet != null)
                {
                    updates = UpdateTable(ipTable, deviceSet, IPAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info(Resources.IPDataUpdated);
                    }
                }

                if (snmpGroupTable != null && SNMP3GroupsSet != null)
                {
                    updates = UpdateTable(snmpGroupTable, SNMP3GroupsSet, SNMP3GroupAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info(Resources.SNMP3GroupDataUpdated);
                    }
                }

                if (snmpPrivateTable != null && SNMP3PrivateSet != null)
                {
                    updates = UpdateTable(snmpPrivateTable, SNMP3PrivateSet, SNMP3PrivateAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info(Resources.SNMP3PrivateDataUpdated);
                    }
                }

                if (SNMP3RelationSet != null)
                {
                    updates = UpdateTable(snmpRelationsTable, SNMP3RelationSet, SNMP3RelationAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info(Resources.RelationsForSNMP3Updated);
                    }
                }

                connection.Close();
                mLogger.Info(Resources.ConnectionClosed);
            }
            catch (OleDbException exc)
            {
                mLogger.Error(Resources.CannotStoreSNMP3Credentials, exc);
                // Wraps the provider error the same way RetrieveData does. The finally block still
                // closes the connection.
                throw new Exception(string.Format("Error: {0}", exc.Errors[0].Message));
            }
            finally
            {
                connection.Close();
            }

            return true;
        }

        /// <summary>
        /// SNMPv2 counterpart of SaveSNMP3Credentials. It writes devices, community strings and
        /// community relations, in that order, on one connection without a transaction, and skips
        /// any null change set.
        /// </summary>
        private bool SaveSNMP2Credentials(DataTable deviceSet, DataTable communitySet, DataTable communityRelationSet)
        {
            DataTable ipTable = new DataTable("Devices");
            DataTable communityStringsTable = new DataTable("CommunityStrings");
            DataTable communityRelationsTable = new DataTable("CommunityRelations");

            String ipQuery = "select * from Devices";
            String communityStringQuery = "select * from CommunityStrings";
            String communityRelationsQuery = "select * from CommunityRelations";

            OleDbConnection connection = new OleDbConnection(mConnectionString);

            OleDbDataAdapter IPAdapter = new OleDbDataAdapter(ipQuery, connection);
            OleDbDataAdapter CommunityAdapter = new OleDbDataAdapter(communityStringQuery, connection);
            OleDbDataAdapter CommunityRelationsAdapter = new OleDbDataAdapter(communityRelationsQuery, connection);

            // As in the SNMP3 save, these builders exist only so their adapters can generate the
            // INSERT commands.
            OleDbCommandBuilder ipBuilder = new OleDbCommandBuilder(IPAdapter);
            OleDbCommandBuilder communityStringsBuilder = new OleDbCommandBuilder(CommunityAdapter);
            OleDbCommandBuilder communityRelationsBuilder = new OleDbCommandBuilder(CommunityRelationsAdapter);

            try
            {
                //open the connection
                connection.Open();
                mLogger.Info(Resources.ConnectionOpened);

                //the adapter fills the newly created datatable with the information found in the database
                //finally a reload of the information is automatically reloaded

                //store the ip information
                int updates = 0;

                if (deviceSet != null)
                {
                    updates = UpdateTable(ipTable, deviceSet, IPAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info(Resources.IPDataUpdated);
                    }
                }

                if (communitySet != null)
                {
                    updates = UpdateTable(communityStringsTable, communitySet, CommunityAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info(Resources.CommunityDataUpdatedSuccessfully);
                    }
                }

                if (communityRelationSet != null)
                {
                    updates = UpdateTable(communityRelationsTable, communityRelationSet, CommunityRelationsAdapter);

                    if (updates > 0)
                    {
                        mLogger.Info("The relations for SNMPv2 data was update successfully.");
                    }
                }

                connection.Close();
                mLogger.Info("Connection closed successfully.");
            }
            catch (OleDbException exc)
            {
                mLogger.Error("Can't store SNMPv2 credentials.", exc);
                // Callers see System.Exception carrying only the first provider error message.
                throw new Exception(string.Format("Error: {0}", exc.Errors[0].Message));
            }
            finally
            {
                connection.Close();
            }

            // Returns true whenever no exception escapes, so a false result never comes from here.
            return true;
        }

        /// <summary>
        /// Gets the set of IP Addresses stored in the format "ID IP HostName".
        /// </summary>
        /// <returns></returns>
        public DataTable RetrieveIPSet()
        {
            //1.  We create the query string
            String ipQ = "select * from Devices";
            //2. We call our pseudo constructor  that will give us a fully
            // functional new dataTable
            DataTable IPTable = RetrieveData(ipQ, "Devices");

            // Returns the table as loaded, with all rows Unchanged, so DatabaseHelper additions
            // are the only rows GetChanges later reports.
            IPTable = SetPrimaryKey(IPTable);
            return IPTable;
        }

        public DataTable RetrieveCommunitySet()
        {
            // 1. We create the query string
            String communityQ = "select * from CommunityStrings";
            // 2. We call our pseudo constructor  that will give us a fully
            // functional new dataTable
            DataTable CommunityTable = RetrieveData(communityQ, "CommunityStrings");

            CommunityTable = SetPrimaryKey(CommunityTable);
            return (CommunityTable);
        }

        public DataTable RetrieveSNMP3GroupsSet()
        {
            //1.  We create the query string
            String snmpGroupNameQuery = "select * from CredentialsSetName";
            //2. We call our pseudo constructor  that will give us a fully
            // functional new dataTable
            DataTable SNMPGroupTable = RetrieveData(snmpGroupNameQuery, "CredentialsSetName");

            SNMPGroupTable = SetPrimaryKey(SNMPGroupTable);
            return (SNMPGroupTable);
        }

        /// <summary>
        /// Unlike the other Retrieve methods, this one returns the secret columns already
        /// decrypted, with their rows marked Unchanged.
        /// </summary>
        public DataTable RetrieveSNMP3PrivateSet()
        {
            /*======================Retrieve the SNMP3 Stuff =======================*/
            //1.  We create the query string
            String snmpPrivateQuery = "select * from CredentialsSet";
            //2. We call our pseudo constructor  that will give us a fully
            // functional new dataTable
            DataTable snmpPrivateTable = RetrieveData(snmpPrivateQuery, "CredentialsSet");

            //from here, decrypt the columns that need it
            String[] columns = { "AuthenticationPassword", "AuthenticationKey", "PrivatePassword", "PrivateKey" };

            // The bound 4 must match the length of columns. Each pass walks every row and decrypts
            // one column.
            for (int i = 0; i < 4; i++)
            {
                snmpPrivateTable = DecryptData(snmpPrivateTable, columns[i]);
            }

            snmpPrivateTable = SetPrivatePrimaryKey(snmpPrivateTable);
            return (snmpPrivateTable);
        }

        public DataTable RetrieveSNMP3RelationsSet()
        {
            //1.  We create the query string
            String snmpRelationQ = "select * from SNMP3Relations";
            //2. We call our pseudo constructor that will give us a fully functional new dataTable
            DataTable snmpRelationTable = RetrieveData(snmpRelationQ, "SNMP3Relations");

            snmpRelationTable = SetPrimaryKey(snmpRelationTable);
            return (snmpRelationTable);
        }

        /// <summary>
        /// Returns a 5-entry array of device names, newest ID first. With 3 devices the result is
        /// [third, second, first, null, null], so callers must allow null entries.
        /// </summary>
        public string[] GetTop5Devices()
        {
            string[] listOfNames = new string[5];

            DataTable ipTable = RetrieveIPSet();
            // An empty filter keeps every row, and the sort "ID DESC" puts the highest ID first.
            DataRow[] rows = ipTable.Select(string.Empty, "ID DESC");
            int count = rows.Length;

            for (int i = 0; i < 5 && i < count; i++)
            {
                // Uses the second column unless it is an empty string, and then falls back to the
                // third. Either cast throws if the cell holds DBNull.
                if ((string)(rows[i].ItemArray[1]) == string.Empty)
                    listOfNames[i] = (string)(rows[i].ItemArray[2]);
                else
                    listOfNames[i] = (string)(rows[i].ItemArray[1]);
            }

            return listOfNames;
        }

        /// <summary>
        /// Looks up the device's key by name, then lets DatabaseHelper pick the community rows
        /// linked to that key through the relations table. Each call reloads three tables from the
        /// database.
        /// </summary>
        public string[] GetCommunityByDevice(string deviceName)
        {
            DatabaseHelper databaseHelper = new DatabaseHelper();

            // Fixed capacity of 10000. Unused slots stay null, and more matches than that throw
            // IndexOutOfRangeException.
            string[] listOfCommunities = new string[10000];
            int index = 0;

            DataTable ipTable = RetrieveIPSet();
            int ipIndex = databaseHelper.GetDeviceIndexByName(deviceName, ipTable);

            //get the items related to this index
            DataTable relations = RetrieveCommunityRelationsSet();
            DataTable communities = RetrieveCommunitySet();

            DataTable communitiesIndex = databaseHelper.GetCommunitiesByDeviceID(ipIndex, relations, communities);

            foreach (DataRow dataRow in communitiesIndex.Rows)
            {
                // Takes the second column of each matching community row as its name.
                listOfCommunities[index] = (string)(dataRow.ItemArray[1]);
                index++;
            }

            return listOfCommunities;
        }

        /// <summary>
        /// SNMP3 counterpart of GetCommunityByDevice. It joins devices, SNMP3 relations and
        /// credential set names, with the same 10000-slot array and null padding.
        /// </summary>
        public string[] GetSNMP3CredentialsByDevice(string deviceName)
        {
            DatabaseHelper databaseHelper = new DatabaseHelper();

            string[] listOfCredentialsName = new string[10000];
            int index = 0;

            DataTable ipTable = RetrieveIPSet();
            int ipIndex = databaseHelper.GetDeviceIndexByName(deviceName, ipTable);

            //get the items related to this index
            DataTable relations = RetrieveSNMP3RelationsSet();
            DataTable credentialGroups = RetrieveSNMP3GroupsSet();

            DataTable groupIndex = databaseHelper.GetSNMP3GroupByDeviceID(ipIndex, relations, credentialGroups);

            foreach (DataRow dataRow in groupIndex.Rows)
            {
                listOfCredentialsName[index] = (string)(dataRow.ItemArray[1]);
                index++;
            }

            return listOfCredentialsName;
        }

        /// <summary>
        /// Returns the decrypted secret fields of the credential set called groupName. The values
        /// come from the CredentialsSet row whose CSKey equals that set's index.
        /// </summary>
        public string[] GetSNMP3PrivateData(string groupName)
        {
            DatabaseHelper databaseHelper = new DatabaseHelper();

            // Length comes from PrivateDataCount.DataCount. Every entry stays null when no row
            // matches.
            string[] listOfSNMP3 = new string[PrivateDataCount.DataCount];

            DataTable snmp3PrivateTable = RetrieveSNMP3PrivateSet();
            DataTable snmp3GroupsTable = RetrieveSNMP3GroupsSet();

            int groupIndex = databaseHelper.GetSNMP3GroupIndexByName(groupName, snmp3GroupsTable);
            // The index is embedded as a quoted literal in a DataTable filter expression, so this
            // compares CSKey against the text of the number.
            DataRow[] rows = snmp3PrivateTable.Select("CSKey='" + groupIndex + "'");

            // When several rows share the CSKey, each one overwrites the array, so the last
            // matching row wins.
            foreach (DataRow dataRow in rows)
            {
                for (int j = 0; j < PrivateDataCount.DataCount; j++)
                {
                    // Starts at position 2 to skip the two leading columns. ForceAllTablesStore
                    // writes ID and CSKey there.
                    listOfSNMP3[j] = (string)(dataRow.ItemArray[j + 2]);
                }
            }

            return listOfSNMP3;
        }

        /// <summary>
        /// Element 0 is the device name and element 1 is the credential set name. The whole array
        /// is also handed to AddSNMP3PrivateData. All four tables are loaded before any change, and
        /// rows are added in memory only. Nothing reaches the database until SaveSNMP3Credentials.
        /// </summary>
        public bool StoreSNMP3Credentials(String[] SNMP3Credentials)
        {
            bool result = true;
            DatabaseHelper helper = new DatabaseHelper();
            DataTable IPTable = RetrieveIPSet();
            DataTable accountsTable = RetrieveSNMP3GroupsSet();
            DataTable relationsTable = RetrieveSNMP3RelationsSet();
            DataTable privateTable = RetrieveSNMP3PrivateSet();

            String deviceName = SNMP3Credentials[0];
            String CSName = SNMP3Credentials[1];

            // The branches below treat a key of 0 as "not found".
            int IPKey = helper.GetDeviceIndexByName(deviceName, IPTable);
            int SNMP3GroupKey = helper.GetSNMP3GroupIndexByName(CSName, accountsTable);

            // Both are new, so the method adds the device, the set name, the link between them and
            // the set's private data without asking.
            if (IPKey == 0 && SNMP3GroupKey == 0)
            {
                IPKey = helper.AddDevice(deviceName, IPTable);
                SNMP3GroupKey = helper.AddSNMP3GroupName(CSName, accountsTable);
                helper.AssociateDevicesAndSNMP3Credentials(IPKey, SNMP3GroupKey, relationsTable);
                helper.AddSNMP3PrivateData(SNMP3Credentials, privateTable, accountsTable);
            }
            else if (IPKey != 0 && SNMP3GroupKey == 0)
            {
                DialogResult dialogResult = MessageBox.Show(Resources.CredentialsNotDefined, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.Yes)
                {
                    SNMP3GroupKey = helper.AddSNMP3GroupName(CSName, accountsTable);
                    helper.AssociateDevicesAndSNMP3Credentials(IPKey, SNMP3GroupKey, relationsTable);
                    helper.AddSNMP3PrivateData(SNMP3Credentials, privateTable, accountsTable);
                }
                else
                {
                    return false;
                }
            }
            else if (IPKey == 0 && SNMP3GroupKey != 0)
            {
                DialogResult dialogResult = MessageBox.Show(Resources.CredentialsNotDefined, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dialogResult == DialogResult.Yes)
                {
                    IPKey = helper.AddDevice(deviceName, IPTable);
                    helper.AssociateDevicesAndSNMP3Credentials(IPKey, SNMP3GroupKey, relationsTable);
                }
                else
                {
                    return false;
                }
            }
            else if (IPKey != 0 && SNMP3GroupKey != 0)
            {
                // Filters relations for the pair, comparing both keys as quoted literals in the
                // DataTable expression.
                string query = "IPKey='" + IPKey + "' AND SNMP3CredentialKey='" + SNMP3GroupKey + "'";
                DataRow[] rows = relationsTable.Select(query);

                if (rows.Length == 0)
                {
                    DialogResult dialogResult = MessageBox.Show(Resources.CredentialsNotDefined, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dialogResult == DialogResult.Yes)
                    {
                        helper.AssociateDevicesAndSNMP3Credentials(IPKey, SNMP3GroupKey, relationsTable);
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // The pair is already linked. The method logs and returns false without
                    // saving.
                    mLogger.Info(Resources.CannotStoreSNMP3ExistingCredentials);
                    return false;
                }
            }

            //we need to get just the tables' changes instead of storing the whole thing
            IPTable = IPTable.GetChanges();
            accountsTable = accountsTable.GetChanges();
            relationsTable = relationsTable.GetChanges();
            privateTable = privateTable.GetChanges();

            // Runs after GetChanges, so only newly added rows are encrypted. Rows from the
            // database were decrypted in memory but are never written back. Every cell in the four
            // columns must be a string, or the cast throws.
            if (privateTable != null)
            {
                string[] columns = { "AuthenticationPassword", "AuthenticationKey", "PrivatePassword", "PrivateKey" };
                foreach (DataRow dataRow in privateTable.Rows)
                {
                    for (int j = 0; j < 4; j++)
                    {
                        // Same key and IV as CryptString, so DecryptString can later read these
                        // values.
                        String encryptedString = CryptoServices.DESEncrypt((string)dataRow[columns[j]], "<DESKEY>", "<DES_IV>");
                        dataRow[columns[j]] = encryptedString;
                    }
                }
            }

            // The result is true unless SaveSNMP3Credentials throws, and an exception propagates
            // before the success message is logged.
            result = SaveSNMP3Credentials(IPTable, accountsTable, relationsTable, privateTable);
            mLogger.Info(Resources.SNMP3CredentialsStoredSuccessfully);

            return result;
        }

        /// <summary>
        /// SNMPv2 counterpart of StoreSNMP3Credentials. It never prompts; the boolean from
        /// AssociateDeviceAndCommunity decides whether the method continues to save or returns
        /// false.
        /// </summary>
        public bool StoreSNMP2Credentials(String deviceName, String communityString)
        {
            bool result = true;
            DatabaseHelper helper = new DatabaseHelper();
            DataTable IPTable = RetrieveIPSet();
            DataTable communityTable = RetrieveCommunitySet();
            DataTable relationsTable = RetrieveCommunityRelationsSet();

            int IPKey = helper.GetDeviceIndexByName(deviceName, IPTable);
            int communityKey = helper.GetCommunityIndexByName(communityString, communityTable);
            bool existsConfigurationPair = false;

            // A key of 0 means the name was not found. Each branch adds whichever of device and
            // community is missing, then links them.
            if (IPKey == 0 && communityKey == 0)
            {
                IPKey = helper.AddDevice(deviceName, IPTable);
                communityKey = helper.AddCommunityString(communityString, communityTable);

                existsConfigurationPair = helper.AssociateDeviceAndCommunity(IPKey, communityKey,
                        relationsTable, false);

                // A false result from the helper stops the method here. The rows added in memory
                // above are then discarded unsaved.
                if (!existsConfigurationPair)
                    return false;
            }
            else
                if (IPKey != 0 && communityKey == 0)
            {
                communityKey = helper.AddCommunityString(communityString, communityTable);

                existsConfigurationPair = helper.AssociateDeviceAndCommunity(IPKey, communityKey,
                        relationsTable, false);

                if (!existsConfigurationPair)
                    return false;
            }
            else
                if (IPKey == 0 && communityKey != 0)
            {
                IPKey = helper.AddDevice(deviceName, IPTable);

                existsConfigurationPair = helper.AssociateDeviceAndCommunity(IPKey, communityKey,
                        relationsTable, false);

                if (!existsConfigurationPair)
                    return false;
            }
            else
            {
                result = helper.AssociateDeviceAndCommunity(IPKey, communityKey, relationsTable, false);

                if (!result)
                    return false;
            }

            //we need to get just the tables' changes instead of storing the whole thing
            IPTable = IPTable.GetChanges();
            communityTable = communityTable.GetChanges();
            relationsTable = relationsTable.GetChanges();

            result = SaveSNMP2Credentials(IPTable, communityTable, relationsTable);
            mLogger.Info(Resources.SNMP2CredentialsStoredSuccessfully);

            return result;
        }

        /// <summary>
        /// Gets the community relation dataset containing the relations between IPs and Communities
        /// </summary>
        /// <returns></returns>
        public DataTable RetrieveCommunityRelationsSet()
        {
            //1.  We create the query string
            String communityRelationsQ = "select * from CommunityRelations";
            //2. We call our pseudo constructor  that will give us a fully
            // functional new dataTable
            DataTable RelationsTable = RetrieveData(communityRelationsQ, "CommunityRelations");

            // Returned as loaded. StoreSNMP2Credentials adds new links to it in memory and saves
            // only those.
            RelationsTable = SetPrimaryKey(RelationsTable);
            return (RelationsTable);
        }

        /// <summary>
        /// Stores in the data source the SNMP Model with the credentials for any SNMPVersion
        /// </summary>
        /// <param name="model">Model with the values for credentials, SNMPAccounts name, and IP</param>
        /// <param name="version">Version of the SNMP protocol to be used</param>
        public void SaveSNMPModel(ISNMPModel model, SNMPVersionType version)
        {
            // SNMP1 and SNMP2 share the community-string tables, and every other version value
            // takes the SNMP3 branch. The model is cast to SNMP2Model or SNMP3Model to match, and
            // a mismatched model throws InvalidCastException. Only OleDbException is caught, and
            // finally still closes the connection.
            if (version == SNMPVersionType.SNMP1 || version == SNMPVersionType.SNMP2)
            {
                DataTable ipTable = new DataTable("Devices");
                DataTable communityStringsTable = new DataTable("CommunityStrings");
                DataTable communityRelationsTable = new DataTable("CommunityRelations");

                String ipQuery = "select * from Devices";
                String communityStringQuery = "select * from CommunityStrings";
                String communityRelationsQuery = "select * from CommunityRelations";

                OleDbConnection connection = new OleDbConnection(mConnectionString);

                OleDbDataAdapter IPAdapter = new OleDbDataAdapter(ipQuery, connection);
                OleDbDataAdapter CommunityAdapter = new OleDbDataAdapter(communityStringQuery, connection);
                OleDbDataAdapter CommunityRelationsAdapter = new OleDbDataAdapter(communityRelationsQuery, connection);

                // Constructed only so each adapter can generate the INSERTs that UpdateTable
                // relies on.
                OleDbCommandBuilder ipBuilder = new OleDbCommandBuilder(IPAdapter);
                OleDbCommandBuilder communityStringsBuilder = new OleDbCommandBuilder(CommunityAdapter);
                OleDbCommandBuilder communityRelationsBuilder = new OleDbCommandBuilder(CommunityRelationsAdapter);

                try
                {
                    //open the connection
                    connection.Open();
                    mLogger.Info(Resources.ConnectionOpened);

                    //the adapter fills the newly created datatable with the information found in the database
                    //finally a reload of the information is automatically reloaded

                    //store the ip information
                    int updates = 0;

                    // Every row of each non-null model table is appended and sent as an insert, so
                    // these tables must hold only rows that are not already stored. Nothing in
                    // this method encrypts the SNMP3 secret columns.
                    if (((SNMP2Model)model).IPaddress != null)
                    {
                        updates = UpdateTable(ipTable, ((SNMP2Model)model).IPaddress, IPAdapter);

                        if (updates > 0)
                        {
                            mLogger.Info(Resources.IPDataUpdated);
                        }
                    }

                    if (((SNMP2Model)model).CommStrings != null)
                    {
                        updates = UpdateTable(communityStringsTable, ((SNMP2Model)model).CommStrings, CommunityAdapter);

                        if (updates > 0)
                        {
                            mLogger.Info(Resources.CommunityDataUpdatedSuccessfully);
                        }
                    }

                    if (((SNMP2Model)model).CommunityRelationsSet != null)
                    {
                        updates = UpdateTable(communityRelationsTable, ((SNMP2Model)model).CommunityRelationsSet, CommunityRelationsAdapter);

                        if (updates > 0)
                        {
                            mLogger.Info(Resources.RelationsForSNMP2Updated);
                        }
                    }

                    connection.Close();
                    mLogger.Info(Resources.ConnectionClosed);
                }

                catch (OleDbException exc)
                {
                    mLogger.Error( Resources.CannotStoreSNMP2Credentials, exc); 
                    // The OleDbException is replaced by a general Exception carrying only its
                    // first error message.
                    throw new Exception(String.Format("Error: {0}", exc.Errors[0].Message));
                }
                finally
                {
                    connection.Close();
                }
            }
            else
            {
                /* ======= Prepare the information for the datatables to do the save =======*/

                DataTable ipTable = new DataTable("Devices");
                // Same four tables as SaveSNMP3Credentials, written in the same order on one
                // connection without a transaction.
                DataTable SNMP3GroupTable = new DataTable("CredentialsSetName");
                DataTable SNMP3PrivateTable = new DataTable("CredentialsSet");
                DataTable SNMP3RelationsTable = new DataTable("SNMP3Relations");

                String ipQuery = "select * from Devices";
                String SNMP3GroupQuery = "select * from CredentialsSetName";
                String SNMP3PrivateQuery = "select * from CredentialsSet";
                String SNMP3RelationsQuery = "select * from SNMP3Relations";

                OleDbConnection connection = new OleDbConnection(mConnectionString);

                OleDbDataAdapter IPAdapter = new OleDbDataAdapter(ipQuery, connection);
                OleDbDataAdapter SNMP3GroupAdapter = new OleDbDataAdapter(SNMP3GroupQuery, connection);
                OleDbDataAdapter SNMP3PrivateAdapter = new OleDbDataAdapter(SNMP3PrivateQuery, connection);
                OleDbDataAdapter SNMP3RelationsAdapter = new OleDbDataAdapter(SNMP3RelationsQuery, connection);

                OleDbCommandBuilder ipCommand = new OleDbCommandBuilder(IPAdapter);
                OleDbCommandBuilder SNMP3GroupCommand = new OleDbCommandBuilder(SNMP3GroupAdapter);
                OleDbCommandBuilder SNMP3PrivateCommand = new OleDbCommandBuilder(SNMP3PrivateAdapter);
                OleDbCommandBuilder SNMP3RelationsCommand = new OleDbCommandBuilder(SNMP3RelationsAdapter);

                try
                {
                    //open the connection
                    connection.Open();
                    mLogger.Info(Resources.ConnectionOpened);

                    //the adapter fills the newly created datatable with the information found in the database
                    //finally a reload of the information is automatically reloaded

                    //store the ip information
                    int updates = 0;

                    if (((SNMP3Model)model).IPaddress != null)
                    {
                        updates = UpdateTable(ipTable, ((SNMP3Model)model).IPaddress, IPAdapter);

                        if (updates > 0)
                        {
                            mLogger.Info(Resources.IPDataUpdated);
                        }
                    }

                    if (SNMP3GroupTable != null && ((SNMP3Model)model).SNMP3GroupsSet != null)
                    {
                        updates = UpdateTable(SNMP3GroupTable, ((SNMP3Model)model).SNMP3GroupsSet, SNMP3GroupAdapter);

                        if (updates > 0)
                        {
                            mLogger.Info(Resources.SNMP3GroupDataUpdated);
                        }
                    }

                    if (SNMP3PrivateTable != null && ((SNMP3Model)model).SNMP3PrivateData != null)
                    {
                        updates = UpdateTable(SNMP3PrivateTable, ((SNMP3Model)model).SNMP3PrivateData, SNMP3PrivateAdapter);

                        if (updates > 0)
                        {
                            mLogger.Info(Resources.SNMP3PrivateDataUpdated);
                        }
                    }

                    if (((SNMP3Model)model).SNMP3RelationsSet != null)
                    {
                        // The row count from this insert is not logged, unlike the other three
                        // tables.
                        updates = UpdateTable(SNMP3RelationsTable, ((SNMP3Model)model).SNMP3RelationsSet, SNMP3RelationsAdapter);
                    }

                    connection.Close();
                    mLogger.Info(Resources.ConnectionClosed);
                }

                catch (OleDbException exc)
                {
                    mLogger.Error( Resources.CannotStoreSNMP3Credentials, exc);
                    throw new Exception(String.Format("Error: {0}", exc.Errors[0].Message));
                }
                finally
                {
                    connection.Close();
                }

            }
        }

        /// <summary>
        /// Replaces the contents of all six tables with the rows passed in, inside one transaction.
        /// Any exception, including a null table argument, rolls back both the deletes and the
        /// inserts. Row IDs are written explicitly, so keys referenced by the relation tables stay
        /// valid. Values are stored exactly as given; nothing here encrypts the credential columns.
        /// </summary>
        public void ForceAllTablesStore(DataTable ipsTable, DataTable communitiesTable, DataTable communitiesRelationsTable, DataTable snmp3GroupsTable, DataTable snmp3PrivatesTable, DataTable snmp3RelationsTable)
        {
            /*
             * Delete all the Rows but the headers
             * Write all the tables in the database
             */
            OleDbConnection oleDbConnection = new OleDbConnection(mConnectionString);
            // Stays null if Open or BeginTransaction fails, which the catch block checks before
            // rolling back.
            OleDbTransaction oleDbTransaction = null;

            try
            {
                String sqlDeleteDevices = "delete * from Devices";
                OleDbCommand oleDbCommandDeleteDevices = new OleDbCommand(sqlDeleteDevices, oleDbConnection);

                OleDbCommand oleDbCommandDeleteCommunityStrings = new OleDbCommand("delete * from CommunityStrings", oleDbConnection);
                OleDbCommand oleDbCommandDeleteCommunityRelations = new OleDbCommand("delete * from CommunityRelations", oleDbConnection);
                OleDbCommand oleDbCommandDeleteCredentialsSetName = new OleDbCommand("delete * from CredentialsSetName", oleDbConnection);
                OleDbCommand oleDbCommandDeleteCredentialsSet = new OleDbCommand("delete * from CredentialsSet", oleDbConnection);
                OleDbCommand oleDbCommandDeleteSNMP3Relations = new OleDbCommand("delete * from SNMP3Relations", oleDbConnection);

                oleDbConnection.Open();

                // Every command must carry this transaction. An OLE DB command executed on a
                // connection with a pending transaction but no Transaction set throws
                // InvalidOperationException.
                oleDbTransaction = oleDbConnection.BeginTransaction();

                oleDbCommandDeleteDevices.Transaction = oleDbTransaction;
                oleDbCommandDeleteCommunityStrings.Transaction = oleDbTransaction;
                oleDbCommandDeleteCommunityRelations.Transaction = oleDbTransaction;
                oleDbCommandDeleteCredentialsSetName.Transaction = oleDbTransaction;
                oleDbCommandDeleteCredentialsSet.Transaction = oleDbTransaction;
                oleDbCommandDeleteSNMP3Relations.Transaction = oleDbTransaction;

                // All six tables are emptied before any insert, inside the same transaction.
                oleDbCommandDeleteDevices.ExecuteNonQuery();
                oleDbCommandDeleteCommunityStrings.ExecuteNonQuery();
                oleDbCommandDeleteCommunityRelations.ExecuteNonQuery();
                oleDbCommandDeleteCredentialsSetName.ExecuteNonQuery();
                oleDbCommandDeleteCredentialsSet.ExecuteNonQuery();
                oleDbCommandDeleteSNMP3Relations.ExecuteNonQuery();

                foreach (DataRow oRow in ipsTable.Rows)
                {
                    // Each delete command is reused as the insert command for its table by
                    // replacing CommandText, so it keeps the transaction assigned above.
                    oleDbCommandDeleteDevices.CommandText = string.Format("INSERT INTO {0} ({1},{2},{3}) VALUES (?,?,?)",
                        "Devices",
                        "ID",
                        "IP",
                        "DeviceName");
                    // Clearing is needed because the command is reused for every row; otherwise
                    // parameters from earlier rows would accumulate.
                    oleDbCommandDeleteDevices.Parameters.Clear();
                    // OLE DB binds '?' placeholders by position, not by name. The order of
                    // AddWithValue calls must match the column list in CommandText.
                    oleDbCommandDeleteDevices.Parameters.AddWithValue("@ID", oRow["ID"]);
                    oleDbCommandDeleteDevices.Parameters.AddWithValue("@IP", (string)oRow["IP"]);
                    oleDbCommandDeleteDevices.Parameters.AddWithValue("@DeviceName", (string)oRow["DeviceName"]);

                    oleDbCommandDeleteDevices.ExecuteNonQuery();
                }

                foreach (DataRow oRow in communitiesTable.Rows)
                {
                    oleDbCommandDeleteCommunityStrings.CommandText = string.Format("INSERT INTO {0} ({1},{2}) VALUES (?,?)",
                        "CommunityStrings",
                        "ID",
                        "CommunityString");
                    oleDbCommandDeleteCommunityStrings.Parameters.Clear();
                    oleDbCommandDeleteCommunityStrings.Parameters.AddWithValue("@ID", oRow["ID"]);
                    oleDbCommandDeleteCommunityStrings.Parameters.AddWithValue("@CommunityString", (string)oRow["CommunityString"]);

                    oleDbCommandDeleteCommunityStrings.ExecuteNonQuery();
                }

                foreach (DataRow oRow in communitiesRelationsTable.Rows)
                {
                    oleDbCommandDeleteCommunityRelations.CommandText = string.Format("INSERT INTO {0} ({1},{2},{3}) VALUES (?,?,?)",
                        "CommunityRelations",
                        "ID",
                        "IPKey",
                        "CommunityKey");
                    oleDbCommandDeleteCommunityRelations.Parameters.Clear();
                    oleDbCommandDeleteCommunityRelations.Parameters.AddWithValue("@ID", oRow["ID"]);
                    oleDbCommandDeleteCommunityRelations.Parameters.AddWithValue("@IPKey", oRow["IPKey"]);
                    oleDbCommandDeleteCommunityRelations.Parameters.AddWithValue("@CommunityKey", oRow["CommunityKey"]);

                    oleDbCommandDeleteCommunityRelations.ExecuteNonQuery();
                }

                foreach (DataRow oRow in snmp3GroupsTable.Rows)
                {
                    oleDbCommandDeleteCredentialsSetName.CommandText = string.Format("INSERT INTO {0} ({1},{2}) VALUES (?,?)",
                        "CredentialsSetName",
                        "ID",
                        "CredentialSetName");
                    oleDbCommandDeleteCredentialsSetName.Parameters.Clear();
                    oleDbCommandDeleteCredentialsSetName.Parameters.AddWithValue("@ID", oRow["ID"]);
                    oleDbCommandDeleteCredentialsSetName.Parameters.AddWithValue("@CredentialSetName", (string)oRow["CredentialSetName"]);

                    oleDbCommandDeleteCredentialsSetName.ExecuteNonQuery();
                }

                foreach (DataRow oRow in snmp3RelationsTable.Rows)
                {
                    oleDbCommandDeleteSNMP3Relations.CommandText = string.Format("INSERT INTO {0} ({1},{2},{3}) VALUES (?,?,?)",
                        "SNMP3Relations",
                        "ID",
                        "IPKey",
                        "SNMP3CredentialKey");
                    oleDbCommandDeleteSNMP3Relations.Parameters.Clear();
                    oleDbCommandDeleteSNMP3Relations.Parameters.AddWithValue("@ID", oRow["ID"]);
                    oleDbCommandDeleteSNMP3Relations.Parameters.AddWithValue("@IPKey", oRow["IPKey"]);
                    oleDbCommandDeleteSNMP3Relations.Parameters.AddWithValue("@SNMP3CredentialKey", oRow["SNMP3CredentialKey"]);

                    oleDbCommandDeleteSNMP3Relations.ExecuteNonQuery();
                }

                foreach (DataRow oRow in snmp3PrivatesTable.Rows)
                {
                    // Ten columns and ten placeholders. The ten AddWithValue calls below must keep
                    // exactly this order.
                    oleDbCommandDeleteCredentialsSet.CommandText = string.Format("INSERT INTO {0} ({1},{2},{3},{4},{5},{6},{7},{8},{9},{10}) VALUES (?,?,?,?,?,?,?,?,?,?)",
                        "CredentialsSet",
                        "ID",
                        "CSKey",
                        "UserName",
                        "ContextName",
                        "AuthenticationPassword",
                        "AuthenticationType",
                        "AuthenticationKey",
                        "PrivatePassword",
                        "PrivateType",
                        "PrivateKey");
                    oleDbCommandDeleteCredentialsSet.Parameters.Clear();
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@ID", oRow["ID"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@CSKey", oRow["CSKey"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@UserName", (string)oRow["UserName"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@ContextName", (string)oRow["ContextName"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@AuthenticationPassword", (string)oRow["AuthenticationPassword"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@AuthenticationType", (string)oRow["AuthenticationType"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@AuthenticationKey", (string)oRow["AuthenticationKey"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@PrivatePassword", (string)oRow["PrivatePassword"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@PrivateType", (string)oRow["PrivateType"]);
                    oleDbCommandDeleteCredentialsSet.Parameters.AddWithValue("@PrivateKey", (string)oRow["PrivateKey"]);

                    oleDbCommandDeleteCredentialsSet.ExecuteNonQuery();
                }

                // Nothing becomes permanent until this commit, and it runs only after every delete
                // and insert has succeeded.
                oleDbTransaction.Commit();
            }
            catch
            {
                // Rolls back only a transaction that was actually begun. A failure in Open leaves
                // nothing to undo.
                if (oleDbTransaction != null)
                    oleDbTransaction.Rollback();
                // A bare throw rethrows the original exception with its stack trace, unlike the
                // other methods, which wrap the provider error.
                throw;
            }
            finally
            {
                oleDbConnection.Close();
            }
        }
    }
}
