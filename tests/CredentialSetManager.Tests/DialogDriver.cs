using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CredentialSetManager.Helpers;
using Mono.Data.Sqlite;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CredentialSetManager.Tests
{
    /// <summary>
    /// Gives each test a fresh copy of the shipped database and no history, and drives the dialogs the
    /// code under test opens: each When step waits for its form to show, then fills and closes it.
    /// </summary>
    public abstract class DialogDriver : IDisposable
    {
        private static readonly string Folder = Path.GetDirectoryName(typeof(CredentialManager).Assembly.Location);
        private readonly List<Timer> mTimers = new List<Timer>();
        private int mNextStep;

        protected DialogDriver()
        {
            File.Copy(Path.Combine(Folder, "Seed.mdb"), Path.Combine(Folder, "SharedCredentialsDatabase.mdb"), true);
            File.Delete(DevicesHistory.StorageFile);
        }

        public void Dispose()
        {
            mTimers.ForEach(t => t.Dispose());
            Assert.Equal(mTimers.Count, mNextStep);
        }

        /// <summary>
        /// Acts on the next shown form of exactly type T, once ready says so and the steps before are done.
        /// Each step has its own timer, as a timer does not tick again while its handler runs a nested dialog.
        /// </summary>
        protected void When<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            int step = mTimers.Count;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = step != mNextStep ? null :
                    Application.OpenForms.OfType<T>().LastOrDefault(f => f.GetType() == typeof(T) && f.Visible && (ready == null || ready(f)));
                if (form != null)
                {
                    timer.Stop();
                    mNextStep++;
                    act(form);
                }
            };
            mTimers.Add(timer);
            timer.Start();
        }

        /// <summary>A control field of the form.</summary>
        protected static T Get<T>(object form, string field)
        {
            for (Type type = form.GetType(); ; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);
                if (info != null)
                {
                    return (T)info.GetValue(form);
                }
            }
        }

        /// <summary>Presses the button with the text.</summary>
        protected static void Press(Control parent, string text)
        {
            Button button = All(parent).OfType<Button>().First(b => b.Text == text);
            button.PerformClick();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>Fills a device-and-credentials dialog and presses the button.</summary>
        protected static void Fill(Form form, string device, int version, string credential, string button = "OK")
        {
            Get<ComboBox>(form, "mDeviceComboBox").Text = device;
            Get<RadioButton>(form, "mSNMP" + version + "RadioButton").Checked = true;
            Get<ComboBox>(form, "mCredentialComboBox").Text = credential;
            Press(form, button);
        }

        /// <summary>Fills the private data dialog with user/ctx, SHA1 authpass/authkey and AES privpass/privkey.</summary>
        protected static void FillPrivateData(Form form)
        {
            string[] values = { "user", "ctx", "authpass", "authkey", "privpass", "privkey" };
            string[] fields = { "mUserName", "mContextName", "mAuthenticationPassword", "mAuthenticationKey", "mPrivacyPassword", "mPrivacyKey" };
            for (int i = 0; i < fields.Length; i++)
            {
                Get<TextBox>(form, fields[i] + "TextBox").Text = values[i];
            }
            Get<ComboBox>(form, "mAuthenticationTypeComboBox").SelectedItem = AuthenticationTypes.SHA1;
            Get<ComboBox>(form, "mPrivacyTypeComboBox").SelectedItem = PrivacyTypes.AES;
            Press(form, "OK");
        }

        /// <summary>Runs the SQL on the database as stored (or another file) and returns the first column of its rows.</summary>
        protected static string[] Stored(string sql, string file = "SharedCredentialsDatabase.mdb")
        {
            using (var connection = new SqliteConnection("Data Source=" + Path.Combine(Folder, file)))
            {
                connection.Open();
                var rows = new List<string>();
                using (SqliteDataReader reader = new SqliteCommand(sql, connection).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(Convert.ToString(reader[0]));
                    }
                }
                return rows.ToArray();
            }
        }

        protected static string[] NotNull(string[] values)
        {
            return values.Where(v => v != null).ToArray();
        }
    }
}
