/*
 * Drives CredentialManager through its public calls against the credential store. Every dialog a
 * call opens is answered by a handler queued beforehand with When, in the order the dialogs
 * appear. The tests check both the returned string arrays and the raw rows read with Stored.
 * Community strings sit in CommunityStrings as plain text shared between devices, while SNMP3
 * secrets are DES-encrypted at rest and decrypted on the way out. Each test gets a new manager
 * instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CredentialSetManager.CryptoModule;
using CredentialSetManager.Forms;
using CredentialSetManager.Helpers;
using Xunit;

namespace CredentialSetManager.Tests
{
    /// <summary>
    /// Tests of CredentialManager's public methods, called as the analyzer calls them, with the dialogs driven.
    /// </summary>
    public class CredentialManagerTests : DialogDriver
    {
        /// <summary>
        /// The eight private values in the order StoreSNMP3Credentials takes them after device and
        /// set name, which is also the order GetSNMP3PrivateData gives back. The Show methods
        /// return the same values in a different order.
        /// </summary>
        private static readonly string[] PrivateData = { "user", "ctx", "authpass", "SHA1", "authkey", "privpass", "AES", "privkey" };
        private readonly CredentialManager mManager = new CredentialManager();

        [Fact]
        public void StoreSNMP2CredentialsKeepsDevicesAndPlainCommunities()
        {
            Assert.True(mManager.StoreSNMP2Credentials("10.0.0.1", "public"));
            Assert.True(mManager.StoreSNMP2Credentials("router", "private"));
            Assert.True(mManager.StoreSNMP2Credentials("10.0.0.1", "private"));
            // Storing a device and community pair that is already present returns false. A known
            // community on a new device, or a new community on a known device, returns true.
            Assert.False(mManager.StoreSNMP2Credentials("10.0.0.1", "public"));

            Assert.Equal(new[] { "router", "10.0.0.1", null, null, null }, mManager.GetTop5Devices());
            Assert.Equal(new[] { "public", "private" }, NotNull(mManager.GetCommunityByDevice("10.0.0.1")));
            // Each community is stored once in plain text, even though two devices use private.
            Assert.Equal(new[] { "public", "private" }, Stored("select CommunityString from CommunityStrings"));
        }

        [Fact]
        public void StoreSNMP3CredentialsKeepsSecretsEncryptedAtRestAndReadsThemBackPlain()
        {
            var credentials = new List<string> { "10.0.0.2", "lab" };
            credentials.AddRange(PrivateData);
            Assert.True(mManager.StoreSNMP3Credentials(credentials.ToArray()));

            Assert.Equal(new[] { "lab" }, NotNull(mManager.GetSNMP3CredentialsByDevice("10.0.0.2")));
            Assert.Equal(PrivateData, mManager.GetSNMP3PrivateData("lab"));
            // The stored value is the DES ciphertext made with the shared key and vector, so what
            // sits at rest differs from the plain password read back above.
            Assert.Equal(new[] { CryptoServices.DESEncrypt("privpass", DESKeys.key, DESKeys.vector) },
                Stored("select PrivatePassword from CredentialsSet"));

            credentials[0] = "10.0.0.9";
            credentials[1] = "lab2";
            // A non-ASCII privacy password must survive encryption and decryption unchanged. Index
            // 5 of the returned private data holds it.
            credentials[7] = "pr\u00efvp\u00e4ss";
            Assert.True(mManager.StoreSNMP3Credentials(credentials.ToArray()));
            Assert.Equal("pr\u00efvp\u00e4ss", mManager.GetSNMP3PrivateData("lab2")[5]);
        }

        [Fact]
        public void ShowSNMPCredentialsAddsADeviceWithANewSNMP3SetAndRemembersIt()
        {
            // Title becomes the dialog caption. Choosing version 3 in the first dialog makes the
            // manager open AddPrivateData next, so both handlers are queued before the call.
            mManager.Title = "Add device";
            mManager.DeviceDescription = "Router:";
            When<DeviceAndCredentialsForm>(f =>
            {
                Assert.Equal("Add device", f.Text);
                Fill(f, "10.0.0.3", 3, "lab");
            });
            When<AddPrivateData>(FillPrivateData);

            // Here the private values come back in a different order from PrivateData: user,
            // authpass, ctx, SHA1, AES, authkey, privkey, privpass, after device and set name.
            Assert.Equal(new[] { "10.0.0.3", "lab", "user", "authpass", "ctx", "SHA1", "AES", "authkey", "privkey", "privpass" },
                mManager.ShowSNMPCredentials());
            Assert.Equal(PrivateData, mManager.GetSNMP3PrivateData("lab"));
            Assert.Equal(new[] { CryptoServices.DESEncrypt("authkey", DESKeys.key, DESKeys.vector) },
                Stored("select AuthenticationKey from CredentialsSet"));
            // The last device shown is remembered with its credentials and handed back in the same
            // order.
            Assert.Equal(new[] { "10.0.0.3", "lab", "user", "authpass", "ctx", "SHA1", "AES", "authkey", "privkey", "privpass" },
                mManager.GetLastDeviceWithCredentials());
        }

        [Fact]
        public void ShowModifiableSNMPCredentialsChangesTheCommunityOfTheDevice()
        {
            mManager.StoreSNMP2Credentials("10.0.0.1", "public");
            When<DeviceAndCredentialsForm>(f =>
            {
                // In modify mode the device cannot be changed, the store option is hidden and the
                // current community is preselected.
                Assert.False(Get<ComboBox>(f, "mDeviceComboBox").Enabled);
                Assert.False(Get<CheckBox>(f, "mStoreCheckBox").Visible);
                Assert.Equal("public", Get<ComboBox>(f, "mCredentialComboBox").Text);
                Get<ComboBox>(f, "mCredentialComboBox").Text = "private";
                Press(f, "OK");
            });

            Assert.Equal(new[] { "10.0.0.1", "private" }, mManager.ShowModifiableSNMPCredentials("10.0.0.1", "public", 2));
            // Changing the community adds private to the device and keeps public.
            Assert.Equal(new[] { "public", "private" }, NotNull(mManager.GetCommunityByDevice("10.0.0.1")));
        }

        [Fact]
        public void ShowNetworkPerformanceMonitorWizardAddsNodesWithoutSNMPOrWithAnSNMP3Set()
        {
            When<AddNodeWizardForm>(f =>
            {
                // With no SNMP, the result is the device, an empty credential and the dynamic-IP
                // flag as text.
                Get<CheckBox>(f, "mDynamicIPCheckBox").Checked = true;
                Get<RadioButton>(f, "mNoSNMPRadioButton").Checked = true;
                Get<ComboBox>(f, "mDeviceComboBox").Text = "printer";
                Press(f, "OK");
            });
            Assert.Equal(new[] { "printer", "", "True" }, mManager.ShowNetworkPerformanceMonitorWizard());

            var credentials = new List<string> { "10.0.0.2", "lab" };
            credentials.AddRange(PrivateData);
            mManager.StoreSNMP3Credentials(credentials.ToArray());
            // An existing SNMP3 set chosen by name returns its full private data, followed by
            // False because the dynamic-IP box was left unchecked.
            When<AddNodeWizardForm>(f => Fill(f, "switch", 3, "lab"));
            Assert.Equal(new[] { "switch", "lab", "user", "authpass", "ctx", "SHA1", "AES", "authkey", "privkey", "privpass", "False" },
                mManager.ShowNetworkPerformanceMonitorWizard());
            // Devices added through the wizard join the same newest-first list as those stored
            // directly.
            Assert.Equal(new[] { "switch", "10.0.0.2", "printer", null, null }, mManager.GetTop5Devices());
            Assert.Equal(new[] { "lab" }, NotNull(mManager.GetSNMP3CredentialsByDevice("switch")));
        }

        [Fact]
        public void ShowSNMPRealTimeGraphWizardStoresTheCredentialsAndHandsThemBack()
        {
            When<AddNewSnmpMibVariableForm>(f => Fill(f, "10.0.0.4", 1, "public"));

            string[] settings;
            Assert.True(mManager.ShowSNMPRealTimeGraphWizard(out settings));
            // The settings are the version, the device and the community.
            Assert.Equal(new[] { "1", "10.0.0.4", "public" }, settings);
            Assert.Equal(new[] { "public" }, NotNull(mManager.GetCommunityByDevice("10.0.0.4")));

            Stored("create trigger full before insert on CommunityStrings begin select raise(abort, 'disk full'); end");
            When<AddNewSnmpMibVariableForm>(f => Fill(f, "10.0.0.5", 1, "private"));
            Assert.ThrowsAny<System.Exception>(() => mManager.ShowSNMPRealTimeGraphWizard(out settings));
            Assert.Equal(new[] { "10.0.0.4" }, Stored("select IP from Devices"));
        }

        [Fact]
        public void ShowAddSNMP3PrivateDataDialogReturnsTheDataOrEightEmptyStrings()
        {
            When<AddPrivateData>(FillPrivateData);
            // The filled dialog hands back the private data in PrivateData order.
            Assert.Equal(PrivateData, mManager.ShowAddSNMP3PrivateDataDialog());

            When<AddPrivateData>(f => Press(f, "Cancel"));
            // Cancel still yields an array of eight empty strings, not null.
            Assert.Equal(new string[8] { "", "", "", "", "", "", "", "" }, mManager.ShowAddSNMP3PrivateDataDialog());
        }

        [Fact]
        public void ShowCredentialsManagerAddsAssociatesAndRemovesCredentials()
        {
            mManager.StoreSNMP2Credentials("10.0.0.1", "public");
            When<CredentialsForm>(f =>
            {
                // The script picks the device, adds ops, ticks ops (index 1, after public at 0),
                // then selects public, removes it and confirms. Remove Credential deletes public
                // from the store, not just from the device.
                Get<ListBox>(f, "mDevicesListBox").SelectedIndex = 0;
                Get<TextBox>(f, "mNameTextBox").Text = "ops";
                Press(f, "Add Community");
                CheckedListBox credentials = Get<CheckedListBox>(f, "mCredentialsListBox");
                credentials.SetItemChecked(1, true);
                credentials.SelectedIndex = 0;
                Press(f, "Remove Credential");
                Press(f, "OK");
            });

            mManager.ShowCredentialsManager();
            Assert.Equal(new[] { "ops" }, NotNull(mManager.GetCommunityByDevice("10.0.0.1")));
            Assert.Equal(new[] { "ops" }, Stored("select CommunityString from CommunityStrings"));
        }

        [Fact]
        public void FindCredentialsByIPJoinsCommunitiesAndSNMP3SetsWithTheirPrivateData()
        {
            var credentials = new List<string> { "10.0.0.5", "lab" };
            credentials.AddRange(PrivateData);
            mManager.StoreSNMP3Credentials(credentials.ToArray());
            mManager.StoreSNMP2Credentials("10.0.0.5", "public");

            DataSet found = mManager.FindCredentialsByIP("10.0.0.5");
            // Communities arrive in the SNMP1 table. SNMP3 sets arrive in CredentialsSetName,
            // joined with their decrypted private data.
            Assert.Equal("public", found.Tables["SNMP1"].Rows[0]["CommunityString"]);
            DataRow set = found.Tables["CredentialsSetName"].Rows[0];
            Assert.Equal(new object[] { "lab", "user", "authpass", "privkey" },
                new[] { set["CredentialSetName"], set["UserName"], set["AuthenticationPassword"], set["PrivateKey"] });
        }

        [Fact]
        public void ShowBandwidthGaugeCredentialsDiscoversTheInterfacesAndTheChosenOnesSpeed()
        {
            When<BandwidthGaugeWizardForm>(f => Fill(f, "127.0.0.1", 2, "wrongcomm", "Next >"));
            When<BandwidthGaugeWizardForm>(f => Fill(f, "127.0.0.1", 2, "public", "Next >"),
                f => Get<Label>(f, "mMessageLabel").Text != TextConstant.HelpTextDeviceCredentials);
            // The last step waits for the interface help text, selects the first listed interface
            // and finishes.
            When<BandwidthGaugeWizardForm>(f =>
            {
                Get<ListView>(f, "mInterfacesListView").Items[0].Selected = true;
                Press(f, "Finish");
            }, f => Get<Label>(f, "mMessageLabel").Text == TextConstant.HelpTextInterfacePort);

            string[] settings = mManager.ShowBandwidthGaugeCredentials(0, 1000, 0, 30);
            // The first eight settings are version, device and community, then 1, lo and 10000000
            // twice from the chosen interface, and finally the 30 passed as the last argument.
            Assert.Equal(new[] { "2", "127.0.0.1", "public", "1", "lo", "10000000", "10000000", "30" }, settings.Take(8));
            Assert.Equal(new[] { "public" }, NotNull(mManager.GetCommunityByDevice("127.0.0.1")));
            // Only the community that worked is stored; wrongcomm is not.
            Assert.Equal(new[] { "public" }, Stored("select CommunityString from CommunityStrings"));
        }

        [Fact]
        public void ShowBandwidthGaugeCredentialsRefusesADeviceThatDoesNotResolveAndStoresNothing()
        {
            string message = null;
            // The .invalid name never resolves, so the probe fails with the message checked below.
            // Cancel then makes the call return null, with no device or community stored.
            When<BandwidthGaugeWizardForm>(f => Fill(f, "nosuchhost.invalid", 2, "public", "Next >"));
            When<BandwidthGaugeWizardForm>(f =>
            {
                message = Get<Label>(f, "mMessageLabel").Text;
                Press(f, "Cancel");
            }, f => Get<Label>(f, "mMessageLabel").Text != TextConstant.HelpTextDeviceCredentials);

            Assert.Null(mManager.ShowBandwidthGaugeCredentials(0, 1000, 0, 30));
            Assert.Equal("The device does not answer to SNMP with these credentials.", message);
            Assert.Empty(Stored("select ID from Devices"));
            Assert.Empty(Stored("select ID from CommunityStrings"));
        }

        [Fact]
        public void GetLastDeviceWithCredentialsIsNullWithoutHistoryOrWhenTheDeviceIsGone()
        {
            // Before any device has been shown there is nothing to return.
            Assert.Null(mManager.GetLastDeviceWithCredentials());
            When<DeviceAndCredentialsForm>(f => Fill(f, "10.0.0.6", 2, "public"));
            // This overload returns only the device and community for an SNMP2 answer.
            Assert.Equal(new[] { "10.0.0.6", "public" }, mManager.ShowSNMPCredentials("", 0));
            Assert.Equal(new[] { "10.0.0.6", "public" }, mManager.GetLastDeviceWithCredentials());

            // The remembered entry is dropped once its device row is gone.
            Stored("delete from Devices");
            Assert.Null(mManager.GetLastDeviceWithCredentials());
        }

        [Fact]
        public void CancelRollsBackTheDialogsEditsAndStoresNothing()
        {
            When<DeviceAndCredentialsForm>(f =>
            {
                // The store box starts checked, yet cancelling both dialogs returns null and
                // writes no device or credential set.
                Assert.True(Get<CheckBox>(f, "mStoreCheckBox").Checked);
                Fill(f, "10.0.0.7", 3, "lab");
                Press(f, "Cancel");
            });
            When<AddPrivateData>(f => Press(f, "Cancel"));

            Assert.Null(mManager.ShowSNMPCredentials());
            Assert.Empty(Stored("select ID from Devices"));
            Assert.Empty(Stored("select ID from CredentialsSetName"));
        }

        [Fact]
        public void IgnoreKeepsTheDeviceButDropsTheCommunity()
        {
            // Don't Save Credentials still returns the typed community and stores the device, but
            // writes no community row.
            When<AddNodeWizardForm>(f => Fill(f, "10.0.0.8", 2, "secret", "Don't Save Credentials"));

            Assert.Equal(new[] { "10.0.0.8", "secret", "False" }, mManager.ShowNetworkPerformanceMonitorWizard());
            Assert.Equal(new[] { "10.0.0.8" }, Stored("select IP from Devices"));
            Assert.Empty(Stored("select ID from CommunityStrings"));
        }

        [Fact]
        public void CryptoErrorsTellTheirReason()
        {
            // A key of the wrong length is refused, with the DesKeyMismatch resource text as the
            // exception message.
            Assert.Equal(Properties.Resources.DesKeyMismatch,
                Assert.ThrowsAny<System.Exception>(() => CryptoServices.DESEncrypt("text", "short", DESKeys.vector)).Message);
        }
    }
}
