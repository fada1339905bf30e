/*
 * Exposes a Windows Forms form to COM clients through the Interop Forms Toolkit's
 * InteropFormProxyBase. The constructor creates a CredentialSetManager.ProxyForm, stores it in
 * FormInstance and registers it. Every other public method casts FormInstance to that concrete
 * type and forwards its arguments and return value unchanged, so all behaviour and state live in
 * the wrapped form. Initialize swaps in a fresh form, which discards whatever state the previous
 * instance held. The proxy does no validation or conversion of its own.
 */
using System.Diagnostics;
using Microsoft.InteropFormTools;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Interop {
    /// <summary>
    /// AutoDual generates a class interface that supports both early and late binding from the
    /// public members. Its layout follows member order, so adding, removing or reordering methods
    /// changes the interface that already-compiled COM clients bind to.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class ProxyForm : InteropFormProxyBase {
        /// <summary>
        /// COM creates the object through this public parameterless constructor, so the wrapped
        /// form exists and is registered before any forwarded method can be called.
        /// </summary>
        public ProxyForm() {
            // The global:: prefix is required because this class is also named ProxyForm. Without
            // it, the unqualified name inside namespace Interop would resolve to this proxy rather
            // than to the form.
            FormInstance = new global::CredentialSetManager.ProxyForm();
            RegisterFormInstance();
        }

        /// <summary>
        /// DebuggerStepThrough makes the debugger skip these one-line wrappers, so stepping into a
        /// call lands directly in the form's method.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void Initialize() {
            // The current form is unregistered before it is replaced so the base does not keep the
            // old instance registered. The unregister, create and register steps must stay in this
            // order.
            UnregisterFormInstance();
            FormInstance = new global::CredentialSetManager.ProxyForm();
            RegisterFormInstance();
        }

        #region Settings

	    [DebuggerStepThrough]
	    public virtual object ShowSNMPCredentialsDialog()
		    {
			    // The cast throws InvalidCastException if FormInstance ever holds a different
			    // type. Only the constructor and Initialize assign it here, and both assign a
			    // CredentialSetManager.ProxyForm.
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowSNMPCredentialsDialog();
		    }
	
	    [DebuggerStepThrough]
	    public virtual object ShowSNMPCredentialsDialog(string deviceName, int snmpVersion)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowSNMPCredentialsDialog(deviceName, snmpVersion);
		    }
	
	    [DebuggerStepThrough]
	    public virtual object GetTop5Devices()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    // Results typed as object reach COM callers as VARIANTs. Their runtime type is
			    // whatever the form returns, so callers must know that type.
			    return typedTarget.GetTop5Devices();
		    }
	
	    [DebuggerStepThrough]
	    public virtual object GetCommunityByDevice(string deviceName)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.GetCommunityByDevice(deviceName);
		    }
	
	    [DebuggerStepThrough]
	    public virtual bool StoreSNMP2Credentials(string deviceName, string communityString)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.StoreSNMP2Credentials(deviceName, communityString);
		    }
	
	    [DebuggerStepThrough]
	    public virtual object GetSNMP3CredentialsByDevice(string deviceName)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.GetSNMP3CredentialsByDevice(deviceName);
		    }
	
	    [DebuggerStepThrough]
	    public virtual object GetSNMP3PrivateData(string SNMP3GroupName)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.GetSNMP3PrivateData(SNMP3GroupName);
		    }
	
	    [DebuggerStepThrough]
	    public virtual bool StoreSNMP3Credentials(string deviceName, string setName, string userName, string context, string authPassword, string authType, string authKey, string privPassword, string privType, string privKey)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.StoreSNMP3Credentials(deviceName, setName, userName, context, authPassword, authType, authKey, privPassword, privType, privKey);
		    }
	
	    [DebuggerStepThrough]
	    public virtual object ShowAddSNMP3PrivateDataDialog()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowAddSNMP3PrivateDataDialog();
		    }
	
	    [DebuggerStepThrough]
	    public virtual object ShowNetworkPerformanceMonitorWizard()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowNetworkPerformanceMonitorWizard();
		    }

        #endregion

        #region Helper methods

        /// <summary>
        /// The void helpers below only change the wrapped form. They return nothing, so a COM
        /// caller can only observe their effect through later calls or the UI.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void ShowCredentialsManager() {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            typedTarget.ShowCredentialsManager();
        }

        [DebuggerStepThrough]
        public virtual void SetDeviceLabel(string description) {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            typedTarget.SetDeviceLabel(description);
        }
        
        [DebuggerStepThrough]
        public virtual void SetTitle(string title) {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            typedTarget.SetTitle(title);
        }

        #region Network Performance Monitor

        /// <summary>
        /// The integer settings are passed through without range checks. Any limits on delays,
        /// timeouts or TTL are up to the form.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void SetIPNetworkBrowserPreferences(int delayBetweenPings, int pingsTransmittedPerNode, int pingTimeout, int packetTimeToLive, int packetTimeout, int queryAttempts, bool useDialupConnection)
			{
				global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
				typedTarget.SetIPNetworkBrowserPreferences(delayBetweenPings, pingsTransmittedPerNode, pingTimeout, packetTimeToLive, packetTimeout, queryAttempts, useDialupConnection);
			}

	    /// <summary>
	    /// delayBetweenPings and pingTimeout also appear in SetIPNetworkBrowserPreferences. Here
	    /// they go to a separate form method, so each group of settings is set independently.
	    /// </summary>
	    [DebuggerStepThrough]
	    public virtual void SetIPAddressManagementPreferences(bool enableSNMPDiscovery, int numberOfPingsPerAddress, int delayBetweenPings, int pingTimeout, bool enableAutopublishToTheWeb)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.SetIPAddressManagementPreferences(enableSNMPDiscovery, numberOfPingsPerAddress, delayBetweenPings, pingTimeout, enableAutopublishToTheWeb);
		    }
	
	    [DebuggerStepThrough]
	    public virtual void SetIPAddressManagementAutoPublish(string autoPublishPath, int autoPublishPeriod, bool publishAllIpAddresses)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.SetIPAddressManagementAutoPublish(autoPublishPath, autoPublishPeriod, publishAllIpAddresses);
		    }
	
	    [DebuggerStepThrough]
	    public virtual void SetTraceRoutePreferences(bool enableSNMPDiscovery, int icmpTimeout, int snmpTimeout, int snmpRetries, int maximumNumberOfHops, bool playSoundsDuringTrace, int cacheDNSInformationForNDays)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.SetTraceRoutePreferences(enableSNMPDiscovery, icmpTimeout, snmpTimeout, snmpRetries, maximumNumberOfHops, playSoundsDuringTrace, cacheDNSInformationForNDays);
		    }

        /// <summary>
        /// The connection string and both SQL command texts are forwarded verbatim as strings.
        /// Nothing here parses or runs them.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void SetTraceRouteDBSettings(string dbConnectionString, string clearDNSCacheSQLCommand, string clearTraceCacheSqlCommand) {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            typedTarget.SetTraceRouteDBSettings(dbConnectionString, clearDNSCacheSQLCommand, clearTraceCacheSqlCommand);
        }
	
	    /// <summary>
	    /// The credential list is held by the form, not the proxy. Entries added with AddCredential
	    /// are lost when Initialize replaces FormInstance with a new form.
	    /// </summary>
	    [DebuggerStepThrough]
	    public virtual void ClearCredentials()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.ClearCredentials();
		    }

        [DebuggerStepThrough]
        public virtual void AddCredential(string name, int snmpVersion) {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            typedTarget.AddCredential(name, snmpVersion);
        }
        
        /// <summary>
        /// The available and selected field lists work the same way: Clear and Add calls act
        /// directly on the current form instance, one field per Add call.
        /// </summary>
        [DebuggerStepThrough]
        public virtual void ClearAvailableFields()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.ClearAvailableFields();
		    }
	
	    [DebuggerStepThrough]
	    public virtual void AddAvailableField(string field)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.AddAvailableField(field);
		    }
	
	    [DebuggerStepThrough]
	    public virtual void ClearSelectedFields()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.ClearSelectedFields();
		    }
	
	    [DebuggerStepThrough]
	    public virtual void AddSelectedField(string field)
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    typedTarget.AddSelectedField(field);
		    }
	
	    /// <summary>
	    /// These Show methods return the form's bool unchanged. The Retrieve methods further down
	    /// read back settings from the same form instance.
	    /// </summary>
	    [DebuggerStepThrough]
	    public virtual bool ShowIPNetworkBrowserSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowIPNetworkBrowserSettings();
		    }
	
	    [DebuggerStepThrough]
	    public virtual bool ShowIPAddressManagementSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowIPAddressManagementSettings();
		    }
	
	    [DebuggerStepThrough]
	    public virtual bool ShowTraceRouteSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowTraceRouteSettings();
		    }
	
	    [DebuggerStepThrough]
	    public virtual bool ShowSnmpRealTimeGraphWizard()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.ShowSnmpRealTimeGraphWizard();
		    }
	
	    /// <summary>
	    /// Retrieve calls must go to the same form instance that the matching Show or Set calls
	    /// used. Calling Initialize in between would return the new form's state instead.
	    /// </summary>
	    [DebuggerStepThrough]
	    public virtual object RetrieveIPNetworkBrowserSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.RetrieveIPNetworkBrowserSettings();
		    }
	
	    [DebuggerStepThrough]
	    public virtual object RetrieveIPAddressManagementSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.RetrieveIPAddressManagementSettings();
		    }
	
	    [DebuggerStepThrough]
	    public virtual object RetrieveTraceRouteSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.RetrieveTraceRouteSettings();
		    }
	
	    [DebuggerStepThrough]
	    public virtual object RetrieveShowSnmpRealTimeGraphWizardSettings()
		    {
			    global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
			    return typedTarget.RetrieveShowSnmpRealTimeGraphWizardSettings();
		    }

        #endregion

        #region Bandwidth Gauge

        [DebuggerStepThrough]
        public virtual object ShowBandwidthGaugeCredentialsDialog(int owner, int timeout, int retries, int defaultPollInterval) {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            return typedTarget.ShowBandwidthGaugeCredentialsDialog(owner,timeout,retries, defaultPollInterval);
        }
        /// <summary>
        /// The value comes from the wrapped form. The proxy caches nothing, so each call queries
        /// the form's current state.
        /// </summary>
        [DebuggerStepThrough]
        public virtual object GetLastDeviceWithCredentials()
        {
            global::CredentialSetManager.ProxyForm typedTarget = (global::CredentialSetManager.ProxyForm)FormInstance;
            return typedTarget.GetLastDeviceWithCredentials();
        }

        #endregion

        #endregion

    }
}
