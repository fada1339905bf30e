using System.Data;

using CredentialSetManager.CryptoModule;
using CredentialSetManager.Helpers;

namespace CredentialSetManager.Models
{
	/// <summary>
	/// The SNMPv3 tables of one dialog call; CryptData encrypts the secret columns before they are stored.
	/// </summary>
	internal class SNMP3Model : ISNMPModel
	{
		private bool mIsCrypted;
		private DataTable mIP;
		private DataTable mSNMP3GroupsSet;
		private DataTable mSNMP3PrivateData;
		private DataTable mSNMP3RelationsSet;

		/// <summary>
		/// Keeps the devices, SNMPv3 groups, private data and relations tables.
		/// </summary>
		public SNMP3Model(DataTable IPSet,
		                  DataTable snmp3GroupsSet,
		                  DataTable snmp3PrivateSet,
		                  DataTable snmp3RelationsSet)
		{
			mIP = IPSet;
			mSNMP3GroupsSet = snmp3GroupsSet;
			mSNMP3PrivateData = snmp3PrivateSet;
			mSNMP3RelationsSet = snmp3RelationsSet;
		}

		/// <summary>
		/// DES-encrypts the passwords and keys of every private row, once, with the key the data store decrypts with.
		/// </summary>
		public void CryptData()
		{
			if (!mIsCrypted && mSNMP3PrivateData != null)
			{
				string[] columns = { SNMP3CryptoColumn.AuthenticationPassword, SNMP3CryptoColumn.AuthenticationKey,
				                     SNMP3CryptoColumn.PrivatePassword, SNMP3CryptoColumn.PrivateKey };
				foreach (DataRow row in mSNMP3PrivateData.Rows)
				{
					foreach (string column in columns)
					{
						row[column] = CryptoServices.DESEncrypt((string)row[column], DESKeys.key, DESKeys.vector);
					}
				}
				mSNMP3PrivateData.AcceptChanges();
				mIsCrypted = true;
			}
		}

		/// <summary>
		/// Gets the devices table.
		/// </summary>
		public DataTable IPaddress { get { return mIP; } }

		/// <summary>
		/// Gets the SNMPv3 credential set names.
		/// </summary>
		public DataTable SNMP3GroupsSet { get { return mSNMP3GroupsSet; } }

		/// <summary>
		/// Gets the SNMPv3 private data.
		/// </summary>
		public DataTable SNMP3PrivateData { get { return mSNMP3PrivateData; } }

		/// <summary>
		/// Gets the relations between devices and SNMPv3 credential sets.
		/// </summary>
		public DataTable SNMP3RelationsSet { get { return mSNMP3RelationsSet; } }
	}
}
