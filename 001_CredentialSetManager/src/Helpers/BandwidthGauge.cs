/*
 * Discovers a device's network interfaces over SNMP, fills a WinForms list with them, and reads
 * one interface's speed on demand. ValidateDevice must run first: it resolves mIpAddress, may
 * lower the SNMP version from 2 to 1, and sets the poll interval and sysName on
 * mSelectedInterface. DiscoverInterfaces then starts an asynchronous chain whose steps SNMPReply
 * tells apart by NodeID: it probes ifDescr, ifOperStatus and ifAlias, then walks the supported
 * columns row by row and adds a list row for each ifDescr entry. The walk raises OnFinishedEvent
 * when it leaves the ifDescr column or gets an error reply. The support flags, first index and
 * counters are state shared between these reply steps.
 */
using System.Data;
using System;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using CredentialSetManager.Models;
using SNMPV7Lib;
using System.Collections.Generic;

namespace CredentialSetManager.Helpers
{
    internal class BandwidthGauge
    {
        /// <summary>
        /// IF-MIB column prefixes. Each ends in a dot so a row index can be appended, as in
        /// IfSpeedOid + "3". A prefix match on a reply OID also tells which column the reply came
        /// from.
        /// </summary>
        private const string IfDescrOid = "1.3.6.1.2.1.2.2.1.2.";
        private const string IfOperStatusOid = "1.3.6.1.2.1.2.2.1.8.";
        private const string IfAliasOid = "1.3.6.1.2.1.31.1.1.1.18.";
        private const string IfHighSpeedOid = "1.3.6.1.2.1.31.1.1.1.15.";
        private const string IfSpeedOid = "1.3.6.1.2.1.2.2.1.5.";
        private const string IfHCInOctetsOid = "1.3.6.1.2.1.31.1.1.1.6.";

        /// <summary>
        /// Set only by AdjustIPAddress. It stays unset (null on a fresh instance) when the device
        /// name is an IP literal that does not answer ping.
        /// </summary>
        private string mIpAddress;
        private string mDeviceName;
        private string mCommunity;
        /// <summary>
        /// Starts as the caller's version. ValidateDevice lowers it to SNMP1 when an SNMP2 probe
        /// fails, and every later query in this class then uses the lowered value.
        /// </summary>
        private short mSNMPVersion;
        private SNMPWrapper mSNMPWrap;
        private V3SessionHandleClass mSessionHandle;

        private ListView mListView;
        private Label mMessageLabel;
        private int mDefaultPollInterval;
        /// <summary>
        /// mIfNumber is the device's ifNumber from the "ifCount" reply, and mInterfaceCount counts
        /// the ifDescr rows added so far. Together they form the "n of m" progress text.
        /// </summary>
        private int mIfNumber;
        private int mInterfaceCount;
        private int mLastIndex;
        /// <summary>
        /// Row index of the first ifDescr entry found by the Disc-ifDesc probe. The first-row Get
        /// built in Disc-ifAlias uses this one index for every supported column.
        /// </summary>
        private int mFirstIndex;
        /// <summary>
        /// Record which optional columns the device answered during probing. They decide which
        /// columns the first-row Get asks for, and so which columns the row walk follows.
        /// </summary>
        private bool mSupportsifDesc;
        private bool mSupportsifOperStatus;
        private bool mSupportsifAlias;
        private Dictionary<int, ifHolder> mInterfaces;
        private ListViewItem mListItem;
        private SelectedInterface mSelectedInterface;

        /// <summary>
        /// Raised with no arguments when the discovery walk ends, and only when a handler is
        /// subscribed.
        /// </summary>
        FinishedEventHandler mFinishedEventHandler;

        public event FinishedEventHandler OnFinishedEvent
        {
            add { mFinishedEventHandler += value; }
            remove { mFinishedEventHandler -= value; }
        }

        /// <summary>
        /// Gets the current interface.
        /// </summary>
        /// <value>The current interface.</value>
        public SelectedInterface CurrentInterface
        {
            get { return mSelectedInterface; }
        }

        /// <summary>
        /// Gets the ip address.
        /// </summary>
        /// <value>The ip address.</value>
        public string IpAddress
        {
            get { return mIpAddress; }
        }

