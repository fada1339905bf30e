/*
 * Runs each ProxyForm settings dialog the way the host does. Set and Add calls come first, then
 * Show, whose bool tells OK from Cancel, then Retrieve, which returns every setting as a string,
 * or null after Cancel. Dialog answers are queued with When before Show, and Stored checks what
 * reached the credential store or the trace database.
 */
using System.IO;
using System.Windows.Forms;
using CredentialSetManager.Forms;
using Xunit;

namespace CredentialSetManager.Tests
{
    /// <summary>
    /// The settings dialogs as the COM host runs them through Interop.ProxyForm: preferences and lists set
    /// first, the dialog shown, its settings retrieved.
    /// </summary>
    public class ProxyFormTests : DialogDriver
    {
        /// <summary>
        /// A new ProxyForm is built for every test, so preferences and field lists never carry
        /// over.
        /// </summary>
        private readonly Interop.ProxyForm mProxy = new Interop.ProxyForm();

        [Fact]
        public void IPNetworkBrowserSettingsShowThePreferencesAndStoreANewCredential()
        {
            // The seven preferences come back unchanged as text, followed by the credential names
            // in list order. Only discovery, added in the dialog, is written to CommunityStrings;
            // public, passed through AddCredential, is not.
            mProxy.SetIPNetworkBrowserPreferences(10, 3, 1000, 64, 500, 4, true);
            mProxy.AddCredential("public", 2);
            When<IPNetworkBrowserSettingsForm>(f =>
            {
                Get<TextBox>(f, "mNameTextBox").Text = "discovery";
                Press(f, "Add Community");
                Get<CheckedListBox>(f, "mCredentialsListBox").SetItemChecked(1, true);
                Press(f, "OK");
            });

            Assert.True(mProxy.ShowIPNetworkBrowserSettings());
            Assert.Equal(new[] { "10", "3", "1000", "64", "500", "4", "True", "public", "discovery" },
                mProxy.RetrieveIPNetworkBrowserSettings());
            Assert.Equal(new[] { "discovery" }, Stored("select CommunityString from CommunityStrings"));
        }

        [Fact]
        public void IPAddressManagementSettingsStartFromTheDefaultsAndCancelGivesNone()
        {
            // With nothing set beforehand, OK hands back the form's default settings.
            When<IPAddressManagementSettingsForm>(f => Press(f, "OK"));
            Assert.True(mProxy.ShowIPAddressManagementSettings());
            Assert.Equal(new[] { "False", "2", "45", "2500", "False", "", "30", "True" }, mProxy.RetrieveIPAddressManagementSettings());

            When<IPAddressManagementSettingsForm>(f => Press(f, "Cancel"));
            // Cancel makes Show return false and Retrieve return null.
            Assert.False(mProxy.ShowIPAddressManagementSettings());
            Assert.Null(mProxy.RetrieveIPAddressManagementSettings());
        }

        [Fact]
        public void SnmpRealTimeGraphWizardSettingsAreTheChosenVersionDeviceAndSetAndNoneAfterCancel()
        {
            // Version 3 leads on to the private-data dialog, so both answers are queued. The
            // settings are the version, the device and the set name.
            When<AddNewSnmpMibVariableForm>(f => Fill(f, "10.0.0.9", 3, "lab"));
            When<AddPrivateData>(FillPrivateData);
            Assert.True(mProxy.ShowSnmpRealTimeGraphWizard());
            Assert.Equal(new[] { "3", "10.0.0.9", "lab" }, mProxy.RetrieveShowSnmpRealTimeGraphWizardSettings());

            When<AddNewSnmpMibVariableForm>(f => Press(f, "Cancel"));
            Assert.False(mProxy.ShowSnmpRealTimeGraphWizard());
            Assert.Null(mProxy.RetrieveShowSnmpRealTimeGraphWizardSettings());
        }

        [Fact]
        public void TraceRouteSettingsSelectFieldsAndClearTheDnsCache()
        {
            // Deleting trace.db first means the following statements build a fresh file whose
            // DnsCache holds exactly one row.
            File.Delete(Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "trace.db"));
            Stored("create table DnsCache (Host text); insert into DnsCache values ('a'); select 1", "trace.db");
            // The first query is the one Clear DNS Cache runs; the empty DnsCache at the end shows
            // it ran against this database.
            mProxy.SetTraceRouteDBSettings("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "trace.db"), "delete from DnsCache", "delete from Traces");
            mProxy.AddAvailableField("Host");
            mProxy.AddAvailableField("Latency");
            mProxy.AddSelectedField("Hop");
            When<TraceRouteSettingsForm>(f =>
            {
                // Selecting index 0 and pressing Select moves Host from the available list to the
                // selected one, after Hop.
                Get<ListBox>(f, "mAvailableFieldsListBox").SelectedIndex = 0;
                Press(f, "Select >");
                Press(f, "Clear DNS Cache");
                Press(f, "OK");
            });

            Assert.True(mProxy.ShowTraceRouteSettings());
            // The fixed settings come first. Each field list follows, preceded by its size: 2 with
            // Hop and Host selected, then 1 with Latency still available.
            Assert.Equal(new[] { "True", "2500", "1500", "2", "32", "True", "14", "0", "2", "Hop", "Host", "1", "Latency" },
                mProxy.RetrieveTraceRouteSettings());
            Assert.Empty(Stored("select Host from DnsCache", "trace.db"));
        }
    }
}
