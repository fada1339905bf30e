/*
 * Wraps one SNMPClass instance and turns simple Get, GetNext, GetBulk and Set calls into
 * SNMPRequestClass queries. The public overloads only fill in defaults and funnel into SNMPQuery
 * or SNMPQueryMany. These build a fresh request, attach a copy of the SNMPv3 session handle when
 * needed, and hand the request to Query. Callers in this program read a non-multithreaded result
 * through the Response* properties, which all look at the library's single current response, so
 * that result must be read before the next query replaces it. Multithreaded queries carry a NodeID
 * tag, and their replies reach subscribers of SNMPReply on SNMPObject.
 */
using System;
using CredentialSetManager.Helpers;
using SNMPV7Lib;

namespace CredentialSetManager
{
    internal class SNMPWrapper
    {
        /// <summary>
        /// The single library object behind every query and every Response* property of this
        /// wrapper, shared by all callers.
        /// </summary>
        private SNMPClass mSnmp;

        /// <summary>
        /// Initializes a new instance of the <see cref="SNMPWrapper"/> class.
        /// </summary>
        public SNMPWrapper()
        {
            // Set before any query can be sent, since every query goes through this object.
            mSnmp = new SNMPClass()
                        {
                            RegString = "{00000000-0000-0000-0000-000000000000}"
                        };
        }

        /// <summary>
        /// Gets the SNMP object.
        /// </summary>
        /// <value>The SNMP object.</value>
        public SNMPClass SNMPObject
        {
            get
            {
                // Exposed so callers can subscribe to its SNMPReply event. Queries sent directly
                // on it bypass this wrapper's request building and handle copying.
                return mSnmp;
            }
        }

        /// <summary>
        /// Gets the response node id.
        /// </summary>
        /// <value>The response node id.</value>
        public string ResponseNodeId
        {
            get
            {
                // Like the other Response* properties, this is read fresh from the library each
                // time, so it reflects whichever response came last.
                return mSnmp.Response.NodeID;
            }
        }

        /// <summary>
        /// Gets the SNMP outstanding queries.
        /// </summary>
        /// <value>The SNMP outstanding queries.</value>
        public int SNMPOutstandingQueries
        {
            get
            {
                // Counts queries the library has not yet finished, read live on each access.
                return mSnmp.OutstandingQueries;
            }
        }

        /// <summary>
        /// Gets or sets the SNMP timeout.
        /// </summary>
        /// <value>The SNMP timeout.</value>
        public int SNMPTimeout
        {
            get
            {
                // Timeout and retries live in the library's DefaultInfo. No request built here
                // sets its own, so a change applies to every later query from this wrapper.
                return mSnmp.DefaultInfo.Timeout;
            }
            set
            {
                mSnmp.DefaultInfo.Timeout = value;
            }
        }

        /// <summary>
        /// Gets or sets the SNMP retries.
        /// </summary>
        /// <value>The SNMP retries.</value>
        public short SNMPRetries
        {
            get
            {
                // Same shared DefaultInfo as SNMPTimeout, so one caller's change is seen by all
                // others using this wrapper.
                return mSnmp.DefaultInfo.Retries;
            }
            set
            {
                mSnmp.DefaultInfo.Retries = value;
            }
        }

        /// <summary>
        /// Gets the response error number.
        /// </summary>
        /// <value>The response error number.</value>
        public int ResponseErrorNumber
        {
            get
            {
                // Nonzero means the last query failed. Callers in this program check it together
                // with an empty first value to detect no answer.
                return mSnmp.Response.ErrorNumber;
            }
        }

        /// <summary>
        /// Gets the response error description.
        /// </summary>
        /// <value>The response error description.</value>
        public string ResponseErrorDescription
        {
            get
            {
                // Taken from the same shared response as ResponseErrorNumber, so the two only
                // match when read before another query completes.
                return mSnmp.Response.ErrorDescription;
            }
        }

        /// <summary>
        /// Gets the response OI ds.
        /// </summary>
        /// <value>The response OI ds.</value>
        public OIDs ResponseOIDs
        {
            get
            {
                // The varbinds of the last response. Index 0 holds the single OID of a one-OID
                // query.
                return mSnmp.Response.OIDs;
            }
        }