        /// <summary>
        /// Gets the SNMP version to use.
        /// </summary>
        /// <value>The SNMP version.</value>
        public SNMPVersionType SNMPVersion
        {
            // Casts the stored short. After an SNMP2-to-SNMP1 fallback in ValidateDevice, this
            // therefore reports SNMP1.
            get { return (SNMPVersionType)mSNMPVersion; }
        }

        /// <summary>
        /// Keeps the device, its credentials and the controls the discovery fills, and subscribes to the
        /// SNMP replies.
        /// </summary>
        public BandwidthGauge(string deviceName, string community, short snmpVersion, V3SessionHandleClass sessionHandle,
                              SNMPWrapper snmpWrapper, ListView listView, Label messageLabel, int defaultPollInterval)
        {
            mDeviceName = deviceName;
            mCommunity = community;
            mSNMPVersion = snmpVersion;
            mSessionHandle = sessionHandle;
            mSNMPWrap = snmpWrapper;
            mListView = listView;
            mMessageLabel = messageLabel;
            mDefaultPollInterval = defaultPollInterval;
            // Every reply from the wrapper's SNMPClass reaches SNMPReply, including replies to
            // queries that other code sends through the same wrapper. SNMPReply acts only on the
            // NodeIDs it knows; "Wizard" and empty tags fall through its switch untouched.
            mSNMPWrap.SNMPObject.SNMPReply += SNMPReply;
        }

        #region PrivateRegion
        /// <summary>
        /// Adjusts the ip address.
        /// </summary>
        private void AdjustIPAddress()
        {
            // An IP literal is kept only if it answers a single ping, and Ping.Send blocks until a
            // reply or a timeout. A host name is resolved by the SNMP library instead, with no
            // ping.
            if (CredentialSetTest.IsIP(mDeviceName))
            {
                Ping ping = new Ping();
                PingReply pingReply = ping.Send(mDeviceName);
                ping.Dispose();
                if (pingReply.Status == IPStatus.Success)
                {
                    mIpAddress = mDeviceName;
                } // End If Status
            } // End If isIP
            else
            {
                mIpAddress = mSNMPWrap.LookupAddress(mDeviceName);
            }
        } // End Adjust IP Address
        #endregion

