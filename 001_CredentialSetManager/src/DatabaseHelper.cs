/*
 * Manages in-memory DataTables that hold devices (an IP column and a DeviceName column), community
 * strings, SNMP3 credential set names, SNMP3 private data, and relation tables that each link a
 * device ID to a community or credential set ID. New rows always get the table's highest ID plus
 * one from FindMaxIDFromTable, so IDs made here start at 1, and lookups return 0 when nothing
 * matches. Every search builds a DataTable.Select filter string, and string values pass through
 * NormalizeString first. The add methods create the credential row before its relation row, and
 * the remove methods delete the credential row and then the private data and relation rows that
 * point to it. Some paths ask the user through message boxes, and all logging goes through one
 * static Log instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using ValteMex.Logging;

using CredentialSetManager.Helpers;
using CredentialSetManager;


namespace CredentialSetManager
{
    /// <summary>
    /// Provides functions to find and edit data in DataTables.
    /// </summary>
    internal class DatabaseHelper
    {
        /// <summary>
        /// Normalizes the specified string. Replaces single quote with two single quotes.
        /// </summary>
        /// <param name="inString">The input string.</param>
        /// <returns>Formatted string.</returns>
        public static string NormalizeString(string inString)
        {
            // Doubling each quote keeps a value from ending the quoted literal in a Select filter,
            // so O'Neil becomes CommunityString='O''Neil', and a null input throws
            // NullReferenceException.
            return inString.Replace("'", "''");
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseHelper"/> class.
        /// </summary>
        public DatabaseHelper()
        {
            // mLogger is a static field, so it is initialised before the first instance and every
            // instance shares it.
            mLogger.Info(Properties.Resources.DatabaseHelperWasCreated);
        }

        /// <summary>
        /// Associates the device and community.
        /// </summary>
        /// <param name="deviceIndex">Index of the device.</param>
        /// <param name="communityStringIndex">Index of the community string.</param>
        /// <param name="communityRelationsSet">The community relations set.</param>
        /// <param name="showMessage">if set to <c>true</c> [show message].</param>
        /// <returns></returns>
        public bool AssociateDeviceAndCommunity(int deviceIndex, int communityStringIndex, DataTable communityRelationsSet, bool showMessage)
        {
            //check if relations are present
            string findStatement = "IPKey='" + deviceIndex + "' AND CommunityKey='" + communityStringIndex + "'";
            // The integer keys are written as quoted literals, and DataTable expressions convert
            // them to the column type for comparison, so '3' matches an integer 3.
            DataRow[] rows = communityRelationsSet.Select(findStatement);
            if (rows.Length == 0)
            {
                // A new relation is added only when none exists, and with showMessage set the user
                // must first answer Yes, while a No leaves the table unchanged and returns false.
                if (showMessage)
                {
                    if (MessageBox.Show(Properties.Resources.CredentialsNotDefined, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        DataRow newRelationsRow = communityRelationsSet.NewRow();
                        // Relation rows are filled by position: column 0 gets the new ID, column 1
                        // the device key and column 2 the community key, so the table's column
                        // order must follow this layout.
                        int communityRelationsID = FindMaxIDFromTable(communityRelationsSet);
                        newRelationsRow[0] = communityRelationsID;
                        newRelationsRow[1] = deviceIndex;
                        newRelationsRow[2] = communityStringIndex;
                        communityRelationsSet.Rows.Add(newRelationsRow);

                        mLogger.Info(Properties.Resources.DeviceWasAssociated);

                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    // Without showMessage the same row is added at once, with no prompt.
                    DataRow newRelationsRow = communityRelationsSet.NewRow();
                    int communityRelationsID = FindMaxIDFromTable(communityRelationsSet);
                    newRelationsRow[0] = communityRelationsID;
                    newRelationsRow[1] = deviceIndex;
                    newRelationsRow[2] = communityStringIndex;
                    communityRelationsSet.Rows.Add(newRelationsRow);

                    mLogger.Info(Properties.Resources.DeviceWasAssociated);

                    return true;
                }
            }
            // Reached only when the device and community are already linked, and in that case
            // nothing is added.
            mLogger.Error(Properties.Resources.CannotAssociateDevice);
            return false;
        }

        /// <summary>
        /// Associates the devices SNMP3 credentials.
        /// </summary>
        /// <param name="indexIP">The index IP.</param>
        /// <param name="indexSNMP3Credential">The index SNMP3 credential.</param>
        /// <param name="SNMP3Relations">The SNMP3 relations.</param>
        public void AssociateDevicesAndSNMP3Credentials(int indexIP, int indexSNMP3Credential, DataTable SNMP3Relations)
        {
            // No duplicate check is made here, so calling this twice with the same pair stores two
            // relation rows with different IDs.
            int SNMP3RelationsID = FindMaxIDFromTable(SNMP3Relations);

            SNMP3Relations.Rows.Add(SNMP3RelationsID, indexIP, indexSNMP3Credential);
        }

        /// <summary>
        /// Adds the new SNMP3 credential.
        /// </summary>
        /// <param name="indexIP">The index IP.</param>
        /// <param name="SNMP3Relations">The SNMP3 relations.</param>
        /// <param name="credentialsSetName">Name of the credentials set.</param>
        /// <param name="communitySet">The community set.</param>
        /// <param name="data">The data.</param>
        /// <param name="NewCredentialsSet">New credentials set.</param>
        /// <param name="NewDataId">New data id.</param>
        /// <returns></returns>
        public int AddNewSNMP3Credential(int indexIP, DataTable SNMP3Relations, DataTable credentialsSetName, DataTable communitySet, SNMP3PrivateData data, DataTable NewCredentialsSet, int NewDataId)
        {
            int snmp3Credentialindex = 0;
            // The new set name is compared against the community strings table only, and a clash
            // shows a message, logs, and returns -1 before the user is asked anything.
            if (IsCommunityPresent(data.CredentialsSetName, communitySet))
            {
                MessageBox.Show(Properties.Resources.TheSameCredentials, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
                mLogger.Error(string.Format(Properties.Resources.CannotAddSNMP3Credentials, data.CredentialsSetName));

                return -1;
            }
            // A No answer returns -1 before any table is changed.
            if (MessageBox.Show(Properties.Resources.CredentialsNotDefined, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                //new Create CredentialKey entry
                snmp3Credentialindex = FindMaxIDFromTable(credentialsSetName);
                // The set ID is the credential name table's highest ID plus one, and any relation
                // already using that ID for this device stops the method with -1 before any row is
                // written.
                string findStatement = "IPKey='" + indexIP + "' AND SNMP3CredentialKey='" + snmp3Credentialindex + "'";
                DataRow[] rows = SNMP3Relations.Select(findStatement);
                if (rows.Length != 0)
                {
                    mLogger.Error(Properties.Resources.SNMP3CredentialsArePresent);
                    return -1;
                }

                // The name row goes in first, so the private data row below can point to its ID
                // through CSKey.
                credentialsSetName.Rows.Add(snmp3Credentialindex, data.CredentialsSetName);


                //new Private password

                DataRow newPrivateData = NewCredentialsSet.NewRow(); 
                // The private row's ID comes from the caller's NewDataId and is not computed from
                // NewCredentialsSet here.
                newPrivateData["ID"] = NewDataId;
                newPrivateData["CSKey"] = snmp3Credentialindex;
                newPrivateData["UserName"] = data.UserName;
                newPrivateData["ContextName"] = data.ContextName;
                newPrivateData["AuthenticationPassword"] = data.AuthenticationPassword;
                newPrivateData["AuthenticationType"] = data.AuthenticationType;
                newPrivateData["AuthenticationKey"] = data.AuthenticationKey;
                newPrivateData["PrivatePassword"] = data.PrivacyPassword;
                newPrivateData["PrivateType"] = data.PrivacyType;
                newPrivateData["PrivateKey"] = data.PrivacyKey;
                NewCredentialsSet.Rows.Add(newPrivateData); 
            }
            else
            {
                return -1;
            }



            // The device is linked to the new set only after the name and private rows exist, and
            // the set ID is then returned, not the relation ID.
            AssociateDevicesAndSNMP3Credentials(indexIP, snmp3Credentialindex, SNMP3Relations);

            mLogger.Info(Properties.Resources.SNMP3CredentialsWereAdded);
            return snmp3Credentialindex;
        }
        
        /// <summary>
        /// Gets the SNMP3 private data.
        /// </summary>
        /// <param name="groupName">Name of the group.</param>
        /// <param name="SNMP3GroupNameSet">The SNMP3 group name set.</param>
        /// <param name="privateDataSet">The private data set.</param>
        /// <returns></returns>
        public DataRow[] GetSNMP3PrivateData(string groupName, DataTable SNMP3GroupNameSet, DataTable privateDataSet)
        {
            // An unknown group name resolves to 0, and because IDs made in this class start at 1,
            // the filter CSKey='0' then finds none of them.
            int snmp3GroupIndex = GetSNMP3GroupIndexByName(groupName, SNMP3GroupNameSet);
            return privateDataSet.Select("CSKey='" + snmp3GroupIndex + "'");
        }
        
        /// <summary>
        /// Gets the index of the device by name.
        /// </summary>
        /// <param name="dataName">Name of the data.</param>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        public int GetDeviceIndexByName(string dataName, DataTable table)
        {
            int index = 0;
            // The name is matched against both the IP and DeviceName columns, and an empty name
            // matches every row AddDevice created, because AddDevice always leaves one of the two
            // columns empty.
            DataRow[] rows = table.Select("IP='" + NormalizeString(dataName) + "' OR DeviceName='" + NormalizeString(dataName) + "'");
            if (rows.Length > 0)
            {
                // Only the first match is used, and its column 0 is cast to int, which throws
                // InvalidCastException if that column holds anything else.
                index = (int)rows[0].ItemArray[0];
            }
            return index;
        }

        /// <summary>
        /// Gets the index of the community by name.
        /// </summary>
        /// <param name="dataName">Name of the data.</param>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        public int GetCommunityIndexByName(string dataName, DataTable table)
        {
            return GetIndexByName(dataName, table, "CommunityString");
        }

        /// <summary>
        /// Gets the SNMP3 group index by name.
        /// </summary>
        /// <param name="dataName">Name of the data.</param>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        public int GetSNMP3GroupIndexByName(string dataName, DataTable table)
        {
            return GetIndexByName(dataName, table, "CredentialSetName");
        }

        /// <summary>
        /// Gets the index by name.
        /// </summary>
        /// <param name="dataName">Name of the data.</param>
        /// <param name="table">The table.</param>
        /// <param name="column">The column.</param>
        /// <returns></returns>
        public int GetIndexByName(string dataName, DataTable table, string column)
        {
            int index = 0;
            // Matching follows the table's CaseSensitive setting, which is false by default, so
            // "Public" and "public" count as the same value.
            DataRow[] rows = table.Select(column + "='" + NormalizeString(dataName) + "'");
            if (rows.Length > 0)
            {
                index = (int)rows[0].ItemArray[0];
            }

            return index;
        }

        /// <summary>
        /// Determines whether [is community present] [the specified community string].
        /// </summary>
        /// <param name="communityString">The community string.</param>
        /// <param name="communitySet">The community set.</param>
        /// <returns>
        /// 	<c>true</c> if [is community present] [the specified community string]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsCommunityPresent(string communityString, DataTable communitySet)
        {
            return IsDataPresent(communityString, communitySet, "CommunityString");
        }

        /// <summary>
        /// Determines whether [is SNMP3 credential name present] [the specified credential name].
        /// </summary>
        /// <param name="credentialName">Name of the credential.</param>
        /// <param name="credentialNameSet">The credential name set.</param>
        /// <returns>
        /// 	<c>true</c> if [is SNMP3 credential name present] [the specified credential name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsSNMP3CredentialNamePresent(string credentialName, DataTable credentialNameSet)
        {
            return IsDataPresent(credentialName, credentialNameSet, "CredentialSetName");
        }

        /// <summary>
        /// Determines whether [is data present] [the specified data].
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="table">The table.</param>
        /// <param name="columnName">Name of the column.</param>
        /// <returns>
        /// 	<c>true</c> if [is data present] [the specified data]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsDataPresent(string data, DataTable table, string columnName)
        {
            // Any number of matching rows gives true, and Select returns an empty array rather
            // than null when nothing matches.
            DataRow[] rows = table.Select(columnName + "='" + NormalizeString(data) + "'");
            if (rows.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Determines whether [is device present] [the specified device name]. Can be IP address or device name.
        /// </summary>
        /// <param name="deviceName">Name of the device.</param>
        /// <param name="IPs">The I ps.</param>
        /// <returns>
        /// 	<c>true</c> if [is device present] [the specified device name]; otherwise, <c>false</c>.
        /// </returns>
        public bool IsDevicePresent(string deviceName, DataTable IPs)
        {
            // True if either column matches, so one name counts as present whether it was stored
            // as an IP or as a device name.
            DataRow[] rows = IPs.Select("IP='" + NormalizeString(deviceName) + "' OR DeviceName='" + NormalizeString(deviceName) + "'");
            if (rows.Length == 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gets the communities by device ID.
        /// </summary>
        /// <param name="IPKey">The IP key.</param>
        /// <param name="CommunityRelationsSet">The community relations set.</param>
        /// <param name="CommunitySet">The community set.</param>
        /// <returns></returns>
        public DataTable GetCommunitiesByDeviceID(int IPKey, DataTable CommunityRelationsSet, DataTable CommunitySet)
        {
            // Clone copies only the schema, so the result starts empty and its rows are new
            // copies, separate from CommunitySet.
            DataTable deviceCommunities = CommunitySet.Clone();
            DataRow[] rows = CommunityRelationsSet.Select("IPKey='" + IPKey + "'");
            foreach (DataRow relationRow in rows)
            {
                // Column 2 of the relation row is the community key, so a relation whose community
                // is missing is skipped, and two identical relations produce two identical result
                // rows.
                DataRow[] communities = CommunitySet.Select("ID='" + relationRow[2] + "'");

                if (communities.Length != 0)
                {
                    DataRow newRow = deviceCommunities.NewRow();
                    // Only the first two columns, the ID and the string, are copied, and any
                    // further columns in the clone stay at their defaults.
                    newRow[0] = communities[0][0];
                    newRow[1] = communities[0][1];

                    deviceCommunities.Rows.Add(newRow);
                }
            }
            return deviceCommunities;
        }

        /// <summary>
        /// Gets the SNMP3 group by device ID.
        /// </summary>
        /// <param name="IPKey">The IP key.</param>
        /// <param name="SNMP3GroupRelationsSet">The SNMP3 group relations set.</param>
        /// <param name="SNMP3GroupSet">The SNMP3 group set.</param>
        /// <returns></returns>
        public DataTable GetSNMP3GroupByDeviceID(int IPKey, DataTable SNMP3GroupRelationsSet, DataTable SNMP3GroupSet)
        {
            // Builds the result the same way as GetCommunitiesByDeviceID, but from the SNMP3 set
            // tables.
            DataTable deviceGroups = SNMP3GroupSet.Clone();
            DataRow[] rows = SNMP3GroupRelationsSet.Select("IPKey='" + IPKey + "'");
            foreach (DataRow relationRow in rows)
            {
                DataRow[] groups = SNMP3GroupSet.Select("ID='" + relationRow[2] + "'");

                if (groups.Length != 0)
                {
                    DataRow newRow = deviceGroups.NewRow();
                    newRow[0] = groups[0][0];
                    newRow[1] = groups[0][1];

                    deviceGroups.Rows.Add(newRow);
                }
            }
            return deviceGroups;
        }
        
        /// <summary>
        /// Adds the community string associated.
        /// </summary>
        /// <param name="communityString">The community string.</param>
        /// <param name="communitySet">The community set.</param>
        /// <param name="IPKey">The IP key.</param>
        /// <param name="communityRelationsSet">The community relations set.</param>
        /// <param name="SNMP3GroupsSet">The SNMP3 groups set.</param>
        /// <returns></returns>
        public int AddCommunityStringAssociated(string communityString, DataTable communitySet, int IPKey, DataTable communityRelationsSet, DataTable SNMP3GroupsSet)
        {
            // The string is rejected if it already exists as a community string or as an SNMP3 set
            // name, so the two kinds of name never overlap through this path, and the result is -1
            // with nothing added.
            if (DiscoverData(communityString, SNMP3GroupsSet, communitySet))
            {
                mLogger.Error(string.Format(Properties.Resources.CannotAddCommunityString, communityString));

                return -1;
            }

            // The community row must exist before AddRelations, which stores its ID, and the
            // community ID is returned, not the relation ID.
            int index = AddCommunityString(communityString, communitySet);
            AddRelations(IPKey, index, communityRelationsSet);
            mLogger.Info(string.Format(Properties.Resources.TheCommunityStringWasAdded, communityString));
            return index;
        }

        /// <summary>
        /// Determines whether [is data present] [the specified data].
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="SNMP3GroupNameSet">The SNMP3 group name set.</param>
        /// <param name="communitySet">The community set.</param>
        /// <returns>
        /// 	<c>true</c> if [is data present] [the specified data]; otherwise, <c>false</c>.
        /// </returns>
        private bool DiscoverData(string data, DataTable SNMP3GroupNameSet, DataTable communitySet)
        {
            // Both lookups always run, so both tables must have their named columns even when the
            // first lookup already matches.
            bool isCommunity = IsCommunityPresent(data, communitySet);
            bool isSNMP3CredentialName = IsSNMP3CredentialNamePresent(data, SNMP3GroupNameSet);
            if (isCommunity || isSNMP3CredentialName)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds the relations. INSERT statement for NetObject - X-Credentials related table.
        /// </summary>
        /// <param name="deviceKey">The device key.</param>
        /// <param name="credentialKey">The credential key.</param>
        /// <param name="relationsSet">The relations set.</param>
        /// <returns></returns>
        public int AddRelations(int deviceKey, int credentialKey, DataTable relationsSet)
        {
            // Rows.Add with a value list fills columns in schema order, so this relies on the same
            // ID, device key, credential key layout as the other relation methods, and it makes no
            // duplicate check.
            int index = FindMaxIDFromTable(relationsSet);

            relationsSet.Rows.Add(index, deviceKey, credentialKey);

            return index;
        }

        /// <summary>
        /// Adds the SNMP3 group name.
        /// </summary>
        /// <param name="SNMP3GroupName">Name of the SNMP3 group.</param>
        /// <param name="SNMP3GroupNameSet">The SNMP3 group name set.</param>
        /// <returns></returns>
        public int AddSNMP3GroupName(string SNMP3GroupName, DataTable SNMP3GroupNameSet)
        {
            int index = FindMaxIDFromTable(SNMP3GroupNameSet);
            // No uniqueness check is made here, so callers that need unique names must check
            // first, for example with IsSNMP3CredentialNamePresent.
            SNMP3GroupNameSet.Rows.Add(index, SNMP3GroupName);

            return index;
        }

        /// <summary>
        /// Adds the community string.
        /// </summary>
        /// <param name="communityString">The community string.</param>
        /// <param name="communitySet">The community set.</param>
        /// <returns></returns>
        public int AddCommunityString(string communityString, DataTable communitySet)
        {
            int index = FindMaxIDFromTable(communitySet);
            communitySet.Rows.Add(index, communityString);

            return index;
        }

        /// <summary>
        /// Adds the SNMP3 private data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <param name="privateDataSet">The private data set.</param>
        /// <param name="SNMP3GroupNameSet">The SNMP3 group name set.</param>
        /// <returns></returns>
        public int AddSNMP3PrivateData(string[] data, DataTable privateDataSet, DataTable SNMP3GroupNameSet)
        {
            int index = FindMaxIDFromTable(privateDataSet);
            // data must hold at least 10 items: data[0] is never read, data[1] is the set name
            // turned into an ID (0 if unknown), and data[2] through data[9] fill the remaining
            // columns in order.
            int SNMP3GroupIndex = GetSNMP3GroupIndexByName(data[1], SNMP3GroupNameSet);

            privateDataSet.Rows.Add(index, SNMP3GroupIndex, data[2], data[3], data[4], data[5], data[6], data[7], data[8], data[9]);
            return index;
        }


        /// <summary>
        /// Adds the device. Can be IP address or device name passed as a parameter.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="IPSet">The I ps set.</param>
        /// <returns></returns>
        public int AddDevice(string device, DataTable IPSet)
        {
            int index = FindMaxIDFromTable(IPSet);
            // Depending on CredentialSetTest.IsIP, the value goes into either the second or the
            // third column, and the other is set to an empty string, which is what lets
            // IsDevicePresent and GetDeviceIndexByName search both columns.
            if (CredentialSetTest.IsIP(device))
            {
                IPSet.Rows.Add(index, device, string.Empty);
            }
            else
            {
                IPSet.Rows.Add(index, string.Empty, device);
            }

            return index;
        }

        /// <summary>
        /// Finds the max ID from table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <returns></returns>
        private int FindMaxIDFromTable(DataTable table)
        {
            // Select with no filter returns the current rows, which excludes rows marked as
            // deleted, so their IDs are not counted.
            DataRow[] rows = table.Select();
            int index = 0;
            int rowID;
            foreach (DataRow row in rows)
            {
                // Every table passed in must have an integer column named ID, otherwise the cast
                // throws.
                rowID = (int)row["ID"];
                if (rowID > index)
                {
                    index = rowID;
                }
            }
            // One past the largest ID, so IDs 3, 7 and 4 give 8 and an empty table gives 1, and
            // after the row holding the largest ID is removed, that ID is issued again.
            index++;
            return index;
        }

        /// <summary>
        /// Removes the community string.
        /// </summary>
        /// <param name="communityString">The community string.</param>
        /// <param name="communitySet">The community set.</param>
        /// <param name="communityRelationsSet">The community relations set.</param>
        /// <returns></returns>
        public bool RemoveCommunityString(string communityString, DataTable communitySet, DataTable communityRelationsSet)
        {
            try
            {
                int index = 0;
                // Only the first matching row is removed, even if several hold the same string.
                DataRow[] deletedRows = communitySet.Select("CommunityString='" + NormalizeString(communityString) + "'");
                if ((deletedRows == null) || (deletedRows.Length == 0))
                {
                    return false;
                }

                // The ID is read before the row is removed, because it is needed to find the
                // relation rows that point to this community.
                index = (int)deletedRows[0]["ID"];

                // AcceptChanges marks every pending change in the whole table as accepted, not
                // just this removal.
                communitySet.Rows.Remove(deletedRows[0]);
                communitySet.AcceptChanges();


                DataRow[] relationsDeletedRows = communityRelationsSet.Select("CommunityKey='" + index + "'");

                // The loop walks the array returned by Select, not the Rows collection, so
                // removing rows during the loop does not disturb the iteration.
                foreach (DataRow row in relationsDeletedRows)
                {
                    communityRelationsSet.Rows.Remove(row);
                }
                communityRelationsSet.AcceptChanges();

                return true;
            }
            catch (Exception)
            {

                // Any exception gives false, and a removal that already happened before the
                // exception is not undone.
                return false;
            }

        }

        /// <summary>
        /// Removes the SNMP3 credential set.
        /// </summary>
        /// <param name="credentialName">Name of the credential.</param>
        /// <param name="snmp3GroupsSet">The SNMP3 groups set.</param>
        /// <param name="snmp3PrivateSet">The SNMP3 private set.</param>
        /// <param name="snmp3RelationsSet">The SNMP3 relations set.</param>
        /// <returns></returns>
        public bool RemoveSNMP3CredentialSet(string credentialName, DataTable snmp3GroupsSet, DataTable snmp3PrivateSet, DataTable snmp3RelationsSet)
        {
            try
            {
                int index = 0;
                // The set name row is removed first, then its private data rows by CSKey, then its
                // relations by SNMP3CredentialKey, all keyed by the ID read below.
                DataRow[] deletedRows = snmp3GroupsSet.Select("CredentialSetName='" + NormalizeString(credentialName) + "'");
                if ((deletedRows == null) || (deletedRows.Length == 0))
                {
                    return false;
                }

                index = (int)deletedRows[0]["ID"];

                snmp3GroupsSet.Rows.Remove(deletedRows[0]);
                snmp3GroupsSet.AcceptChanges();
                        
                // All private data rows for the set are removed, not just the first one.
                DataRow[] privateDeletedRows = snmp3PrivateSet.Select("CSKey='" + index + "'");

                foreach (DataRow row in privateDeletedRows)
                {
                    snmp3PrivateSet.Rows.Remove(row);
                }
                snmp3PrivateSet.AcceptChanges();

                DataRow[] relationsDeletedRows = snmp3RelationsSet.Select("SNMP3CredentialKey='" + index + "'");

                foreach (DataRow row in relationsDeletedRows)
                {
                    snmp3RelationsSet.Rows.Remove(row);
                }
                snmp3RelationsSet.AcceptChanges();
                return true;
            }
            catch (Exception)
            {
                // As in RemoveCommunityString, a failure partway through leaves earlier removals
                // in place and returns false.
                return false;
            }
        }

        /// <summary>
        /// Associates the existing device and community string.
        /// </summary>
        /// <param name="deviceIndex">The device index.</param>
        /// <param name="communityStringIndex">The community string index.</param>
        /// <param name="communityRelations">The community relations.</param>
        /// <returns></returns>
        public bool AssociateExistingDeviceAndCommunityString(int deviceIndex, int communityStringIndex, DataTable communityRelations)
        {
            try
            {
                // The numbers are compared without quotes here, unlike the quoted filters above,
                // and a link that already exists returns false, the same result as an exception.
                if (communityRelations.Select(string.Format("{0}={1} AND {2}={3}", "IPKey", deviceIndex, "CommunityKey", communityStringIndex)).Length != 0)
                    return false;

                // Columns are set by name here, not by position as in AssociateDeviceAndCommunity,
                // so this works whatever the column order is.
                int index = FindMaxIDFromTable(communityRelations);
                DataRow newRow = communityRelations.NewRow();

                newRow["ID"] = index;
                newRow["IPKey"] = deviceIndex;
                newRow["CommunityKey"] = communityStringIndex;

                communityRelations.Rows.Add(newRow);

                return true;
            }
            catch
            {
                // The bare catch turns every exception, including a missing column or a type
                // mismatch, into false.
                return false;
            }


        }


        /// <summary>
        /// Associates the existing device and SNMP3 credential set.
        /// </summary>
        /// <param name="deviceIndex">The device index.</param>
        /// <param name="credentialIndex">The credential index.</param>
        /// <param name="credentialsRelations">The credentials relations.</param>
        /// <returns></returns>
        public bool AssociateExistingDeviceAndSNMP3CredentialSet(int deviceIndex, int credentialIndex, DataTable credentialsRelations)
        {
            try
            {
                // Same duplicate check as the community version, but on the SNMP3CredentialKey
                // column, and a link that already exists returns false.
                if (credentialsRelations.Select(string.Format("{0}={1} AND {2}={3}", "IPKey", deviceIndex, "SNMP3CredentialKey", credentialIndex)).Length != 0)
                    return false;
                
                int index = FindMaxIDFromTable(credentialsRelations);
                DataRow newRow = credentialsRelations.NewRow();

                newRow["ID"] = index;
                newRow["IPKey"] = deviceIndex;
                newRow["SNMP3CredentialKey"] = credentialIndex;
                
                credentialsRelations.Rows.Add(newRow);

                return true;
            }
            catch
            {
                return false;
            }

        }

        /// <summary>
        /// One Log instance is shared by all DatabaseHelper objects and all calls.
        /// </summary>
        private static readonly Log mLogger = new Log();

    }

}