        /// <summary>
        /// Gets the response IP address.
        /// </summary>
        /// <value>The response IP address.</value>
        public string ResponseIPAddress
        {
            get
            {
                // Address of the response that came last, which need not be the address of the
                // caller's own query.
                return mSnmp.Response.IPAddress;
            }
        }

        /// <summary>
        /// Gets the response community.
        /// </summary>
        /// <value>The response community.</value>
        public string ResponseCommunity
        {
            get
            {
                return mSnmp.Response.Community;
            }
        }

        /// <summary>
        /// SNMPs the query.
        /// </summary>
        /// <param name="response">The response.</param>
        public void SNMPQueryResponse(SNMPRequest response)
        {
            // Sends a caller-built request unchanged. Unlike the other query methods, it fills in
            // no defaults and does not copy the session handle.
            mSnmp.Query(response, false);
        } // end SNMPQuery()

        /// <summary>
        /// Lookups the address.
        /// </summary>
        /// <param name="hostName">Name of the host.</param>
        public string LookupAddress(string hostName)
        {
            // Name resolution is done by the SNMP library, not by System.Net.
            return mSnmp.LookupAddress(hostName);
        } // end LookupAddress()

        /// <summary>
        /// Cancels this instance.
        /// </summary>
        public void Cancel()
        {
            mSnmp.Cancel();
        } // end Cancel()

        /// <summary>
        /// SNMPs the query get bulk.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="maxReps">The max reps.</param>
        /// <param name="sessionHandle">The session handle.</param>
        public void SNMPQueryGetBulk(string ipAddress,
                                     string community,
                                     string oid,
                                     short snmpVersion,
                                     SNMPReplyClass callbackObject,
                                     int maxReps,
                                     V3SessionHandleClass sessionHandle)
        {
            // Short form: not multithreaded, an empty NodeID, and nonRepeaters 0. That 0 is
            // written to the request, because only -1 means leave it unset.
            SNMPQueryGetBulk(ipAddress,
                             community,
                             oid,
                             snmpVersion,
                             callbackObject,
                             maxReps,
                             sessionHandle,
                             0,
                             false,
                             string.Empty);
        } // End SNMPQueryGetBulk

        /// <summary>
        /// SNMPs the query get bulk.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="maxReps">The max reps.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="nonRepeaters">The non repeaters.</param>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        public void SNMPQueryGetBulk(string ipAddress,
                                     string community,
                                     string oid,
                                     short snmpVersion,
                                     SNMPReplyClass callbackObject,
                                     int maxReps,
                                     V3SessionHandleClass sessionHandle,
                                     int nonRepeaters,
                                     bool multithreaded,
                                     string nodeId)
        {
            // Funnels into the eleven-argument SNMPQuery with the bulk query type, passing maxReps
            // and nonRepeaters through unchanged.
            SNMPQuery(multithreaded,
                      nodeId,
                      community,
                      ipAddress,
                      oid,
                      SWQueryTypeEnum.swGetBulkQueryType,
                      snmpVersion,
                      callbackObject,
                      sessionHandle,
                      maxReps,
                      nonRepeaters);
        } // end SNMPQueryGetBulk