        #region PublicRegion
        /// <summary>
        /// Validates the device.
        /// </summary>
        public bool ValidateDevice()
        {
            // The address must be resolved first, because every query in this class uses
            // mIpAddress.
            AdjustIPAddress();

            // Synchronous probe of sysObjectID, read from the wrapper's last response right after
            // the call. A nonzero error number or an empty value counts as no answer.
            mSNMPWrap.SNMPQueryGet(mIpAddress, mCommunity, OIDConstant.OID_sysObjectID, mSNMPVersion, null, mSessionHandle, false, "Wizard");
            if ((mSNMPWrap.ResponseErrorNumber != 0) || (mSNMPWrap.ResponseOIDs[0].Value == string.Empty))
            {
                // Only SNMP2 gets a second try, as SNMP1. A failed SNMP1 or SNMP3 probe returns
                // false at once. The lowered version stays in mSNMPVersion.
                if (mSNMPVersion == (int)SNMPVersionType.SNMP2)
                {
                    mSNMPVersion = (int)SNMPVersionType.SNMP1;
                    mSNMPWrap.SNMPQueryGet(mIpAddress, mCommunity, OIDConstant.OID_sysObjectID, mSNMPVersion, null, mSessionHandle, false, "Wizard");
                    if ((mSNMPWrap.ResponseErrorNumber != 0) || (mSNMPWrap.ResponseOIDs[0].Value == string.Empty))
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            } // End If.
            // A device whose sysObjectID contains the Windows_OID text anywhere gets a fixed poll
            // interval of 15. Every other device gets the caller's default.
            if (mSNMPWrap.ResponseOIDs[0].Value.IndexOf(OIDConstant.Windows_OID) != -1)
            {
                mSelectedInterface.PollInterval = 15;
            }
            else
            {
                mSelectedInterface.PollInterval = mDefaultPollInterval;
            }
            // sysName is stored from whatever the reply holds, with no error check.
            mSNMPWrap.SNMPQueryGet(mIpAddress, mCommunity, OIDConstant.OID_sysName, mSNMPVersion, null, mSessionHandle, false, "Wizard");
            mSelectedInterface.SysName = mSNMPWrap.ResponseOIDs[0].Value;
            return true;
        } // End ValidateDevice


        /// <summary>
        /// Discovers the interfaces.
        /// </summary>
        public void DiscoverInterfaces()
        {
            // Resetting the flags lets a second discovery on the same instance start its probing
            // from scratch.
            mSupportsifAlias = false;
            mSupportsifDesc = false;
            mSupportsifOperStatus = false;
            // Both queries are multithreaded and come back through SNMPReply. Nothing here waits
            // for the ifCount reply, which only feeds the progress text.
            mSNMPWrap.SNMPQueryGet(mIpAddress,
                            mCommunity,
                            OIDConstant.OID_ifNumber,
                            mSNMPVersion,
                            null, mSessionHandle, true, "ifCount");
            // A GetNext on the bare ifDescr prefix returns the first existing row. That row's
            // index starts the probing chain.
            mSNMPWrap.SNMPQueryGetNext(mIpAddress,
                            mCommunity,
                            IfDescrOid,
                            mSNMPVersion,
                            null, mSessionHandle, true, "Disc-ifDesc");
        } // end DiscoverInterfaces()


        /// <summary>
        /// Discovers the interface speed.
        /// </summary>
        /// <param name="interfaceIndex">Index of the interface.</param>
        /// <param name="wereUsed64BitCounters">out wereUsed64BitCounter</param>
        public long DiscoverInterfaceSpeed(string interfaceIndex, out bool wereUsed64BitCounters)

		{
			// Stays 0 when the value does not parse, because TryParse writes 0 on failure.
			long speed = 0;

			// ifHighSpeed is tried first. Error 31002 or an empty value sends the method down the
			// 32-bit ifSpeed path.
			mSNMPWrap.SNMPQueryGet(mIpAddress,
							mCommunity,
                            IfHighSpeedOid + interfaceIndex,
							mSNMPVersion,
                            null, mSessionHandle);
			if ((mSNMPWrap.ResponseErrorNumber == 31002) ||
				(string.IsNullOrEmpty(mSNMPWrap.ResponseOIDs[0].Value)))
			{
                mSNMPWrap.SNMPQueryGet(mIpAddress,
                                       mCommunity,
                                       IfSpeedOid + interfaceIndex,
                                       mSNMPVersion,
                                       null,
                                       mSessionHandle);

		        // ifSpeed is already in bits per second, so its value is returned unchanged.
		        long.TryParse(mSNMPWrap.ResponseOIDs[0].Value, out speed);

                wereUsed64BitCounters = false;
			} // End If inner
			else
			{
				// ifHighSpeed is in millions of bits per second, so a value of 10000 becomes
				// 10,000,000,000.
				long.TryParse (mSNMPWrap.ResponseOIDs[0].Value, out speed);
				speed *= 1000000;

                // Reports 64-bit counters only when ifHCInOctets for this index also answers with
                // a value. The ifSpeed path always reports false.
                mSNMPWrap.SNMPQueryGet(mIpAddress,
                                       mCommunity,
                                       IfHCInOctetsOid + interfaceIndex,
                                       mSNMPVersion,
                                       null,
                                       mSessionHandle);
                wereUsed64BitCounters =
                        ((mSNMPWrap.ResponseErrorNumber != 31002) &&
                        (!string.IsNullOrEmpty(mSNMPWrap.ResponseOIDs[0].Value)));
			} // End inner else

			return speed;
		} // End DiscoverInterfaceSpeed

        /// <summary>
        /// SNMPs the reply.
        /// </summary>
        /// <param name="response">The response.</param>
        private void SNMPReply(SNMPRequest response)
        {
            int i;
            // The first varbind drives each step's subtree test. A GetNext that runs past a column
            // returns an OID from another subtree, which is how the end of a column is detected.
            OID oid = response.OIDs[0];
            switch (response.NodeID)
            {
                // On error, mIfNumber and mInterfaceCount keep their previous values, which are 0
                // on a fresh instance.
                case "ifCount":
                    if (response.ErrorNumber == 0)
                    {
                        mIfNumber = Convert.ToInt32(oid.Value);
                        mInterfaceCount = 0;
                    }
                    break;
                case "Disc-ifDesc":
                    // A reply outside the ifDescr subtree here means there is no interface to
                    // list. Discovery then finishes without sending any further query.
                    if (oid.OID.Length >= IfDescrOid.Length && oid.OID.Substring(0, IfDescrOid.Length) == IfDescrOid)
                    {
                        if (response.ErrorNumber == 0)
                        {
                            // The row index is the text after the last dot, so
                            // 1.3.6.1.2.1.2.2.1.2.3 gives 3.
                            mFirstIndex = Convert.ToInt32(oid.OID.Substring((oid.OID.LastIndexOf('.') + 1)));
                            mSupportsifDesc = true;
                        }
                    }
                    else
                    {
                        if (mFinishedEventHandler != null)
                        {
                            mFinishedEventHandler();
                        }
                        return;
                    }
                    // Sent even when the ifDescr reply carried an error, so probing always reaches
                    // ifAlias unless the subtree test ended it.
                    mSNMPWrap.SNMPQueryGetNext(mIpAddress,
                                    mCommunity,
                                    IfOperStatusOid,
                                    mSNMPVersion,
                                    null, mSessionHandle, true, "Disc-ifOperStatus");
                    break;
                case "Disc-ifOperStatus":
                    if (oid.OID.Length >= IfOperStatusOid.Length && oid.OID.Substring(0, IfOperStatusOid.Length) == IfOperStatusOid)
                    {
                        if (response.ErrorNumber == 0)
                        {
                            mSupportsifOperStatus = true;
                        }
                    }
                    mSNMPWrap.SNMPQueryGetNext(mIpAddress,
                                    mCommunity, IfAliasOid,
                                    mSNMPVersion,
                                    null, mSessionHandle, true, "Disc-ifAlias");
                    break;
                case "Disc-ifAlias":
                    if (oid.OID.Length >= IfAliasOid.Length && oid.OID.Substring(0, IfAliasOid.Length) == IfAliasOid)
                    {
                        // A VAL_NO_SUCH_INSTANCE value counts as unsupported even when there is no
                        // error.
                        if (response.ErrorNumber == 0 && oid.ValueType != _VAL_TYPES.VAL_NO_SUCH_INSTANCE)
                        {
                            mSupportsifAlias = true;
                        }
                    }
                    // Builds a comma list of the supported columns at the first index, in ifDescr,
                    // ifOperStatus, ifAlias order. With index 3 and only the first two supported,
                    // the list is "1.3.6.1.2.1.2.2.1.2.3,1.3.6.1.2.1.2.2.1.8.3,". SNMPQueryMany
                    // skips the empty piece that Split leaves after the trailing comma.
                    string supportedOids = string.Empty;
                    if (mSupportsifDesc)
                    {
                        supportedOids = IfDescrOid + mFirstIndex + ",";
                    }
                    if (mSupportsifOperStatus)
                    {
                        supportedOids = supportedOids + IfOperStatusOid + mFirstIndex + ",";
                    }
                    if (mSupportsifAlias)
                    {
                        supportedOids = supportedOids + IfAliasOid + mFirstIndex + ",";
                    }
                    // This is a Get, not a GetNext, so the first row itself is read. Every later
                    // "Interfaces" request is a GetNext from the OIDs just received.
                    mSNMPWrap.SNMPQueryMany(true, 
                                    "Interfaces", 
                                    mCommunity,
                                    mIpAddress,
                                    supportedOids.Split(','),
                                    SWQueryTypeEnum.swGetQueryType,
                                    mSNMPVersion,
                                    null,
                                    mSessionHandle,
                                    0,
                                    0);                                           
                    break;

                case "Interfaces":
                    string oids;
                    if (response.ErrorNumber == 0)
                    {
                        oids = string.Empty;
                        // The walk continues only while the first varbind is still in ifDescr.
                        // When ifDescr runs out, or was not among the requested columns, discovery
                        // finishes; an error reply also ends it.
                        if (oid.OID.Length >= IfDescrOid.Length && oid.OID.Substring(0, IfDescrOid.Length) == IfDescrOid)
                        {
                            for (i = 0; i < response.OIDs.Count; i++)
                            {
                                oid = response.OIDs[i];
                                // Parsed before the column check, so every OID in the reply is
                                // expected to end in a numeric index.
                                int index = Convert.ToInt32(oid.OID.Substring((oid.OID.LastIndexOf('.') + 1)));
                                if (oid.OID.Length >= IfDescrOid.Length && oid.OID.Substring(0, IfDescrOid.Length) == IfDescrOid)
                                {
                                    // The ifDescr entry adds the list row, and the ifOperStatus
                                    // and ifAlias entries then find that row by its Tag. A status
                                    // or alias with no matching row changes nothing.
                                    mInterfaceCount++;
                                    UpdateStatusPanel(
                                        index,
                                        oid.Value,
                                        "Discovering Interfaces/Ports ... \n" + mInterfaceCount.ToString() + " of " + mIfNumber.ToString() + "\n\n" + oid.Value);

                                    // Only OIDs still inside a known column are carried into the
                                    // next GetNext. A column that ends drops out of the walk while
                                    // the others go on.
                                    oids = oids + oid.OID + ",";
                                }
                                else if (oid.OID.Length >= IfOperStatusOid.Length && oid.OID.Substring(0, IfOperStatusOid.Length) == IfOperStatusOid)
                                {
                                    UpdateStatus(
                                        index,
                                        oid.Value);
                                    oids = oids + oid.OID + ",";
                                }
                                else if (oid.OID.Length >= IfAliasOid.Length && oid.OID.Substring(0, IfAliasOid.Length) == IfAliasOid)
                                {
                                    UpdateifAlias(
                                        index,
                                        oid.Value);
                                    oids = oids + oid.OID + ",";
                                }
                            }
							// A GetNext from each current OID moves every column to its next
							// existing row, so gaps in interface numbering are skipped.
							mSNMPWrap.SNMPQueryMany(true,
											"Interfaces",
											mCommunity,
											mIpAddress,
											oids.Split(','),
											SWQueryTypeEnum.swGetNextQueryType,
											mSNMPVersion,
											null,
											mSessionHandle,
											0,
											0);
                        }
                        else
                        {
                            if (mFinishedEventHandler != null)
                            {
                                mFinishedEventHandler();
                            }
                        }
                    }
                    else if (mFinishedEventHandler != null)
                    {
                        mFinishedEventHandler();
                    }
                    break;
            }
        } // End SNMPReply

        /// <summary>
        /// Updates the status panel.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="ifDescr">The if descr.</param>
        /// <param name="text">The text.</param>
        private void UpdateStatusPanel(int index, string ifDescr, string text)
        {
            // Refresh repaints the label at once instead of waiting for the next paint message.
            mMessageLabel.Text = text;
            mMessageLabel.Refresh();
            mListItem = new ListViewItem();
            mListItem.Text = ifDescr;
            // The interface index stored in Tag is the key that UpdateStatus and UpdateifAlias
            // search by.
            mListItem.Tag = index;
            mListView.Items.Add(mListItem);
        } // End UpdateStatus

        /// <summary>
        /// Updates the status.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="operStatus">The oper status.</param>
        private void UpdateStatus(int index, string operStatus)
        {
            // Linear scan over all rows, and only the first row with this index is changed.
            for (int i = 0; i < mListView.Items.Count; i++)
            {
                if (Convert.ToInt32(mListView.Items[i].Tag) == index)
                {
                    // The value "1" (up in IF-MIB) gets image 0. Every other status, including an
                    // empty one, gets image 1.
                    if (operStatus == "1")
                    {
                        mListView.Items[i].ImageIndex = 0;
                        return;
                    } // End IF
                    else
                    {
                        mListView.Items[i].ImageIndex = 1;
                        return;
                    } // End else
                } // End IF
            } // End For i.
        } // End UpdateStatus

        /// <summary>
        /// Updates if alias.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="ifAlias">The if alias.</param>
        private void UpdateifAlias(int index, string ifAlias)
        {
            // An empty alias leaves the text unchanged, so no dangling " - " is appended.
            if (ifAlias == string.Empty)
            {
                return;
            }
            for (int i = 0; i < mListView.Items.Count; i++)
            {
                if (Convert.ToInt32(mListView.Items[i].Tag) == index)
                {
                    // Appends the alias after a dash, so "eth0" with alias "uplink" becomes "eth0
                    // - uplink".
                    mListView.Items[i].Text = mListView.Items[i].Text +
                        " - " + ifAlias;
                    return;
                } // End IF
            } // End For i.
        } // End UpdateifAlias

        #endregion
        #region internalClass
        class ifHolder
        {
            private int index;
            private string ifDesc;
            private int ifOperStatus;
            private string ifAlias;
        }
        #endregion
    } // End Class
} // End Namespace
