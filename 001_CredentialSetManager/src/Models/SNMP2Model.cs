/*
 * Holds the IP, community and relation tables for SNMP v1/v2 credentials, and encrypts or decrypts
 * the CommunityString column of the community table in place. mIsCrypted records the current
 * state, so each direction runs at most once in a row and no value is encrypted twice.
 */
using System.Data;

using CredentialSetManager.CryptoModule;
using CredentialSetManager.Helpers;

using ValteMex.Logging;

using CredentialSetManager.Properties;
namespace CredentialSetManager.Models
{
	internal class SNMP2Model : ISNMPModel
	{ 
		private static readonly Log mLogger = new Log();

		private bool mIsCrypted;
		private DataTable mIP;
		private DataTable mCommStrings;
		private DataTable mCommunityRelationsSet;

		public SNMP2Model(DataTable IPSet,
		                  DataTable communitySet,
		                  DataTable communityRelationsSet)
		{
			mIP = IPSet;
			mCommStrings = communitySet;
			mCommunityRelationsSet = communityRelationsSet;
			mLogger.Info(Resources.SNMP2ModelWasCreated);
		}

		public void CryptData()
		{
			// With a null community table the model stays unencrypted, so a later DecryptData does
			// nothing.
			if (!mIsCrypted && mCommStrings != null)
			{
				foreach (DataRow row in mCommStrings.Rows)
				{
					// Each CommunityString cell must hold a string, because the cast fails on any
					// other value.
					var commStr = (string)row["CommunityString"];
					string result = CryptoServices.DESEncrypt(commStr,
					                                          "KEY_PLCH",
					                                          "IV__PLCH");
					row["CommunityString"] = result;
				}
				// AcceptChanges commits the rewritten cells, so the rows are not left marked as
				// Modified.
				mCommStrings.AcceptChanges();
				mIsCrypted = true;
				mLogger.Info(Resources.SNMP2ModelWasEncrypted);
			}
		}

		public void DecryptData()
		{
			if (mIsCrypted)
			{
				foreach (DataRow row in mCommStrings.Rows)
				{
					var commStr = (string)row["CommunityString"];
					string result = CryptoServices.DESDecrypt(commStr,
					                                          "KEY_PLCH",
					                                          "IV__PLCH");
					row["CommunityString"] = result;
				}
				mCommStrings.AcceptChanges();
				mIsCrypted = false;
				mLogger.Info(Resources.SNMP2ModelWasDecrypted);
			}
		}

		protected bool IsCrypted { get { return mIsCrypted; } }

		public DataTable IPaddress { get { return mIP; } }

		public DataTable CommStrings { get { return mCommStrings; } }

		public DataTable CommunityRelationsSet { get { return mCommunityRelationsSet; } }
	}
}