        /// <summary>
        /// SNMPs the query get.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        public void SNMPQueryGet(string ipAddress,
                                 string community,
                                 string oid,
                                 short snmpVersion,
                                 SNMPReplyClass callbackObject,
                                 V3SessionHandleClass sessionHandle)
        {
            // Short form defaulting to a non-multithreaded request with an empty NodeID, the same
            // defaults every short form here uses.
            SNMPQueryGet(ipAddress,
                         community,
                         oid,
                         snmpVersion,
                         callbackObject,
                         sessionHandle,
                         false,
                         string.Empty);
        } // End SNMPQueryGet

        /// <summary>
        /// SNMPs the query get.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        public void SNMPQueryGet(string ipAddress,
                                 string community,
                                 string oid,
                                 short snmpVersion,
                                 SNMPReplyClass callbackObject,
                                 V3SessionHandleClass sessionHandle,
                                 bool multithreaded,
                                 string nodeId)
        {
            // Goes through the nine-argument SNMPQuery, which passes -1 for maxReps and
            // nonRepeaters so a Get sets neither.
            SNMPQuery(multithreaded,
                      nodeId,
                      community,
                      ipAddress,
                      oid,
                      SWQueryTypeEnum.swGetQueryType,
                      snmpVersion,
                      callbackObject,
                      sessionHandle);
        } // End SNMPQueryGet

        /// <summary>
        /// SNMPs the query get next.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        public void SNMPQueryGetNext(string ipAddress,
                                     string community,
                                     string oid,
                                     short snmpVersion,
                                     SNMPReplyClass callbackObject,
                                     V3SessionHandleClass sessionHandle)
        {
            // Same defaults as the short SNMPQueryGet.
            SNMPQueryGetNext(ipAddress,
                             community,
                             oid,
                             snmpVersion,
                             callbackObject,
                             sessionHandle,
                             false,
                             string.Empty);
        } // end SNMPQueryGetNext

        /// <summary>
        /// SNMPs the query get next.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        public void SNMPQueryGetNext(string ipAddress,
                                     string community,
                                     string oid,
                                     short snmpVersion,
                                     SNMPReplyClass callbackObject,
                                     V3SessionHandleClass sessionHandle,
                                     bool multithreaded,
                                     string nodeId)
        {
            // GetNext returns the first OID after the one given. Callers walk a table this way,
            // starting from a bare column prefix.
            SNMPQuery(multithreaded,
                      nodeId,
                      community,
                      ipAddress,
                      oid,
                      SWQueryTypeEnum.swGetNextQueryType,
                      snmpVersion,
                      callbackObject,
                      sessionHandle);
        } // end SNMPQueryGetNext

        /// <summary>
        /// SNMPs the query set.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="oidValue">The oid value.</param>
        /// <param name="oidType">Type of the oid.</param>
        public void SNMPQuerySet(string ipAddress,
                                 string community,
                                 string oid,
                                 short snmpVersion,
                                 SNMPReplyClass callbackObject,
                                 V3SessionHandleClass sessionHandle,
                                 string oidValue,
                                 _VAL_TYPES oidType)
        {
            // Short form with the same defaults as the other short forms.
            SNMPQuerySet(ipAddress,
                         community,
                         oid,
                         snmpVersion,
                         callbackObject,
                         sessionHandle,
                         oidValue,
                         oidType,
                         false,
                         string.Empty);
        }

        /// <summary>
        /// SNMPs the query set.
        /// </summary>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="community">The community.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="oidValue">The oid value.</param>
        /// <param name="oidType">Type of the oid.</param>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        public void SNMPQuerySet(string ipAddress,
                                 string community,
                                 string oid,
                                 short snmpVersion,
                                 SNMPReplyClass callbackObject,
                                 V3SessionHandleClass sessionHandle,
                                 string oidValue,
                                 _VAL_TYPES oidType,
                                 bool multithreaded,
                                 string nodeId)
        {
            // Goes straight to the full SNMPQuery. The -1 values leave MaxReps and NonRepeaters
            // unset, and isMultiOID true is the only path that sends oidValue and oidType instead
            // of an empty VAL_NULL value.
            SNMPQuery(multithreaded,
                      nodeId,
                      community,
                      ipAddress,
                      oid,
                      SWQueryTypeEnum.swSetQueryType,
                      snmpVersion,
                      callbackObject,
                      sessionHandle,
                      -1,
                      -1,
                      true,
                      oidValue,
                      oidType);
        }

        /// <summary>
        /// SNMPs the query many.
        /// </summary>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="community">The community.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="oids">The OI ds.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="maxReps">The max reps.</param>
        /// <param name="nonRepeaters">The non repeaters.</param>
        public void SNMPQueryMany(bool multithreaded,
                                  string nodeId,
                                  string community,
                                  string ipAddress,
                                  string[] oids,
                                  SWQueryTypeEnum queryType,
                                  short snmpVersion,
                                  SNMPReplyClass callbackObject,
                                  V3SessionHandleClass sessionHandle,
                                  int maxReps,
                                  int nonRepeaters)
        {
            // Builds a fresh request on every call, like SNMPQuery, instead of reusing one.
            var request = new SNMPRequestClass()
            {
                Multithreaded = multithreaded,
                NodeID = nodeId,
                Community = community,
                IPAddress = ipAddress
            };
            foreach (string oid in oids)
            {
                // Empty entries are skipped, so a list from Split(',') on "a,b," sends only a and
                // b. An array with no non-empty entry gives a request with no OIDs.
                if (oid != string.Empty && oid.Length > 0)
                {
                    request.OIDs.Add(oid, string.Empty, _VAL_TYPES.VAL_NULL);
                } // end if
            } // end foreach
            // Every OID in the list is sent with the same query type, so a Get and a GetNext
            // cannot be mixed in one call.
            request.QueryType = queryType;
            // -1 leaves the request's MaxReps or NonRepeaters untouched. Any other value,
            // including the 0 that list callers pass, is written.
            if (maxReps != -1)
            {
                request.MaxReps = maxReps;
            }
            if (nonRepeaters != -1)
            {
                request.NonRepeaters = nonRepeaters;
            }
            request.CallbackObject = callbackObject;
            request.SNMPVersion = snmpVersion;
            // Only SNMPv3 requests carry a session handle, and each gets its own copy. For v1 and
            // v2 the handle argument is ignored and may be null; for v3 it must be non-null,
            // because CopyHandle reads its fields.
            if (snmpVersion == Convert.ToInt16(SNMPVersionType.SNMP3))
            {
                request.SessionHandle = CopyHandle(sessionHandle);
            }
            mSnmp.Query(request, false);
        }

        /// <summary>
        /// SNMPs the query.
        /// </summary>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="community">The community.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        private void SNMPQuery(bool multithreaded,
                               string nodeId,
                               string community,
                               string ipAddress,
                               string oid,
                               SWQueryTypeEnum queryType,
                               short snmpVersion,
                               SNMPReplyClass callbackObject,
                               V3SessionHandleClass sessionHandle)
        {
            // Nine-argument form. Passing -1 for maxReps and nonRepeaters means neither is set,
            // the default for Get and GetNext.
            SNMPQuery(multithreaded,
                      nodeId,
                      community,
                      ipAddress,
                      oid,
                      queryType,
                      snmpVersion,
                      callbackObject,
                      sessionHandle,
                      -1,
                      -1);
        } // end SNMPQuery()

        /// <summary>
        /// SNMPs the query.
        /// </summary>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="community">The community.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="maxReps">The max reps.</param>
        /// <param name="nonRepeaters">The non repeaters.</param>
        private void SNMPQuery(bool multithreaded,
                               string nodeId,
                               string community,
                               string ipAddress,
                               string oid,
                               SWQueryTypeEnum queryType,
                               short snmpVersion,
                               SNMPReplyClass callbackObject,
                               V3SessionHandleClass sessionHandle,
                               int maxReps,
                               int nonRepeaters)
        {
            // Eleven-argument form. It is not a Set, so the OID goes out with an empty value of
            // type VAL_NULL and the oidValue argument is not used.
            SNMPQuery(multithreaded,
                      nodeId,
                      community,
                      ipAddress,
                      oid,
                      queryType,
                      snmpVersion,
                      callbackObject,
                      sessionHandle,
                      maxReps,
                      nonRepeaters,
                      false,
                      string.Empty,
                      _VAL_TYPES.VAL_NULL);
        } // end SNMPQuery()

        /// <summary>
        /// SNMPs the query.
        /// </summary>
        /// <param name="multithreaded">if set to <c>true</c> [multithreaded].</param>
        /// <param name="nodeId">The node id.</param>
        /// <param name="community">The community.</param>
        /// <param name="ipAddress">The ip address.</param>
        /// <param name="oid">The OID.</param>
        /// <param name="queryType">Type of the query.</param>
        /// <param name="snmpVersion">snmp version.</param>
        /// <param name="callbackObject">The callback object.</param>
        /// <param name="sessionHandle">The session handle.</param>
        /// <param name="maxReps">The max reps.</param>
        /// <param name="nonRepeaters">The non repeaters.</param>
        /// <param name="isMultiOID">if set to <c>true</c> [is multi OID].</param>
        /// <param name="oidValue">The oid value.</param>
        /// <param name="oidType">Type of the oid.</param>
        private void SNMPQuery(bool multithreaded,
                               string nodeId,
                               string community,
                               string ipAddress,
                               string oid,
                               SWQueryTypeEnum queryType,
                               short snmpVersion,
                               SNMPReplyClass callbackObject,
                               V3SessionHandleClass sessionHandle,
                               int maxReps,
                               int nonRepeaters,
                               bool isMultiOID,
                               string oidValue,
                               _VAL_TYPES oidType)
        {
            // We must use new properties to avoid threading issues in the
            // controlled .Net assembly. Otherwise, we will get an unspecific
            // assembly exception the very first time we try to make a
            // threaded SNMP call.
            var request = new SNMPRequestClass()
            {
                Multithreaded = multithreaded,
                NodeID = nodeId,
                Community = community,
                IPAddress = ipAddress
            };
            // Only the Set path passes isMultiOID true. Every other query sends its single OID
            // with an empty VAL_NULL value.
            if (isMultiOID)
            {
                request.OIDs.Add(oid, oidValue, oidType);
            }
            else
            {
                request.OIDs.Add(oid, string.Empty, _VAL_TYPES.VAL_NULL);
            }
            request.QueryType = queryType;
            // As in SNMPQueryMany, -1 skips the assignment. A Get therefore sets no MaxReps, while
            // the short GetBulk form still writes NonRepeaters 0.
            if (maxReps != -1)
            {
                request.MaxReps = maxReps;
            }
            if (nonRepeaters != -1)
            {
                request.NonRepeaters = nonRepeaters;
            }
            request.CallbackObject = callbackObject;
            request.SNMPVersion = snmpVersion;
            if (snmpVersion == Convert.ToInt16(SNMPVersionType.SNMP3))
            {
                // we must use a copy because of threading issues.
                request.SessionHandle = CopyHandle(sessionHandle);
            }
            mSnmp.Query(request, false);
        } // end SNMPQuery

        /// <summary>
        /// Copies the handle.
        /// </summary>
        /// <param name="sessionHandle">The session handle.</param>
        private V3SessionHandle CopyHandle(V3SessionHandleClass sessionHandle)
        {
            // Copies the eight v3 credential fields into a new handle, so each request owns its
            // own. Any other handle properties keep their defaults in the copy. The
            // V3SessionHandle return type is what gets assigned to the request's SessionHandle.
            return new V3SessionHandleClass()
            {
                Username = sessionHandle.Username,
                ContextName = sessionHandle.ContextName,
                AuthPassword = sessionHandle.AuthPassword,
                AuthKey = sessionHandle.AuthKey,
                AuthType = sessionHandle.AuthType,
                PrivacyPassword = sessionHandle.PrivacyPassword,
                PrivacyKey = sessionHandle.PrivacyKey,
                PrivacyType = sessionHandle.PrivacyType
            };
        } // End Copy Session Handle

  		/// <summary>
		/// Returns a Session Handle created from the passed in private data
		/// </summary>
		public static V3SessionHandleClass GetSessionHandle(SNMP3PrivateData privateData)
		{
            // Maps the program's settings onto library enums. For authentication, NoAuthentication
            // gives swAuthNone, MD5 gives swAuthMD5, and any other type gives swAuthSHA. For
            // privacy, NoAuthentication gives swPrivNone, AES gives swPrivAES, and any other type
            // gives swPrivDES. Names, passwords and keys are copied unchanged, and each query made
            // with the result copies it again through CopyHandle.
            return new V3SessionHandleClass()
            {
                Username = privateData.UserName,
                ContextName = privateData.ContextName,
                AuthPassword = privateData.AuthenticationPassword,
                AuthKey = privateData.AuthenticationKey,
                AuthType = (privateData.AuthenticationType == AuthenticationTypes.NoAuthentication)
                               ? SWAuthEnum.swAuthNone
                               : (privateData.AuthenticationType == AuthenticationTypes.MD5
                                      ? SWAuthEnum.swAuthMD5
                                      : SWAuthEnum.swAuthSHA),
                PrivacyPassword = privateData.PrivacyPassword,
                PrivacyKey = privateData.PrivacyKey,
                PrivacyType = (privateData.PrivacyType == PrivacyTypes.NoAuthentication)
                                  ? SWPrivEnum.swPrivNone
                                  : (privateData.PrivacyType == PrivacyTypes.AES
                                         ? SWPrivEnum.swPrivAES
                                         : SWPrivEnum.swPrivDES)
            };
		}

	} // End Class
} // End Namespace
