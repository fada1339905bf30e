/*
 * Opens a Jet database file that sits beside the executing assembly through a DataStoreManager,
 * and gives callers modal dialogs for editing device and SNMP credential data. Most dialog methods
 * follow one order: load six tables (devices, communities, community relations, SNMPv3 groups,
 * SNMPv3 private data, SNMPv3 relations), pass them to a form, and call ShowDialog. On Cancel they
 * call RejectChanges on every table and return null or false. Otherwise they read the user's
 * choices, build a flat string array whose layout depends on SNMP version or settings screen, call
 * SNMP3Model.CryptData, and write all six tables back with ForceAllTablesStore. The simpler public
 * getters pass straight through to DataStoreManager.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

using CredentialSetManager.Forms;

using CredentialSetManager.Helpers;
using CredentialSetManager.Models;
using CredentialSetManager.Properties;
using ValteMex.Logging;

namespace CredentialSetManager
{
    /// <summary>
    /// Implements IController. Every public member except the two property setters, and every
    /// protected Retrieve method, works through the single DataStoreManager created in the
    /// constructor.
    /// </summary>
    public class CredentialManager : IController
    {
        /// <summary>
        /// Assigned only in the constructor. It stays null if creating the DataStoreManager throws.
        /// </summary>
        private DataStoreManager mDataStoreManager;
        /// <summary>
        /// Set only through the DeviceDescription setter. It keeps its value across calls, so each
        /// later ShowSNMPCredentials or ShowModifiableSNMPCredentials call reuses it until it is
        /// set again. While it is empty, the form's description is left untouched.
        /// </summary>
        private string mDeviceDescription = String.Empty;
        /// <summary>
        /// Set only through the Title setter. Like mDeviceDescription, it persists between dialog
        /// calls, and an empty value leaves the form's own title in place.
        /// </summary>
        private string mTitle = String.Empty;
        /// <summary>
        /// Static, so all instances share one logger. Here it only records successful construction.
        /// </summary>
        private static readonly Log mLogger = new Log();

        /// <summary>
        /// Finds the database next to the assembly that holds this class. For example, if that
        /// assembly sits in folder D, the file used is D\SharedCredentialsDatabase.mdb. The current
        /// working directory plays no part.
        /// </summary>
        public CredentialManager()
        {
            // GetExecutingAssembly returns the assembly containing this code, which is not
            // necessarily the host program's executable, so the database is looked up beside this
            // library.
            string executingAssemblyPath = Path.GetDirectoryName(
                Assembly.GetExecutingAssembly().Location);

            string defaultCredentialRepository = Path.Combine(
                executingAssemblyPath, "SharedCredentialsDatabase.mdb");

            // The bare catch covers the DataStoreManager construction and the log call. Any
            // exception is absorbed, so the constructor always returns an instance.
            try
            {
                // The first argument is the OLE DB provider name for Jet, matching the .mdb file
                // format. The second is the full path built above.
                mDataStoreManager = new DataStoreManager("Microsoft.Jet.OLEDB.4.0",
                    defaultCredentialRepository);

                // Reached only if the DataStoreManager was created without throwing, so the log
                // entry marks a usable instance.
                CredentialSetManager.CredentialManager.mLogger.Info(Resources.
                    CredentialManagerWasCreated);
            }
            catch
            {
                // The failure is shown to the user instead of being thrown. Code that creates this
                // class gets no exception and cannot tell from construction alone whether the
                // database opened.
                MessageBox.Show("Can't open the database.");
            }
        }

        /// <summary>
        /// Method to return IP tables.
        /// </summary>
        /// <returns>DataTable.</returns>
        protected DataTable RetrieveIPSet()
        {
            // Returns whatever table DataStoreManager produces. The Show methods call all six
            // Retrieve methods inside one try block, so a failure in any one of them stops the
            // whole dialog before it opens.
            return mDataStoreManager.RetrieveIPSet();
        }

        /// <summary>
        /// Method to return communities tables.
        /// </summary>
        /// <returns>DataTable.</returns>
        protected DataTable RetrieveCommunitySet()
        {
            // Community strings table. FindCredentialsByIP later filters its rows by ID to match
            // the CommunityKey values in the relations table.
            return mDataStoreManager.RetrieveCommunitySet();
        }

        /// <summary>
        /// This method gets the SNMP3 groups
        /// and returns it as a DataTable
        /// </summary>
        /// <returns>DataTable</returns>
        protected DataTable RetrieveSNMP3GroupsSet()
        {
            // SNMPv3 groups table. The SNMP3 builders below look up rows by CredentialSetName and
            // take the numeric ID from the first match.
            return mDataStoreManager.RetrieveSNMP3GroupsSet();
        }

        /// <summary>
        /// This method gets the SNMP3PrivateData
        /// and returns it as a DataTable
        /// </summary>
        /// <returns>DataTable.</returns>
        protected DataTable RetrieveSNMP3PrivateSet()
        {
            // SNMPv3 private data table. Its CSKey column is matched against a group's ID to find
            // the user name, keys, passwords and types for that group.
            return mDataStoreManager.RetrieveSNMP3PrivateSet();
        }

        /// <summary>
        /// Method to return the relations between devices and SNMP3 groups.
        /// </summary>
        /// <returns>DataTable.</returns>
        protected DataTable RetrieveSNMP3RelationsSet()
        {
            // Device-to-SNMPv3-group relations table. It is loaded for the forms and for
            // ForceAllTablesStore; no method here reads it directly.
            return mDataStoreManager.RetrieveSNMP3RelationsSet();
        }

        /// <summary>
        /// Method to return the relations between devices and communities.
        /// </summary>
        /// <returns>DataTable.</returns>
        protected DataTable RetrieveCommunityRelationsSet()
        {
            // Device-to-community relations table. FindCredentialsByIP selects its rows by IPKey
            // and reads each row's CommunityKey.
            return mDataStoreManager.RetrieveCommunityRelationsSet();
        }

        /// <summary>
        /// Build the credentials values for a device without SNMP support:
        /// #deviceName, an empty community string and the dynamic IP flag.
        /// </summary>
        /// <returns>string[]</returns>
        private string[] BuildCredentialsValuesWithNoSNMPSupport(
                            string deviceName, bool ifUsesDynamicIPAddress)
        {
            // Uses the same three-slot layout as BuildCommunityStringCredentialsViaWizard, so a
            // caller of ShowNetworkPerformanceMonitorWizard can index the result the same way for
            // either case. For example, ("sw1", true) gives {"sw1", "", "True"}.
            string[] credentialsValues;

            credentialsValues = new string[3];
            credentialsValues[0] = deviceName;
            credentialsValues[1] = String.Empty;
            // bool.ToString gives "True" or "False", so callers must parse the flag with that
            // capitalization.
            credentialsValues[2] = ifUsesDynamicIPAddress.ToString();

            return credentialsValues;
        }

        /// <summary>
        /// Analyze the credentials in order to return the #deviceName
        /// and community string.
        /// </summary>
        /// <returns>string[]</returns>
        private string[] BuildCommunityStringCredentials(
                            string deviceName,
                            DataTable devicesTable,
                            string communityString,
                            DataTable communityTable)
        {
            // Searches the device table by either column with the same normalized text. If the
            // normalized name is N, the filter reads IP='N' OR DeviceName='N', so the user may
            // type either a host name or an address.
            DataRow[] IProws = devicesTable.
                Select(String.Format("{0}='{1}' OR {2}='{3}'", "IP",
                                     DatabaseHelper.NormalizeString(deviceName), "DeviceName",
                                     DatabaseHelper.NormalizeString(deviceName)));

            // No matching device gives null. Every caller passes this null on to its own caller
            // unchanged.
            if (IProws.Length == 0)
            {
                return null;
            }

            // Only the first matching row is used. If both an IP and a DeviceName match different
            // rows, the order of Select's result decides which one wins.
            string resultDeviceName = (string)IProws[0]["DeviceName"];
            string resultDeviceIP = (string)IProws[0]["IP"];

            // The stored name is preferred over the address. For example, a user who typed an
            // address whose row has DeviceName "core" gets back "core". A row with an empty
            // DeviceName and IP X gives back X.
            deviceName = resultDeviceName != String.Empty ?
                resultDeviceName : resultDeviceIP;

            // Two slots: the resolved device name, then the community string exactly as the caller
            // passed it. The string is not looked up in the community table.
            string[] credentialsValues = new string[2];

            credentialsValues[0] = deviceName;
            credentialsValues[1] = communityString;

            return credentialsValues;
        }

        /// <summary>
        /// Analyze the credentials in order to return the #deviceName,
        /// community string and the dynamic IP flag.
        /// </summary>
        /// <returns>string[]</returns>
        private string[] BuildCommunityStringCredentialsViaWizard(
                            string deviceName,
                            DataTable devicesTable,
                            string communityString,
                            DataTable communityTable,
                            bool ifUsesDynamicIPAddress)
        {
            // Three slots so that the wizard caller gets the same shape as the no-SNMP case:
            // device, community, dynamic IP flag.
            string[] credentialsValues = new string[3];

            // Reuses the non-wizard lookup, so device resolution, including the stored-name
            // preference, is the same in both paths.
            string[] tempValues = BuildCommunityStringCredentials(deviceName, devicesTable, communityString, communityTable);
            // An unknown device yields null, and the dynamic IP flag is then dropped along with
            // it.
            if (tempValues == null)
            {
                return null;
            }
            credentialsValues[0] = tempValues[0];
            credentialsValues[1] = tempValues[1];
            // The flag becomes "True" or "False" in the third slot, matching
            // BuildCredentialsValuesWithNoSNMPSupport.
            credentialsValues[2] = ifUsesDynamicIPAddress.ToString();
            return credentialsValues;
        }

        /// <summary>
        /// This method returns a string array containing the
        /// specified SNMP3 credentials
        /// </summary>
        private string[] BuildSNMP3CredentialsSetViaWizard(string deviceName,
                            DataTable devicesTable,
                            string snmp3CredentialName,
                            DataTable snmp3GroupsTable,
                            DataTable snmp3PrivateTable,
                            bool ifUsesDynamicIPAddress)
        {
            // Same IP-or-DeviceName filter as BuildCommunityStringCredentials. Here the matched
            // row only serves as a presence check; its name is not read back.
            DataRow[] IProws = devicesTable.
                Select(String.Format("{0}='{1}' OR {2}='{3}'", "IP", DatabaseHelper.NormalizeString(deviceName), "DeviceName", DatabaseHelper.NormalizeString(deviceName)));

            // Validate device
            try
            {
                // Indexing [0] throws IndexOutOfRangeException when no device matches, and the
                // catch turns that into null. The cast also requires the ID column to hold a boxed
                // int. The value itself is not used afterwards.
                int ipID = (int)IProws[0]["ID"];
            }
            catch
            {
                return null;
            }

            // Validate SNMP3 group
            DataRow[] group = snmp3GroupsTable.Select(String.Format(
                          "{0}='{1}'", "CredentialSetName", DatabaseHelper.NormalizeString(snmp3CredentialName)));

            // Holds the first matching group's ID, which links the group to its private data row
            // through CSKey below.
            int groupID;
            try
            {
                // A missing credential set name throws on [0], and the catch returns null. So a
                // set name unknown to the groups table ends the lookup before the private data is
                // consulted.
                groupID = (int)group[0]["ID"];
            }
            catch
            {
                return null;
            }

            // Retrieve the Private set for this group
            DataRow[] privateRows = snmp3PrivateTable.Select(String.Format(
                "{0}={1}", "CSKey", groupID));

            // Ends up as the eleven-slot array or null. The catch below also covers a group that
            // has no private row, since privateRows[0] then throws.
            string[] snmp3Credentials;
            try
            {
                // The caller's deviceName is passed through as typed. Unlike the community path,
                // the stored DeviceName is not swapped in here.
                snmp3Credentials = this.JoinSNMP3CredentialsResultsViaWizard(
                deviceName, snmp3CredentialName, privateRows[0], ifUsesDynamicIPAddress);
            }
            catch
            {
                snmp3Credentials = null;
            }

            // Null means the device, group or private data row was missing, or a column lookup
            // threw inside the join.
            return snmp3Credentials;
        }

        /// <summary>
        /// This method returns a string array containing the
        /// specified SNMP3 credentials
        /// </summary>
        private string[] BuildSNMP3CredentialsSet(string deviceName,
                            DataTable devicesTable,
                            string snmp3CredentialName,
                            DataTable snmp3GroupsTable,
                            DataTable snmp3PrivateTable)
        {
            // Non-wizard twin of BuildSNMP3CredentialsSetViaWizard. It applies the same three
            // checks (device, group, private row) and produces the ten-slot array without the
            // dynamic IP flag.
            DataRow[] IProws = devicesTable.
                Select(String.Format("{0}='{1}' OR {2}='{3}'", "IP",
                                     DatabaseHelper.NormalizeString(deviceName),
                                     "DeviceName",
                                     DatabaseHelper.NormalizeString(deviceName)));

            // Validate device
            try
            {
                // Presence check only. No matching device throws on [0], and the catch turns that
                // into a null result.
                int ipID = (int)IProws[0]["ID"];
            }
            catch
            {
                return null;
            }

            // Validate SNMP3 group
            DataRow[] group = snmp3GroupsTable.Select(String.Format(
                          "{0}='{1}'", "CredentialSetName",
                          DatabaseHelper.NormalizeString(snmp3CredentialName)));

            // Filled from the first group whose CredentialSetName equals the normalized set name.
            int groupID;
            try
            {
                // An unknown set name makes group empty, so [0] throws and the method returns
                // null.
                groupID = (int)group[0]["ID"];
            }
            catch
            {
                return null;
            }

            // Retrieve the Private set for this group
            DataRow[] privateRows = snmp3PrivateTable.Select(String.Format(
                "{0}={1}", "CSKey", groupID));

            // Receives the ten-slot join result, or null if the private row lookup or a column
            // read throws.
            string[] snmp3Credentials;

            try
            {
                // The group ID is matched numerically in the CSKey filter (for example groupID 4
                // gives "CSKey=4"), and only the first private row found is joined.
                snmp3Credentials = this.JoinSNMP3CredentialsResults(
                deviceName, snmp3CredentialName, privateRows[0]);
            }
            catch
            {
                snmp3Credentials = null;
            }

            // Callers treat null as meaning that no credential set could be built for this device
            // and group.
            return snmp3Credentials;
        }

        /// <summary>
        /// Take care of merging all the SNMP v3 credentials
        /// into an string[] array.
        /// </summary>
        private string[] JoinSNMP3CredentialsResults(string deviceName,
                            string snmp3GroupName, DataRow privateRow)
        {
            // These defaults are all overwritten below. Each value comes from the row by a column
            // name held in CredentialsSetColumns.
            string password = String.Empty;
            string username = String.Empty;
            string context = String.Empty;
            string authKey = String.Empty;
            string privKey = String.Empty;
            string authType = String.Empty;
            string privType = String.Empty;
            string privPassword = String.Empty;

            // Gets credentials for the Private set for this group, by column name
            username = privateRow[CredentialsSetColumns.UserName].ToString();
            // ToString on a DBNull cell gives an empty string, so empty database fields become ""
            // rather than null. A column name missing from the row throws, and the calling
            // builder's catch turns that into null.
            password = privateRow[CredentialsSetColumns.AuthenticationPassword].ToString();
            context = privateRow[CredentialsSetColumns.ContextName].ToString();
            authType = privateRow[CredentialsSetColumns.AuthenticationType].ToString();
            privType = privateRow[CredentialsSetColumns.PrivacyType].ToString();
            authKey = privateRow[CredentialsSetColumns.AuthenticationKey].ToString();
            privKey = privateRow[CredentialsSetColumns.PrivacyKey].ToString();
            privPassword = privateRow[CredentialsSetColumns.PrivacyPassword].ToString();

            // Output order is device, set name, user name, password, context, auth type, priv
            // type, auth key, priv key, priv password.
            string[] snmp3Credentials = new string[10] {deviceName,
                                                        snmp3GroupName,
                                                        username,
                                                        password,
                                                        context,
                                                        authType,
                                                        privType,
                                                        authKey,
                                                        privKey,
                                                        privPassword};

            // Ten entries in the order given above. Callers index by position, so reordering the
            // initializer changes the meaning of every slot.
            return snmp3Credentials;
        }

        /// <summary>
        /// Take care of merging all the SNMP v3 credentials
        /// into an string[] array.
        /// </summary>
        private string[] JoinSNMP3CredentialsResultsViaWizard(string deviceName, string snmp3GroupName, DataRow privateRow, bool ifUsesDynamicIPAddress)
        {
            // Same column reads as the non-wizard join. The only difference is the extra flag slot
            // at the end of the result.
            string password = String.Empty;
            string username = String.Empty;
            string context = String.Empty;
            string authKey = String.Empty;
            string privKey = String.Empty;
            string authType = String.Empty;
            string privType = String.Empty;
            string privPassword = String.Empty;

            // Same columns as JoinSNMP3CredentialsResults.
            username = privateRow[CredentialsSetColumns.UserName].ToString();
            password = privateRow[CredentialsSetColumns.AuthenticationPassword].ToString();
            context = privateRow[CredentialsSetColumns.ContextName].ToString();
            authType = privateRow[CredentialsSetColumns.AuthenticationType].ToString();
            privType = privateRow[CredentialsSetColumns.PrivacyType].ToString();
            authKey = privateRow[CredentialsSetColumns.AuthenticationKey].ToString();
            privKey = privateRow[CredentialsSetColumns.PrivacyKey].ToString();
            privPassword = privateRow[CredentialsSetColumns.PrivacyPassword].ToString();

            // Eleven entries: the ten from JoinSNMP3CredentialsResults in the same order, then the
            // dynamic IP flag as "True" or "False" at index 10.
            string[] snmp3Credentials = new string[11] {deviceName,
                                                        snmp3GroupName,
                                                        username,
                                                        password,
                                                        context,
                                                        authType,
                                                        privType,
                                                        authKey,
                                                        privKey,
                                                        privPassword,
                                                        ifUsesDynamicIPAddress.ToString()};

            // Returned to BuildSNMP3CredentialsSetViaWizard, which replaces it with null if any
            // step above threw.
            return snmp3Credentials;
        }

        /// <summary>
        /// Picks a display value by column position instead of by name. It returns the row's second
        /// column unless that is empty, in which case it returns the third.
        /// </summary>
        private string GetDevice(DataRow IProw)
        {
            // ToString turns DBNull into an empty string, so a null second column also falls back
            // to the third.
            if (String.Equals(IProw.ItemArray[1].ToString(), String.Empty))
            {
                return IProw.ItemArray[2].ToString();
            }

            return IProw.ItemArray[1].ToString();
        }

        /// <summary>
        /// This method return the top 5 devices stored.
        /// </summary>
        /// <returns>string[]</returns>
        public string[] GetTop5Devices()
        {
            // Pass-through. How the five devices are chosen and ordered is decided by
            // DataStoreManager.
            return mDataStoreManager.GetTop5Devices();
        }

        /// <summary>
        /// This method gets the Community data for the specified device
        /// and returns it as a string[].
        /// </summary>
        /// <returns>string[].</returns>
        public string[] GetCommunityByDevice(string deviceName)
        {
            // Pass-through to DataStoreManager for the device's community data. The array layout
            // is defined there, not by the builders in this class.
            return mDataStoreManager.GetCommunityByDevice(deviceName);
        }

        /// <summary>
        /// This method gets the SNMP3 credentials data for the specified device
        /// and returns it as a string[].
        /// </summary>
        /// <returns>string[].</returns>
        public string[] GetSNMP3CredentialsByDevice(string deviceName)
        {
            // Pass-through. The returned layout comes from DataStoreManager, and it need not match
            // the ten-slot arrays built in this class.
            return mDataStoreManager.GetSNMP3CredentialsByDevice(deviceName);
        }

        /// <summary>
        /// This method gets the SNMP3 PrivateData set for the specified
        /// group name returns it as a string[].
        /// </summary>
        public string[] GetSNMP3PrivateData(string groupName)
        {
            // Pass-through that looks up private data by group name through DataStoreManager.
            return mDataStoreManager.GetSNMP3PrivateData(groupName);
        }

        /// <summary>
        /// This method shows the User Interface in order to
        /// get the new credentials that the user composed.
        /// </summary>
        /// <returns>the credentials values, or null if the user
        /// cancelled or the data could not be loaded.</returns>
        public string[] ShowNetworkPerformanceMonitorWizard()
        {
            // Stays null on a failed load or a Cancel. It may also stay null after OK if the
            // chosen device or credential set can't be resolved.
            string[] networkPerformanceMonitorValues = null;

            DataTable ipTable = null;
            DataTable communityTable = null;
            DataTable communityRelationsTable = null;
            DataTable snmp3GroupsTable = null;
            DataTable snmp3PrivateTable = null;
            DataTable snmp3RelationsTable = null;

            // All six tables must load before the wizard opens. If any Retrieve call throws, the
            // exception is discarded and the method returns null without showing a form.
            try
            {
                ipTable = this.RetrieveIPSet();
                communityTable = this.RetrieveCommunitySet();
                communityRelationsTable = this.RetrieveCommunityRelationsSet();
                snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
                snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();
                snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            }
            catch (Exception e)
            {
                // The caught exception is not logged or rethrown, so the caller only sees null.
                return null;
            }

            // Open the SNMP credentials form...
            AddNodeWizardForm form = new AddNodeWizardForm(
                    ipTable, communityTable, communityRelationsTable,
                                    snmp3GroupsTable, snmp3PrivateTable, snmp3RelationsTable);

            // The wizard edits the six tables in place. Any result other than Cancel goes on to
            // the storing steps below.
            DialogResult dialogResult = form.ShowDialog();
            // Cancel discards every in-memory edit the wizard made. Nothing is written and the
            // caller gets null.
            if (dialogResult == DialogResult.Cancel)
            {
                // Close the data tables...
                ipTable.RejectChanges();
                // RejectChanges rolls back rows added, changed or deleted since the last
                // AcceptChanges, which here means since the tables were loaded.
                communityTable.RejectChanges();
                communityRelationsTable.RejectChanges();
                snmp3GroupsTable.RejectChanges();
                snmp3PrivateTable.RejectChanges();
                snmp3RelationsTable.RejectChanges();

                // Still null at this point, so Cancel and a failed load look the same to the
                // caller.
                return networkPerformanceMonitorValues;
            }

            // The form's properties are read after ShowDialog returns, so they reflect the user's
            // final choices.
            SNMPVersionType version = form.GetSNMPVersion();
            string deviceName = form.DeviceName;
            string communityString = form.CommunityString;
            string snmp3CredentialSetName = form.SNMP3CredentialSetName;

            // Both models wrap the same table instances that the wizard edited, so CryptData below
            // works on exactly the rows about to be stored.
            SNMP2Model snmp2Model = new SNMP2Model(ipTable,
                                   communityTable, communityRelationsTable);

            SNMP3Model snmp3Model = new SNMP3Model(ipTable,
                                   snmp3GroupsTable, snmp3PrivateTable,
                                   snmp3RelationsTable);

            // Copied into the third slot of the community and no-SNMP results, and into the
            // eleventh slot of the SNMPv3 result.
            bool ifUsesDynamicIPAddress = form.IfUsesDynamicIPAddress;

            // The result layout follows the version chosen. SNMP1 and SNMP2 give three slots,
            // SNMP3 gives eleven, NoSNMP gives three with an empty community. Any other value
            // leaves the result null, but the tables are still encrypted and stored.
            switch (version)
            {
                case SNMPVersionType.SNMP1:
                case SNMPVersionType.SNMP2:
                    // The community string typed by the user goes straight into slot 1, and the
                    // device name is resolved against ipTable, which may hold a device the wizard
                    // just added.
                    networkPerformanceMonitorValues =
                        this.BuildCommunityStringCredentialsViaWizard(
                                deviceName, ipTable, communityString, communityTable, ifUsesDynamicIPAddress);

                    // Cancel the changes for SNMP1/SNMP2
                    if (dialogResult == DialogResult.Ignore)
                    {
                        // Ignore keeps the credentials for this call but reverts community edits.
                        // Device table edits are kept and stored below, because ipTable is not
                        // reverted.
                        communityTable.RejectChanges();
                        communityRelationsTable.RejectChanges();
                    }
                    break;

                case SNMPVersionType.SNMP3:
                    // Uses the chosen SNMPv3 set name to find the group and its private data. The
                    // result is built before encryption, so it carries the values as they are in
                    // the private table at this point.
                    networkPerformanceMonitorValues =
                        this.BuildSNMP3CredentialsSetViaWizard(
                                deviceName, ipTable, snmp3CredentialSetName,
                                snmp3GroupsTable, snmp3PrivateTable, ifUsesDynamicIPAddress);

                    // Cancel the changes for SNMP3
                    if (dialogResult == DialogResult.Ignore)
                    {
                        // Ignore reverts the SNMPv3 tables only. The array built just above is
                        // kept and returned.
                        snmp3GroupsTable.RejectChanges();
                        snmp3PrivateTable.RejectChanges();
                        snmp3RelationsTable.RejectChanges();
                    }
                    break;

                case SNMPVersionType.NoSNMP:
                    // No tables are reverted for a device without SNMP support. Only the device
                    // name and flag are returned.
                    networkPerformanceMonitorValues =
                        this.BuildCredentialsValuesWithNoSNMPSupport(deviceName, ifUsesDynamicIPAddress);
                    break;
            }

            // Encrypt the data before save it back to the database...
            snmp3Model.CryptData();

            // Runs for every non-Cancel result, even when the builder returned null. All six
            // tables are passed, including any that Ignore reverted.
            mDataStoreManager.ForceAllTablesStore(ipTable,
                                                  communityTable,
                                                  communityRelationsTable,
                                                  snmp3GroupsTable,
                                                  snmp3PrivateTable,
                                                  snmp3RelationsTable);

            // Three or eleven slots depending on version, or null.
            return networkPerformanceMonitorValues;
        }

        /// <summary>
        /// This method stores the specified community string. It uses
        /// the default parameters to do the job.
        /// </summary>
        public bool StoreSNMP2Credentials(string deviceName, string communityString)
        {
            // Pass-through that stores a device and community pair using the DataStoreManager's
            // own defaults.
            return mDataStoreManager.StoreSNMP2Credentials(deviceName, communityString);
        }

        /// <summary>
        /// This method shows the User Interface AddPrivateData. It
        /// returns the results as a string[]
        /// </summary>
        public string[] ShowAddSNMP3PrivateDataDialog()
        {
            // Pre-filled with empty strings, so any result other than OK returns an array of ""
            // entries instead of null. Indices 0 to 7 are written below, so DataCount must be at
            // least 8.
            string[] privateDataValues = new string[PrivateDataCount.DataCount];
            for (int i = 0; i < PrivateDataCount.DataCount; i++)
            {
                privateDataValues[i] = String.Empty;
            }

            AddPrivateData form = new AddPrivateData();
            // Only OK fills the array. Any other result returns the empty-string array unchanged.
            DialogResult dialogResult = form.ShowDialog();

            if (dialogResult == DialogResult.OK)
            {
                string authType = String.Empty;
                string privType = String.Empty;

                // The form's data object supplies both string fields and the enum-typed
                // authentication and privacy selections.
                SNMP3PrivateData privateData = form.PrivateData;

                // The order here is user name, context, then authentication password. This differs
                // from the order produced by JoinSNMP3CredentialsResults, so the two arrays can't
                // be read with the same indices.
                privateDataValues[0] = privateData.UserName;
                privateDataValues[1] = privateData.ContextName;
                privateDataValues[2] = privateData.AuthenticationPassword;
                // Turns the authentication enum into text. SHA1 and MD5 map to their names, and
                // any other value becomes "NoAuthentication".
                if (privateData.AuthenticationType ==
                        AuthenticationTypes.SHA1)
                {
                    authType = "SHA1";
                }
                else if (privateData.AuthenticationType ==
                            AuthenticationTypes.MD5)
                {
                    authType = "MD5";
                }
                else
                {
                    authType = "NoAuthentication";
                }
                // Index 3 holds the text form of the authentication type, and index 4 holds the
                // key.
                privateDataValues[3] = authType;
                privateDataValues[4] = privateData.AuthenticationKey;
                privateDataValues[5] = privateData.PrivacyPassword;
                // Turns the privacy enum into text. AES and DES map to their names, and any other
                // value becomes "NoAuthentication", the same text used for the authentication
                // fallback.
                if (privateData.PrivacyType ==
                        PrivacyTypes.AES)
                {
                    privType = "AES";
                }
                else if (privateData.PrivacyType ==
                            PrivacyTypes.DES)
                {
                    privType = "DES";
                }
                else
                {
                    privType = "NoAuthentication";
                }
                // Index 6 holds the privacy type text, and index 7 the privacy key. Any slots
                // beyond 7 stay empty.
                privateDataValues[6] = privType;
                privateDataValues[7] = privateData.PrivacyKey;
                return privateDataValues;
            }
            else
                return privateDataValues;
        }

        /// <summary>
        /// This method stores the specified SNMP3 credentials
        /// string[] SNMP3Credentials contains:
        /// string[] { deviceName,
        ///            snmp3CredentialName,
        ///            username,
        ///            password,
        ///            context,
        ///            authKey,
        ///            privKey}
        /// </summary>
        public bool StoreSNMP3Credentials(string[] SNMP3Credentials)
        {
            // Pass-through. The array layout expected is defined by
            // DataStoreManager.StoreSNMP3Credentials.
            return mDataStoreManager.StoreSNMP3Credentials(SNMP3Credentials);
        }

        /// <summary>
        /// Write-only. The value is kept in mDeviceDescription and applied by the next
        /// ShowSNMPCredentials or ShowModifiableSNMPCredentials call, so it must be set before that
        /// call.
        /// </summary>
        public string DeviceDescription
        {
            set
            {
                mDeviceDescription = value;
            }
        }

        /// <summary>
        /// Write-only. Stored in mTitle and applied to the device dialog when it is not empty.
        /// </summary>
        public string Title
        {
            set
            {
                mTitle = value;
            }
        }

        // ****************************************************************
        /// <summary>
        /// This method is for backward compatibility with earlier
        /// versions of SNMP Sampler.
        /// It should be avoided at all costs) in order to prevent having to  
        /// recompile all assemblies which may consume a lot of time and 
        /// system resources.
        /// </summary>
        public string[] ShowSNMPCredentials()
        {
            // Forwards an empty device name, which the overload skips, and version 0. What 0
            // selects is decided by the form's ClickSNMPVersionTypeRadioButton.
            return this.ShowSNMPCredentials(String.Empty, 0);
        }

        /// <summary>
        /// This method shows the User Interface in order to
        /// get the new credentials that the user composed via the 
        /// newly placed radio buttons defined and automatically 
        /// selects one.
        /// </summary>
        /// <returns>string[] containing in order
        /// device/community/snmpv3 credential
        /// , SNMP version, true if the database was modified, 
        /// false otherwise.</returns>
        public string[] ShowSNMPCredentials(string aDeviceName, int setSnmpVersion)
        {
            // Stays null on a failed load, on Cancel, when the device or set can't be resolved, or
            // when a version other than SNMP1, 2 or 3 is chosen.
            string[] devicesCredentials = null;

            DataTable ipTable = null;
            DataTable communityTable = null;
            DataTable communityRelationsTable = null;
            DataTable snmp3GroupsTable = null;
            DataTable snmp3PrivateTable = null;
            DataTable snmp3RelationsTable = null;

            // The six loads share one try block. If any one throws, none of the dialog runs.
            try
            {
                ipTable = this.RetrieveIPSet();
                communityTable = this.RetrieveCommunitySet();
                communityRelationsTable =
                    this.RetrieveCommunityRelationsSet();
                snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
                snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();
                snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            }
            catch (Exception e)
            {
                // The exception is dropped and the caller only sees null.
                return null;
            }

            // Open the SNMP credentials form...
            DeviceAndCredentialsForm form =
                new DeviceAndCredentialsForm(ipTable,
                                             communityTable,
                                             communityRelationsTable,
                                             snmp3GroupsTable,
                                             snmp3PrivateTable,
                                             snmp3RelationsTable);

            // The description and title come from instance state set earlier through the
            // properties. Empty values leave the form's defaults in place.
            if (this.mDeviceDescription != String.Empty)
                form.SetDeviceDescription(this.mDeviceDescription);

            if (this.mTitle != String.Empty)
                form.SetTitle(this.mTitle);

            // A null or empty name leaves the form's device field as the form sets it.
            if (aDeviceName != null && aDeviceName != String.Empty)
                form.DeviceName = aDeviceName;

            // Pre-selects the version radio button from the integer before the dialog opens. The
            // mapping from integer to button belongs to the form.
            form.ClickSNMPVersionTypeRadioButton(setSnmpVersion);

            // The form edits the six tables in place while it is open.
            DialogResult dialogResult = form.ShowDialog();
            // Cancel rolls back every table and returns null, so nothing is stored.
            if (dialogResult == DialogResult.Cancel)
            {
                // Close the data tables...
                ipTable.RejectChanges();
                communityTable.RejectChanges();
                communityRelationsTable.RejectChanges();
                snmp3GroupsTable.RejectChanges();
                snmp3PrivateTable.RejectChanges();
                snmp3RelationsTable.RejectChanges();

                return devicesCredentials;
            }

            // The version is read from the form's selected radio button, which may differ from the
            // one pre-selected above.
            SNMPVersionType version = form.GetSNMPVersionSelected();
            string deviceName = form.DeviceName;
            string communityString = form.CommunityString;
            string snmp3CredentialName = form.SNMP3CredentialsGroupName;

            SNMP2Model snmp2Model = new SNMP2Model(ipTable,
                                   communityTable, communityRelationsTable);

            SNMP3Model snmp3Model = new SNMP3Model(ipTable,
                                   snmp3GroupsTable, snmp3PrivateTable,
                                   snmp3RelationsTable);

            // Two slots for SNMP1 and SNMP2, ten for SNMP3. There is no NoSNMP case here, so such
            // a choice leaves the result null.
            switch (version)
            {
                case SNMPVersionType.SNMP1:
                case SNMPVersionType.SNMP2:
                    // Resolves the device by name or address, preferring the stored name, and
                    // pairs it with the typed community string.
                    devicesCredentials =
                        this.BuildCommunityStringCredentials(
                            deviceName, ipTable, communityString, communityTable);

                    break;

                case SNMPVersionType.SNMP3:
                    // Looks up the chosen group and its private row to build the ten-slot result.
                    devicesCredentials =
                        this.BuildSNMP3CredentialsSet(deviceName,
                            ipTable, snmp3CredentialName,
                            snmp3GroupsTable, snmp3PrivateTable);

                    break;
            }

            // Encrypt the data before save it back...
            snmp3Model.CryptData();

            // The write happens only if the form asks for it. CryptData has already run on the
            // in-memory tables either way, but unstored tables are simply dropped when the method
            // ends.
            if (form.ShouldStoreCredentials)
            {
                mDataStoreManager.ForceAllTablesStore(ipTable,
                                                      communityTable,
                                                      communityRelationsTable,
                                                      snmp3GroupsTable,
                                                      snmp3PrivateTable,
                                                      snmp3RelationsTable);
            }

            // Two or ten slots, or null.
            return devicesCredentials;
        }

        // ****************************************************************
        /// <summary>
        /// This method shows the User Interface in order to
        /// get the new credentials that the user composed via the
        /// newly placed radio buttons defined and automatically
        /// selects one but these parameters will be used to auto
        /// fill the input boxes.
        /// </summary>
        /// <returns>string[] containing in order
        /// device/community/snmpv3 credential
        /// , SNMP version, true if the database was modified,
        /// false otherwise.</returns>
        public string[] ShowModifiableSNMPCredentials(string deviceNameToModify,
                                                      string credentials,
                                                      int version)
        {
            // Stays null on a failed load or Cancel, and when the device or set can't be resolved.
            string[] devicesCredentials = null;

            DataTable ipTable = null;
            DataTable communityTable = null;
            DataTable communityRelationsTable = null;
            DataTable snmp3GroupsTable = null;
            DataTable snmp3PrivateTable = null;
            DataTable snmp3RelationsTable = null;

            // The same all-or-nothing load as the other dialogs. A single failure returns null
            // before any form is built.
            try
            {
                ipTable = this.RetrieveIPSet();
                communityTable = this.RetrieveCommunitySet();
                communityRelationsTable =
                    this.RetrieveCommunityRelationsSet();
                snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
                snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();
                snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            }
            catch (Exception e)
            {
                return null;
            }

            // Open the SNMP credentials form...
            DeviceAndCredentialsForm form =
                new DeviceAndCredentialsForm(ipTable,
                                             communityTable,
                                             communityRelationsTable,
                                             snmp3GroupsTable,
                                             snmp3PrivateTable,
                                             snmp3RelationsTable);

            // Prefills the form with the device, credential text and version being edited. This is
            // called before ShowDialog, so the form opens in edit mode.
            form.ApplyModifyWindowOnly(deviceNameToModify,
                                       credentials,
                                       version);

            // Applied after the edit setup, so a non-empty stored description or title is set on
            // top of whatever ApplyModifyWindowOnly set.
            if (this.mDeviceDescription != String.Empty)
                form.SetDeviceDescription(this.mDeviceDescription);

            if (this.mTitle != String.Empty)
                form.SetTitle(this.mTitle);

            // The user edits the prefilled values and the six tables in place.
            DialogResult dialogResult = form.ShowDialog();
            // Cancel reverts all six tables, so an aborted edit leaves the stored data as it was.
            if (dialogResult == DialogResult.Cancel)
            {
                // Close the data tables...
                ipTable.RejectChanges();
                communityTable.RejectChanges();
                communityRelationsTable.RejectChanges();
                snmp3GroupsTable.RejectChanges();
                snmp3PrivateTable.RejectChanges();
                snmp3RelationsTable.RejectChanges();

                return devicesCredentials;
            }

            // The selected version after editing. It can differ from the version that was passed
            // in.
            SNMPVersionType versionType = form.GetSNMPVersionSelected();
            string deviceName = form.DeviceName;
            string communityString = form.CommunityString;
            string snmp3CredentialName = form.SNMP3CredentialsGroupName;

            SNMP2Model snmp2Model = new SNMP2Model(ipTable,
                                   communityTable, communityRelationsTable);

            SNMP3Model snmp3Model = new SNMP3Model(ipTable,
                                   snmp3GroupsTable, snmp3PrivateTable,
                                   snmp3RelationsTable);

            // Same layouts as ShowSNMPCredentials: two slots for SNMP1 and SNMP2, ten for SNMP3,
            // null otherwise.
            switch (versionType)
            {
                case SNMPVersionType.SNMP1:
                case SNMPVersionType.SNMP2:
                    devicesCredentials =
                        this.BuildCommunityStringCredentials(
                            deviceName, ipTable, communityString, communityTable);

                    break;

                case SNMPVersionType.SNMP3:
                    devicesCredentials =
                        this.BuildSNMP3CredentialsSet(deviceName,
                            ipTable, snmp3CredentialName,
                            snmp3GroupsTable, snmp3PrivateTable);

                    break;
            }

            // Encrypt the data before save it back...
            snmp3Model.CryptData();

            // Unlike ShowSNMPCredentials, this stores without checking any form flag. Every
            // non-Cancel result writes all six tables.
            mDataStoreManager.ForceAllTablesStore(ipTable,
                                                  communityTable,
                                                  communityRelationsTable,
                                                  snmp3GroupsTable,
                                                  snmp3PrivateTable,
                                                  snmp3RelationsTable);

            // Null here means the edited device or credential set couldn't be resolved, even
            // though the tables were already stored.
            return devicesCredentials;
        }

        /// <summary>
        /// This method shows the User Interface in order to give
        /// the user the possibility to edit the credentials Sets
        /// and the devices that use those sets.
        /// </summary>
        public void ShowCredentialsManager()
        {
            // Load the data tables...
            DataTable ipTable = this.RetrieveIPSet();
            // These loads are not wrapped in a try, so a failure here reaches the caller as an
            // exception instead of a null result.
            DataTable communityTable = this.RetrieveCommunitySet();
            DataTable snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
            DataTable snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            DataTable communityRelationsTable =
                this.RetrieveCommunityRelationsSet();
            DataTable snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();

            // Open the DataStore form...
            CredentialsForm form =
                new CredentialsForm(ipTable,
                                    communityTable,
                                    snmp3GroupsTable,
                                    snmp3RelationsTable,
                                    communityRelationsTable,
                                    snmp3PrivateTable);

            // Show the form...
            form.ShowDialog();

            // Store the data if the user clicked OK
            if (form.DialogResult == DialogResult.OK)
            {
                // Get the new data table...
                ipTable = form.IPs;
                // The form's table properties replace the local references, so whatever tables the
                // form exposes are the ones encrypted and stored.
                communityTable = form.CommunitySet;
                communityRelationsTable = form.CommunityRelationsSet;
                snmp3GroupsTable = form.SNMP3GroupsSet;
                snmp3PrivateTable = form.SNMP3PrivateSet;
                snmp3RelationsTable = form.SNMP3RelationsSet;

                // AcceptChanges commits every pending row change, so added and modified rows
                // become Unchanged and deleted rows are removed from each table before encryption
                // and storing.
                ipTable.AcceptChanges();
                communityTable.AcceptChanges();
                communityRelationsTable.AcceptChanges();
                snmp3GroupsTable.AcceptChanges();
                snmp3PrivateTable.AcceptChanges();
                snmp3RelationsTable.AcceptChanges();

                // The models are built over the tables the form returned, so CryptData encrypts
                // the edited SNMPv3 data.
                SNMP2Model snmp2Model =
                    new SNMP2Model(ipTable, communityTable, communityRelationsTable);

                SNMP3Model snmp3Model =
                    new SNMP3Model(ipTable, snmp3GroupsTable, snmp3PrivateTable,
                    snmp3RelationsTable);

                // Encrypt the data before save it back to the database...
                snmp3Model.CryptData();

                // Runs only after OK. Any other result drops the loaded tables without storing or
                // rejecting anything.
                mDataStoreManager.ForceAllTablesStore(ipTable,
                                                      communityTable,
                                                      communityRelationsTable,
                                                      snmp3GroupsTable,
                                                      snmp3PrivateTable,
                                                      snmp3RelationsTable);
            }
        }

        /// <summary>
        /// Gathers the credentials linked to one device into a DataSet with two tables: the
        /// communities related to the device, and the SNMPv3 groups related to it widened with
        /// their private data columns. It reads from the database and stores nothing.
        /// </summary>
        public DataSet FindCredentialsByIP(string ip)
        {
            DataSet dataSet = new DataSet();

            // The helper supplies the device-index lookup, the group-by-device query and the
            // private data lookup used below.
            DatabaseHelper databaseHelper = new DatabaseHelper();

            DataTable deviceTable = mDataStoreManager.RetrieveIPSet();
            // The device is found through the helper by the given text. Its index links to the
            // IPKey column of both relation tables.
            int deviceID = databaseHelper.GetDeviceIndexByName(ip, deviceTable);

            DataTable SNMP1Table = mDataStoreManager.RetrieveCommunitySet();
            DataTable SNMP1RelationsTable =
                mDataStoreManager.RetrieveCommunityRelationsSet();
            // For example, deviceID 7 gives the filter "IPKey=7", which selects every community
            // relation for that device.
            DataRow[] SNMP1Relations = SNMP1RelationsTable.Select(
                "IPKey=" + deviceID);
            // Built into an OR list of community IDs, one per relation row found above.
            string filter = String.Empty;

            for (int i = 0; i < SNMP1Relations.Length; i++)
            {
                // Each relation adds "ID=k ". With CommunityKey values 3 and 5 the result is "ID=3
                // OR ID=5 ". The extra spaces do not affect DataTable expression parsing.
                filter = filter +
                        "ID=" + SNMP1Relations[i]["CommunityKey"] + " ";

                // " OR " is added after every term except the last, so the expression never ends
                // with a dangling operator.
                if (i < SNMP1Relations.Length - 1)
                {
                    filter = filter + " OR ";
                }
            }

            // Named "SNMP1" but holds all community rows linked to the device. It is added first,
            // so it sits at index 0 of the returned DataSet.
            DataTable resultSNMP1 = new DataTable("SNMP1");

            // With no relations the filter stays empty. DataTable.Select("") would return every
            // row, so an empty array is used instead.
            DataRow[] SNMP1Rows = filter == String.Empty ?
                new DataRow[0] : SNMP1Table.Select(filter);

            // Only these two columns are defined, so ImportRow copies the values whose column
            // names match and leaves out any other community table columns.
            resultSNMP1.Columns.Add("ID");
            resultSNMP1.Columns.Add("CommunityString");

            foreach (DataRow row in SNMP1Rows)
            {
                // ImportRow copies each row's values into this table, keeping the source table's
                // rows where they are.
                resultSNMP1.ImportRow(row);
            }

            DataTable SNMP3RelationsTable =
                mDataStoreManager.RetrieveSNMP3RelationsSet();
            DataTable SNMP3GroupsTable =
                mDataStoreManager.RetrieveSNMP3GroupsSet();
            DataTable SNMP3PrivateTable =
                mDataStoreManager.RetrieveSNMP3PrivateSet();
            // The helper returns the groups related to the device. The eight private data columns
            // are added to that table below.
            DataTable SNMP3Table = databaseHelper.
                GetSNMP3GroupByDeviceID(deviceID,
                                        SNMP3RelationsTable,
                                        SNMP3GroupsTable);

            // These columns are added with the default string type and start empty for every group
            // row.
            SNMP3Table.Columns.Add("UserName");
            SNMP3Table.Columns.Add("ContextName");
            SNMP3Table.Columns.Add("AuthenticationPassword");
            SNMP3Table.Columns.Add("AuthenticationType");
            SNMP3Table.Columns.Add("AuthenticationKey");
            SNMP3Table.Columns.Add("PrivatePassword");
            SNMP3Table.Columns.Add("PrivateType");
            SNMP3Table.Columns.Add("PrivateKey");

            // Fill the SNMP3 table with snmp3private data
            foreach (DataRow row in SNMP3Table.Rows)
            {
                // The group's set name is the key for finding its private data through the groups
                // and private tables.
                string CSName = (string)row["CredentialSetName"];
                DataRow[] privateDataArray =
                    databaseHelper.GetSNMP3PrivateData(CSName,
                                                       SNMP3GroupsTable,
                                                       SNMP3PrivateTable);
                // A group with no private data keeps null values in the eight added columns.
                if (privateDataArray.Length > 0)
                {
                    // Only the first private row is copied. The Private column names read here
                    // must exist in the private table for the indexer to succeed.
                    row["UserName"] = privateDataArray[0]["UserName"];
                    row["ContextName"] = privateDataArray[0]["ContextName"];
                    row["AuthenticationPassword"] = privateDataArray[0]["AuthenticationPassword"];
                    row["AuthenticationType"] = privateDataArray[0]["AuthenticationType"];
                    row["AuthenticationKey"] = privateDataArray[0]["AuthenticationKey"];
                    row["PrivatePassword"] = privateDataArray[0]["PrivatePassword"];
                    row["PrivateType"] = privateDataArray[0]["PrivateType"];
                    row["PrivateKey"] = privateDataArray[0]["PrivateKey"];
                }
            }

            dataSet.Tables.Add(resultSNMP1);
            // Added second, so callers find the SNMPv3 groups at index 1 of the DataSet.
            dataSet.Tables.Add(SNMP3Table);

            return dataSet;
        }

        /// <summary>
        /// This method shows the User Interface in order to
        /// get the IP Network settings
        /// </summary>
        public bool ShowIPNetworkSettings(
                                            int delayBetweenPings,
                                            int pingsTransmittedPerNode,
                                            int pingTimeout,
                                            int packetTimeToLive,
                                            int packetTimeout,
                                            int queryAttempts,
                                            bool useDialupConnection,
                                            System.Collections.Generic.List<string> credentialNames,
                                            out string[] ipNetworkBrowserSettings)
        {
            // The settings values round-trip through the form. The credential tables are loaded so
            // that the form can create new credentials, and they are stored only in that case.
            DatabaseHelper databaseHelper = new DatabaseHelper();
            DataTable snmp2Table = mDataStoreManager.RetrieveCommunitySet();
            DataTable snmp3GroupTable = mDataStoreManager.RetrieveSNMP3GroupsSet();
            DataTable snmp3PrivateTable = mDataStoreManager.RetrieveSNMP3PrivateSet();
            DataTable devicesTable = mDataStoreManager.RetrieveIPSet();
            DataTable snmp2RelationTable = mDataStoreManager.RetrieveCommunityRelationsSet();
            DataTable snmp3RelationTable = mDataStoreManager.RetrieveSNMP3RelationsSet();

            // The form gets the helper and all six tables, so it can work with credentials in
            // place.
            IPNetworkBrowserSettingsForm iPNetworkBrowserSettingsForm
                = new IPNetworkBrowserSettingsForm(
                                                      databaseHelper,
                                                      snmp2Table,
                                                      snmp3GroupTable,
                                                      snmp3PrivateTable,
                                                      devicesTable,
                                                      snmp2RelationTable,
                                                      snmp3RelationTable);
            // The caller's current settings seed the form, and the form's possibly edited values
            // are read back after OK.
            iPNetworkBrowserSettingsForm.DelayBetweenPings = delayBetweenPings;
            iPNetworkBrowserSettingsForm.PingsTransmittedPerNode = pingsTransmittedPerNode;
            iPNetworkBrowserSettingsForm.PingTimeout       = pingTimeout;
            iPNetworkBrowserSettingsForm.PacketTimeToLive  = packetTimeToLive;
            iPNetworkBrowserSettingsForm.PacketTimeout     = packetTimeout;
            iPNetworkBrowserSettingsForm.QueryAttempts     = queryAttempts;
            iPNetworkBrowserSettingsForm.UseDialupConnection = useDialupConnection;
            iPNetworkBrowserSettingsForm.CredentialNames   = credentialNames;
            iPNetworkBrowserSettingsForm.ShowDialog();

            // Only OK builds the out array. Any other result sets it to null and returns false.
            if (iPNetworkBrowserSettingsForm.DialogResult == DialogResult.OK)
            {
                // Reads the values back from the form rather than from the parameters, so the
                // user's edits are what reach the array.
                ipNetworkBrowserSettings = BuildIPNetworkBrowserSettings(
                                                                    iPNetworkBrowserSettingsForm.DelayBetweenPings,
                                                                    iPNetworkBrowserSettingsForm.PingsTransmittedPerNode,
                                                                    iPNetworkBrowserSettingsForm.PingTimeout,
                                                                    iPNetworkBrowserSettingsForm.PacketTimeToLive,
                                                                    iPNetworkBrowserSettingsForm.PacketTimeout,
                                                                    iPNetworkBrowserSettingsForm.QueryAttempts,
                                                                    iPNetworkBrowserSettingsForm.UseDialupConnection,
                                                                    iPNetworkBrowserSettingsForm.CredentialNames);
                // Tables are encrypted and written only when the form reports new credentials.
                // Otherwise any in-memory changes are dropped.
                if (iPNetworkBrowserSettingsForm.NewCredentialsPresent)
                {
                    SNMP2Model snmp2Model = new SNMP2Model(devicesTable, snmp2Table, snmp2RelationTable);
                    SNMP3Model snmp3Model = new SNMP3Model(devicesTable, snmp3GroupTable, snmp3PrivateTable, snmp3RelationTable);

                    // Encrypt the data before save it back to the database...
                    snmp3Model.CryptData();

                    mDataStoreManager.ForceAllTablesStore(
                                                          devicesTable,
                                                          snmp2Table,
                                                          snmp2RelationTable,
                                                          snmp3GroupTable,
                                                          snmp3PrivateTable,
                                                          snmp3RelationTable);
                }
                // True tells the caller that the out array holds valid settings.
                return true;
            }
            // An out parameter must be assigned on every path, so non-OK results give null
            // together with false.
            ipNetworkBrowserSettings = null;
            return false;
        }

        /// <summary>
        /// This method shows the User Interface in order to
        /// get the IP Address Management settings
        /// </summary>
        public bool ShowIPAddressManagementSettings(
                                            bool enableSNMPDiscovery,
                                            System.Collections.Generic.List<string> credentialNames,
                                            int numberOfPingsPerAddress,
                                            int delayBetweenPings,
                                            int pingTimeout,
                                            bool enableAutopublishToTheWeb,
                                            out string[] ipAddressManagementSettings,
                                            string autoPublishPath,
                                            int autoPublishPeriod,
                                            bool publishAllIpAddresses)
        {
            // Same pattern as ShowIPNetworkSettings: the form is seeded from the parameters, the
            // values are read back after OK, and the credential tables are stored only if the form
            // created new credentials.
            DatabaseHelper databaseHelper = new DatabaseHelper();
            DataTable devicesTable        = mDataStoreManager.RetrieveIPSet();
            DataTable snmp2Table          = mDataStoreManager.RetrieveCommunitySet();
            DataTable snmp3GroupTable     = mDataStoreManager.RetrieveSNMP3GroupsSet();
            DataTable snmp3PrivateTable   = mDataStoreManager.RetrieveSNMP3PrivateSet();
            DataTable snmp2RelationTable  = mDataStoreManager.RetrieveCommunityRelationsSet();
            DataTable snmp3RelationTable  = mDataStoreManager.RetrieveSNMP3RelationsSet();

            // This form takes the helper as its last argument, unlike the network browser form,
            // which takes it first.
            IPAddressManagementSettingsForm iPAMSF = new IPAddressManagementSettingsForm(
                                                              devicesTable,
                                                              snmp2Table,
                                                              snmp3GroupTable,
                                                              snmp3PrivateTable,
                                                              snmp2RelationTable,
                                                              snmp3RelationTable,
                                                              databaseHelper);
            // Each parameter seeds a form property, and the matching property is read back after
            // OK.
            iPAMSF.EnableSNMPDiscovery = enableSNMPDiscovery;
            iPAMSF.NumberOfPingsPerAddress = numberOfPingsPerAddress;
            iPAMSF.DelayBetweenPings = delayBetweenPings;
            iPAMSF.PingTimeout = pingTimeout;
            iPAMSF.EnableAutopublishToTheWeb = enableAutopublishToTheWeb;
            iPAMSF.CredentialNames = credentialNames;
            iPAMSF.AutoPublishPath = autoPublishPath;
            iPAMSF.AutoPublishPeriod = autoPublishPeriod;
            iPAMSF.PublishAllIpAddresses = publishAllIpAddresses;
            // Modal. The form may add credentials to the loaded tables while it is open.
            iPAMSF.ShowDialog();

            if (iPAMSF.DialogResult == DialogResult.OK)
            {
                // The argument order here does not match the array order. The builder places the
                // eight fixed settings first and appends the credential names at the end.
                ipAddressManagementSettings = BuildIPAddressManagementSettings(
                                                                    iPAMSF.EnableSNMPDiscovery,
                                                                    iPAMSF.CredentialNames,
                                                                    iPAMSF.NumberOfPingsPerAddress,
                                                                    iPAMSF.DelayBetweenPings,
                                                                    iPAMSF.PingTimeout,
                                                                    iPAMSF.EnableAutopublishToTheWeb,
                                                                    iPAMSF.AutoPublishPath,
                                                                    iPAMSF.AutoPublishPeriod,
                                                                    iPAMSF.PublishAllIpAddresses);
                // Storing is gated on new credentials, so plain settings changes never touch the
                // database.
                if (iPAMSF.NewCredentialsPresent)
                {
                    SNMP2Model snmp2Model = new SNMP2Model(devicesTable,
                                                           snmp2Table,
                                                           snmp2RelationTable);

                    SNMP3Model snmp3Model = new SNMP3Model(devicesTable,
                                                           snmp3GroupTable, snmp3PrivateTable,
                                                           snmp3RelationTable);

                    // Encrypt the data before save it back to the database...
                    snmp3Model.CryptData();

                    mDataStoreManager.ForceAllTablesStore(devicesTable,
                                                          snmp2Table,
                                                          snmp2RelationTable,
                                                          snmp3GroupTable,
                                                          snmp3PrivateTable,
                                                          snmp3RelationTable);
                }
                // True only after OK, with the out array filled.
                return true;
            }
            // Non-OK closes the dialog without storing and gives the caller null.
            ipAddressManagementSettings = null;
            return false;
        }

        /// <summary>
        /// This method shows the User Interface in order to
        /// get the TraceRoute settings
        /// </summary>
        public bool ShowTraceRouteSettings(
                                                bool enableSNMPDiscovery,
                                                System.Collections.Generic.List<string> credentialNames,
                                                int icmpTimeout,
                                                int snmpTimeout,
                                                int snmpRetries,
                                                int maximumNumberOfHops,
                                                bool playSoundsDuringTrace,
                                                int cacheDNSInformationForNDays,
                                                System.Collections.Generic.List<string> availableFields,
                                                System.Collections.Generic.List<string> selectedFields,
                                                out string[] traceRouteSettings,
                                                string traceRouteDBConnectionString,
                                                string traceRouteClearDnsCacheSqlCommand,
                                                string traceRouteClearTraceCacheSqlCommand)
        {
            // Same pattern as the other settings dialogs, plus the trace route connection string
            // and cache clearing commands, which are handed to the form for its own use.
            DatabaseHelper databaseHelper = new DatabaseHelper();
            DataTable devicesTable        = mDataStoreManager.RetrieveIPSet();
            DataTable snmp2Table          = mDataStoreManager.RetrieveCommunitySet();
            DataTable snmp3GroupTable     = mDataStoreManager.RetrieveSNMP3GroupsSet();
            DataTable snmp3PrivateTable   = mDataStoreManager.RetrieveSNMP3PrivateSet();
            DataTable snmp2RelationTable  = mDataStoreManager.RetrieveCommunityRelationsSet();
            DataTable snmp3RelationTable  = mDataStoreManager.RetrieveSNMP3RelationsSet();

            // The three trailing strings go only to the form. This class never runs them itself.
            TraceRouteSettingsForm traceRouteSettingsForm = new TraceRouteSettingsForm(
                                                                    databaseHelper,
                                                                    devicesTable,
                                                                    snmp2Table,
                                                                    snmp3GroupTable,
                                                                    snmp3PrivateTable,
                                                                    snmp2RelationTable,
                                                                    snmp3RelationTable,
                                                                    traceRouteDBConnectionString,
                                                                    traceRouteClearDnsCacheSqlCommand,
                                                                    traceRouteClearTraceCacheSqlCommand);
            // Both field lists and the credential names seed the form and are read back from it
            // after OK.
            traceRouteSettingsForm.EnableSNMPDiscovery = enableSNMPDiscovery;
            traceRouteSettingsForm.CredentialNames = credentialNames;
            traceRouteSettingsForm.ICMPTimeout = icmpTimeout;
            traceRouteSettingsForm.SNMPTimeout = snmpTimeout;
            traceRouteSettingsForm.SNMPRetries = snmpRetries;
            traceRouteSettingsForm.MaximumNumberOfHops = maximumNumberOfHops;
            traceRouteSettingsForm.PlaySoundsDuringTrace = playSoundsDuringTrace;
            traceRouteSettingsForm.CacheDNSInformationForNDays = cacheDNSInformationForNDays;
            traceRouteSettingsForm.AvailableFields = availableFields;
            traceRouteSettingsForm.SelectedFields = selectedFields;
            // Modal. The user may change settings, fields and credentials.
            traceRouteSettingsForm.ShowDialog();

            // Only OK produces the out array. Any other result returns null and false.
            if (traceRouteSettingsForm.DialogResult == DialogResult.OK)
            {
                // Passes the credentials, then the selected fields, then the available fields.
                // BuildTraceRouteSettings writes the three lists in that order, each one preceded
                // by its count.
                traceRouteSettings = BuildTraceRouteSettings(
                                                                    traceRouteSettingsForm.EnableSNMPDiscovery,
                                                                    traceRouteSettingsForm.ICMPTimeout,
                                                                    traceRouteSettingsForm.SNMPTimeout,
                                                                    traceRouteSettingsForm.SNMPRetries,
                                                                    traceRouteSettingsForm.MaximumNumberOfHops,
                                                                    traceRouteSettingsForm.PlaySoundsDuringTrace,
                                                                    traceRouteSettingsForm.CacheDNSInformationForNDays,
                                                                    traceRouteSettingsForm.CredentialNames,
                                                                    traceRouteSettingsForm.SelectedFields,
                                                                    traceRouteSettingsForm.AvailableFields);

                // New credentials created in the form are encrypted and stored. Otherwise the
                // tables are left in memory and discarded.
                if (traceRouteSettingsForm.NewCredentialsPresent)
                {
                    SNMP2Model snmp2Model = new SNMP2Model(devicesTable,
                                                           snmp2Table,
                                                           snmp2RelationTable);

                    SNMP3Model snmp3Model = new SNMP3Model(devicesTable,
                                                           snmp3GroupTable, snmp3PrivateTable,
                                                           snmp3RelationTable);

                    // Encrypt the data before save it back to the database...
                    snmp3Model.CryptData();

                    mDataStoreManager.ForceAllTablesStore(devicesTable,
                                                          snmp2Table,
                                                          snmp2RelationTable,
                                                          snmp3GroupTable,
                                                          snmp3PrivateTable,
                                                          snmp3RelationTable);
                }
                // True with the out array filled.
                return true;
            }
            // Non-OK: null out value and false.
            traceRouteSettings = null;
            return false;
        }

        /// <summary>
        /// This method is a copy of the existing
        /// ShowNetworkPerformanceMonitorWizard method but dedicated to the
        /// SNMP Real Time Graph's new "Monitor new SNMP MIB variable" screen.
        /// This method shows the User Interface in order to
        /// get the new credentials that the user composed.
        /// </summary>
        public bool ShowSNMPRealTimeGraphWizard(out string[] snmpRealTimeGraphSettings)
        {
            // Set first so the out parameter is assigned on the early false returns below.
            snmpRealTimeGraphSettings = null;
            DataTable ipTable = null;
            DataTable communityTable = null;
            DataTable communityRelationsTable = null;
            DataTable snmp3GroupsTable = null;
            DataTable snmp3PrivateTable = null;
            DataTable snmp3RelationsTable = null;

            // All six tables must load. Any failure returns false and leaves the out value null.
            try
            {
                ipTable = this.RetrieveIPSet();
                communityTable = this.RetrieveCommunitySet();
                communityRelationsTable = this.RetrieveCommunityRelationsSet();
                snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
                snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();
                snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            }
            catch (Exception e)
            {
                return false;
            }

            // Open the SNMP credentials form...
            AddNewSnmpMibVariableForm form = new AddNewSnmpMibVariableForm(
                    ipTable, communityTable, communityRelationsTable,
                                    snmp3GroupsTable, snmp3PrivateTable, snmp3RelationsTable);

            // Modal. The form edits the six tables in place.
            DialogResult dialogResult = form.ShowDialog();

            // Cancel reverts all tables and returns false with a null out value.
            if (dialogResult == DialogResult.Cancel)
            {
                // Close the data tables...
                ipTable.RejectChanges();
                communityTable.RejectChanges();
                communityRelationsTable.RejectChanges();
                snmp3GroupsTable.RejectChanges();
                snmp3PrivateTable.RejectChanges();
                snmp3RelationsTable.RejectChanges();

                return false;
            }

            // Read as properties after the dialog closes. Only the version, device, community and
            // set name are used.
            SNMPVersionType version = form.SNMPVersion;
            string deviceName = form.DeviceName;
            string communityString = form.CommunityString;
            string snmp3CredentialName = form.SNMPv3CredentialSetName;

            SNMP2Model snmp2Model = new SNMP2Model(ipTable,
                                   communityTable, communityRelationsTable);

            SNMP3Model snmp3Model = new SNMP3Model(ipTable,
                                   snmp3GroupsTable, snmp3PrivateTable,
                                   snmp3RelationsTable);

            // Nothing is built here. The switch only reverts the chosen version's tables when the
            // dialog returns Ignore, and other versions skip it.
            switch (version)
            {
                case SNMPVersionType.SNMP1:
                case SNMPVersionType.SNMP2:
                    // Cancel the changes for SNMP1/SNMP2
                    if (dialogResult == DialogResult.Ignore)
                    {
                        communityTable.RejectChanges();
                        communityRelationsTable.RejectChanges();
                    }
                    break;

                case SNMPVersionType.SNMP3:
                    // Cancel the changes for SNMP3
                    if (dialogResult == DialogResult.Ignore)
                    {
                        snmp3GroupsTable.RejectChanges();
                        snmp3PrivateTable.RejectChanges();
                        snmp3RelationsTable.RejectChanges();
                    }
                    break;
            }

            // Encrypt the data before save it back to the database...
            snmp3Model.CryptData();

            // Runs for every non-Cancel result, including Ignore, with all six tables.
            mDataStoreManager.ForceAllTablesStore(ipTable,
                                                  communityTable,
                                                  communityRelationsTable,
                                                  snmp3GroupsTable,
                                                  snmp3PrivateTable,
                                                  snmp3RelationsTable);

            // Three entries: the version's integer value as text, the device name as typed, then
            // the set name for SNMP3 or the community string otherwise. For example, SNMP2 on
            // device D with community C gives {v, "D", "C"}, where v is SNMP2's enum value.
            snmpRealTimeGraphSettings = new string[] { ((int)version).ToString(), deviceName,
                version == SNMPVersionType.SNMP3 ? snmp3CredentialName : communityString };
            return true;
        }

        /// <summary>
        /// Analyze the credentials in order to return the list of values.
        /// </summary>
        /// <returns>string[]</returns>
        private string[] BuildIPNetworkBrowserSettings(
                                        int delayBetweenPings,
                                        int pingsTransmittedPerNode,
                                        int pingTimeout,
                                        int packetTimeToLive,
                                        int packetTimeout,
                                        int queryAttempts,
                                        bool useDialupConnection,
                                        System.Collections.Generic.List<string> credentialNames)
        {
            //
            // The schema is:
            //   ip network browser settings (length = 7)
            //   credentials (length = credentialNames.Count)
            //
            string[] ipNetworkBrowserSettings
                = new string[7 + credentialNames.Count];

            // Seven fixed settings at indices 0 to 6, each turned into text. Booleans become
            // "True" or "False". credentialNames must not be null, since its Count sizes the
            // array.
            ipNetworkBrowserSettings[0] = System.Convert.ToString(delayBetweenPings);
            ipNetworkBrowserSettings[1] = System.Convert.ToString(pingsTransmittedPerNode);
            ipNetworkBrowserSettings[2] = System.Convert.ToString(pingTimeout);
            ipNetworkBrowserSettings[3] = System.Convert.ToString(packetTimeToLive);
            ipNetworkBrowserSettings[4] = System.Convert.ToString(packetTimeout);
            ipNetworkBrowserSettings[5] = System.Convert.ToString(queryAttempts);
            ipNetworkBrowserSettings[6] = System.Convert.ToString(useDialupConnection);

            //
            // Add credentials
            //
            int index = 7;
            // Names follow at index 7 onward. With two names, the array has 9 entries and the
            // names sit at [7] and [8].
            foreach (string credentialName in credentialNames)
            {
                ipNetworkBrowserSettings[index] = credentialName;
                index++;
            }

            // Length is always 7 plus the number of credential names.
            return ipNetworkBrowserSettings;
        }

        /// <summary>
        /// Analyze the credentials in order to return the list of values.
        /// </summary>
        /// <returns>string[]</returns>
        private string[] BuildIPAddressManagementSettings(
                                            bool enableSNMPDiscovery,
                                            System.Collections.Generic.List<string> credentialNames,
                                            int numberOfPingsPerAddress,
                                            int delayBetweenPings,
                                            int pingTimeout,
                                            bool enableAutopublishToTheWeb,
                                            string autoPublishPath,
                                            int autoPublishPeriod,
                                            bool publishAllIpAddresses)
        {
            //
            // The schema is:
            //   ip address management settings (length = 8)
            //   credentials (length = credentialNames.Count)
            //
            string[] ipAddressManagementSettings
                = new string[8 + credentialNames.Count];

            // Eight fixed settings at indices 0 to 7. The credential names come second in the
            // parameter list but are appended after these.
            ipAddressManagementSettings[0] = System.Convert.ToString(enableSNMPDiscovery);
            ipAddressManagementSettings[1] = System.Convert.ToString(numberOfPingsPerAddress);
            ipAddressManagementSettings[2] = System.Convert.ToString(delayBetweenPings);
            ipAddressManagementSettings[3] = System.Convert.ToString(pingTimeout);
            ipAddressManagementSettings[4] = System.Convert.ToString(enableAutopublishToTheWeb);
            // The path is stored as given, so a null path leaves a null entry in slot 5.
            ipAddressManagementSettings[5] = autoPublishPath;
            ipAddressManagementSettings[6] = System.Convert.ToString(autoPublishPeriod);
            ipAddressManagementSettings[7] = System.Convert.ToString(publishAllIpAddresses);

            //
            // Add credentials
            //
            int index = 8;
            // With three names the array has 11 entries, and the names sit at [8] to [10].
            foreach (string credentialName in credentialNames)
            {
                ipAddressManagementSettings[index] = credentialName;
                index++;
            }

            // Length is always 8 plus the number of credential names.
            return ipAddressManagementSettings;
        }

        /// <summary>
        /// Analyze the credentials in order to return the list of values.
        /// </summary>
        /// <returns>string[]</returns>
        private string[] BuildTraceRouteSettings(
                                                bool enableSNMPDiscovery,
                                                int icmpTimeout,
                                                int snmpTimeout,
                                                int snmpRetries,
                                                int maximumNumberOfHops,
                                                bool playSoundsDuringTrace,
                                                int cacheDNSInformationForNDays,
                                                System.Collections.Generic.List<string> credentialNames,
                                                System.Collections.Generic.List<string> selectedFields,
                                                System.Collections.Generic.List<string> availableFields)
        {
            //
            // The schema is:
            //   trace route settings (length = 7)
            //   credentials, selected fields and available fields,
            //   each preceded by its count
            //
            string[] traceRouteSettings
                = new string[10 + credentialNames.Count + selectedFields.Count + availableFields.Count];

            // Seven fixed entries at indices 0 to 6. The remaining 3 of the 10 base slots hold the
            // counts written by FillVariableLengthSettings.
            traceRouteSettings[0] = System.Convert.ToString(enableSNMPDiscovery);
            traceRouteSettings[1] = System.Convert.ToString(icmpTimeout);
            traceRouteSettings[2] = System.Convert.ToString(snmpTimeout);
            traceRouteSettings[3] = System.Convert.ToString(snmpRetries);
            traceRouteSettings[4] = System.Convert.ToString(maximumNumberOfHops);
            traceRouteSettings[5] = System.Convert.ToString(playSoundsDuringTrace);
            traceRouteSettings[6] = System.Convert.ToString(cacheDNSInformationForNDays);

            // The variable-length sections start right after the seven fixed settings.
            int index = 7;

            // The three calls share one index, so each list starts where the previous one ended.
            // For example, 2 credentials, 1 selected field and 3 available fields give 16 entries:
            // [7]="2", [8..9] names, [10]="1", [11] field, [12]="3", [13..15].
            FillVariableLengthSettings(ref index, ref traceRouteSettings, credentialNames);
            FillVariableLengthSettings(ref index, ref traceRouteSettings, selectedFields);
            FillVariableLengthSettings(ref index, ref traceRouteSettings, availableFields);

            // A reader must walk the array using the counts, since the list lengths are not fixed.
            return traceRouteSettings;
        }

        /// <summary>
        /// Writes one count-prefixed section: the list's count, then its items, advancing the
        /// shared index past them. The caller must size the array to fit every count and item, or
        /// an index will run past its end.
        /// </summary>
        private void FillVariableLengthSettings(
                                                    ref int pointer,
                                                    ref string[] arrayToFill,
                                                    System.Collections.Generic.List<string> variableLengthSettings)
        {
            // The count goes first, so a reader knows how many following entries belong to this
            // list. An empty list still writes "0".
            arrayToFill[pointer++] = System.Convert.ToString(variableLengthSettings.Count);
            foreach (string setting in variableLengthSettings)
            {
                // Post-increment leaves pointer on the first free slot, ready for the next
                // section.
                arrayToFill[pointer++] = setting;
            }
        }

        /// <summary>
        /// This method shows the Bandwidth Gauge Wizard in order to get the
        /// settings and returns them back to the caller of this function.
        /// </summary>
        public string[] ShowBandwidthGaugeCredentials(int ownerHandle,
                                int timeout, int retries, int defaultPollInterval)

        {
            // Stays null on a failed load or Cancel. Otherwise it holds the version, the
            // credentials and the selected interface, appended in that order.
            string[] bandwidthGaugeSettings = null;

            DataTable ipTable = null;
            DataTable communityTable = null;
            DataTable communityRelationsTable = null;
            DataTable snmp3GroupsTable = null;
            DataTable snmp3PrivateTable = null;
            DataTable snmp3RelationsTable = null;

            // All six tables load in one try block. Any failure returns null before the wizard is
            // built.
            try
            {
                ipTable = this.RetrieveIPSet();
                communityTable = this.RetrieveCommunitySet();
                communityRelationsTable = this.RetrieveCommunityRelationsSet();
                snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
                snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();
                snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            }
            catch (Exception e)
            {
                return null;
            }

            // Open the Bandwidth Gauge Wizard form...
            BandwidthGaugeWizardForm form = new BandwidthGaugeWizardForm(
                    ipTable, communityTable, communityRelationsTable,
                    snmp3GroupsTable, snmp3PrivateTable,
                    snmp3RelationsTable, timeout, retries,
                    defaultPollInterval);

            // Turns the caller's window handle into a Form. ownerWindow is null when the handle
            // does not belong to a Form in this process.
            Form ownerWindow = System.Windows.Forms.
                Control.FromHandle(new System.IntPtr(ownerHandle)) as Form;

            // The dialog is shown with the owner window, or with null, as found above.
            DialogResult dialogResult = form.ShowDialog(ownerWindow);

            // Cancel reverts all six tables and returns null.
            if (dialogResult == DialogResult.Cancel)
            {
                // Close the data tables...
                ipTable.RejectChanges();
                communityTable.RejectChanges();
                communityRelationsTable.RejectChanges();
                snmp3GroupsTable.RejectChanges();
                snmp3PrivateTable.RejectChanges();
                snmp3RelationsTable.RejectChanges();

                return bandwidthGaugeSettings;
            }

            // Everything is read through getter methods after the wizard closes, including the
            // full private data object for SNMP3.
            SNMPVersionType version = form.GetSNMPVersion();
            string deviceName = form.GetDeviceName();
            string communityString = form.GetCommunityString();
            string snmp3CredentialName =
                form.GetSNMP3CredentialsGroupName();
            SNMP3PrivateData snmp3PrivateData =
                form.GetSNMP3CredentialsSet();

            // Appended last to the result, so it must not be null.
            string[] selectedInterface = form.GetSelectedInterfase();

            SNMP2Model snmp2Model = new SNMP2Model(ipTable,
                                   communityTable, communityRelationsTable);

            SNMP3Model snmp3Model = new SNMP3Model(ipTable,
                                   snmp3GroupsTable, snmp3PrivateTable,
                                   snmp3RelationsTable);

            // A one-slot array holding null. It is used if the version matches neither case, and
            // then adds a single null entry to the result.
            string[] credentials = new string[1];

            switch (version)
            {
                case SNMPVersionType.SNMP1:
                case SNMPVersionType.SNMP2:
                    // Two entries: device name and community string, both as chosen in the wizard.
                    credentials = new string[] {
                                            deviceName,
                                            communityString};
                    break;

                case SNMPVersionType.SNMP3:
                    // Ten entries in this order: device, set, context, user name, auth password,
                    // auth type, auth key, privacy password, privacy type, privacy key. This
                    // differs from the order used by JoinSNMP3CredentialsResults. The enum types
                    // become their member names, such as "SHA1".
                    credentials = new string[] {
                                            deviceName,
                                            snmp3CredentialName,
                                            snmp3PrivateData.ContextName,
                                            snmp3PrivateData.UserName,
                                            snmp3PrivateData.AuthenticationPassword,
                                            snmp3PrivateData.AuthenticationType.ToString(),
                                            snmp3PrivateData.AuthenticationKey,
                                            snmp3PrivateData.PrivacyPassword,
                                            snmp3PrivateData.PrivacyType.ToString(),
                                            snmp3PrivateData.PrivacyKey
                                            };
                    break;
            }

            // Encrypt the data before save it back to the database...
            snmp3Model.CryptData();

            // The write depends on the form's flag. Encryption above runs either way.
            if (form.ShouldStoreCredentials)
            {
                mDataStoreManager.ForceAllTablesStore(ipTable,
                                                      communityTable,
                                                      communityRelationsTable,
                                                      snmp3GroupsTable,
                                                      snmp3PrivateTable,
                                                      snmp3RelationsTable);
            }

            // Starts with one entry, the version's integer value as text. The two calls below
            // append the credentials and then the interface.
            bandwidthGaugeSettings = new string[] { ((int)version).ToString() };

            // For example, SNMP2 with device D, community C and a two-entry interface array gives
            // {v, "D", "C", i0, i1}.
            ResizeAndPopulateArray(ref bandwidthGaugeSettings, credentials);
            ResizeAndPopulateArray(ref bandwidthGaugeSettings, selectedInterface);

            return bandwidthGaugeSettings;
        }

        /// <summary>
        /// Used by ShowBandwidthGaugeCredentials only.
        /// </summary>
        private void ResizeAndPopulateArray(
            ref string[] destArray, string[] sourceArray)
        {
            // j is the original length, which is where copying starts in the enlarged array.
            int j = destArray.Length;
            // Array.Resize creates a new array and copies the old entries into it. The ref
            // parameter is what lets the caller see the new array. A null sourceArray throws here
            // at .Length.
            Array.Resize<string>(ref destArray, destArray.Length + sourceArray.Length);
            for (int i = j; i < destArray.Length; i++)
            {
                // Source entries land after the old ones. With a destination of length 1 and a
                // source of length 2, positions 1 and 2 receive source[0] and source[1].
                destArray[i] = sourceArray[i - j];
            }
        }

        /// <summary>
        /// This method return the last device used
        /// </summary>
        /// <returns>string[]</returns>
        public string[] GetLastDeviceWithCredentials()
        {
            // Null unless the remembered version is SNMP1, 2 or 3 and the remembered device or set
            // still resolves in the loaded tables.
            string[] devicesCredentials = null;

            DataTable ipTable = null;
            DataTable communityTable = null;
            DataTable communityRelationsTable = null;
            DataTable snmp3GroupsTable = null;
            DataTable snmp3PrivateTable = null;
            DataTable snmp3RelationsTable = null;

            // Loads the same six tables as the dialogs. Only the device, group and private tables
            // are read below, and nothing is stored.
            try
            {
                ipTable = this.RetrieveIPSet();
                communityTable = this.RetrieveCommunitySet();
                communityRelationsTable = RetrieveCommunityRelationsSet();

                snmp3GroupsTable = this.RetrieveSNMP3GroupsSet();
                snmp3PrivateTable = this.RetrieveSNMP3PrivateSet();
                snmp3RelationsTable = this.RetrieveSNMP3RelationsSet();
            }
            catch (Exception e)
            {
                return null;
            }

            // Get last values
            DeviceAndCredentialsRecentlies lastValues =
                new DeviceAndCredentialsRecentlies();
            // Retrieve fills the remembered device, version, community and set name used in the
            // switch below.
            lastValues.Retrieve();

            // Uses the non-wizard builders, so the result has two slots for SNMP1 and SNMP2 or ten
            // for SNMP3, in the same layouts ShowSNMPCredentials returns.
            switch (lastValues.LastSNMPVersion)
            {
                case SNMPVersionType.SNMP1:
                case SNMPVersionType.SNMP2:
                    // The remembered community string is returned as stored, paired with the
                    // device as resolved against the current device table.
                    devicesCredentials =
                        this.BuildCommunityStringCredentials(
                            lastValues.LastDevice,
                            ipTable,
                            lastValues.LastCommunity,
                            communityTable
                            );

                    break;

                case SNMPVersionType.SNMP3:
                    // The remembered set name must still match a group with a private row.
                    // Otherwise the builder returns null.
                    devicesCredentials =
                        this.BuildSNMP3CredentialsSet(lastValues.LastDevice,
                            ipTable,
                            lastValues.LastSNMP3CredentialSet,
                            snmp3GroupsTable,
                            snmp3PrivateTable);
                    break;
            }
            // No dialog is shown and no table is written. This only rebuilds the last used
            // credentials from current data.
            return devicesCredentials;
        }
    }
}
