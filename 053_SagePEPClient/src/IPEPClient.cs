using System;
using System.Runtime.InteropServices;

namespace Sage.PEP.Client
{
    /// <summary>
	/// Defines the interface for a PEP Client to use for sending client application data to the PEP server.
	/// 
	/// Intended to be directly referenced by a client application (C#, .Net connection)
	/// or used as a com interface for other application types: C/C++, Delphi, Visual basic.
	/// 
	/// Except for the transaction count methods, data set using the Client interface can not be transmitted to
	/// PEP until the Upload method is called.  Once the data (static or transaction counts t i.e. non-static) is transmitted, 
    /// it is destroyed.  Therefore it is up to the end application to call the Upload method multiple times to send any additional
    /// data that may be required by additional information calls.
	/// 
	/// NOTE: failure to follow this rule can result in the possible fabrication of data.  For example:  the Ultimate product
	/// family version infomration is set static and used to generate a PEP XML file when updating PPP (Sales Channel Demand).
	/// If the Ultimate version is not destroyed (is reused to make multiple updated calls, by the same client process) 
	/// it becomes impossible to group the transaction counts for a specific product version upgrade.
	/// 
	/// Also note that the VersionInformation MUST be set using the SetRequiredProductInformation function as all other methods assume 
	/// the VersionInformation to be set.  No attempt should be made by the client to create or set the application state variable or the account data.
    /// 
    /// <u><b>
    /// ALL PROXY SETTINGS MUST BE SET BEFORE CALLING ANY OTHER CLIENT METHODS!
    /// </b></u>
    /// 
	/// </summary>

	[ComVisible(true),
     Guid("7BC529B5-7172-4c07-AEB4-0D8B77EAB761"),
     InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IPEPClient
	{
        /// <summary>
        /// Returns if PEP is disabled at application level.
        /// </summary>
        /// <returns></returns>
        bool IsPEPGloballyDisabled();

        /// <summary>
        /// Returns if PEP is stopped at application level.
        /// </summary>
        /// <returns></returns>
        bool IsPEPStopped();

        /// <summary>
        /// Globally (application specific) disables PEP.
        /// </summary>
        void GloballyDisablePEP();

		/// <summary>
		/// Sets the default data policies that control how PEP data is generated and sent.
		/// 
		/// When called with out passing any values, PEP will set the server side defined default. The server set 
		/// AdvertisedDataTimeInterval is the preferred method of setting the default and the only way for a client 
		/// application to get notified of changes to these policies by PEP (e.g. you change the method based on the
		/// volume of reports you are seeing for the PEP uploads you are receiving). The AdvertisedDataTimeInterval 
		/// will also notify the client application if PEP has been shut down globally.
		/// 
		/// All Timeout values are in milliseconds. Therefore a XML file maximum of 4MB is 4000 in this function.
        /// The IPEPClient.TestConnectivity() method will return a value of false if your connection fails.
        /// There is no need to call this method unless you are changing the upload policies.
		/// </summary>
		/// <param name="maxUploadSize">Maximium number of bytes allowed in an XML file.</param>
		/// <param name="systemDataTimeout">Value sent by server stating that the client application should upload data once per this time period.</param>
		/// <param name="uploadTimeout">Timeout in milliseconds between data being gathered and when it is sent to the server.</param>
		void SetDefaults(uint maxUploadSize, int systemDataTimeout, int uploadTimeout);

        /// <summary>
        /// Test method to see if an outside connection is available to PEP servers. 
        /// </summary>
        /// <returns>true if a connection could be made to PEP servers.  false otherwise.</returns>
        bool TestConnectivity();

		/// <summary>
		/// Sets the unique Identifier for this PEP client application.
		/// 
		/// Application IDs are assigned by PEP and must match the users registration key.
		/// </summary>
		/// <param name="appID">The unique application ID.</param>
		void SetApplicationID(string appID);

		/// <summary>
		/// Sets the URL where data should be sent to for PEP.
		/// 
		/// This value is typically stored in the app.config file and read by the PEP client.
		/// </summary>
		/// <param name="url">Registered destination for PEP client to send data.</param>
		void SetURL(string url);

		/// <summary>
		/// Enables or disables the collection of trasaction count and other account data.
		/// 
		/// These values persist only until the XML file is created by the Upload process.  
		/// This means values are reset at the end of the Upload call. The current PEP Client/PEP server design
		/// requires a minimum of 15 minutes between calls to the Upload method.
		/// </summary>
		/// <param name="collectMachineID">If true data will be collected and sent.</param>
		/// <param name="collectEnvironmentFields">If true data will be collected and sent.</param>
		void SetEnvironmentCollection(bool collectMachineID, bool collectEnvironmentFields);

		/// <summary>
		/// Configures web proxy information.
		/// </summary>
		/// <param name="enable">Whether or not to use a web proxy. False in all other parameters whether or not to use a web proxy. False in all other parameters.</param>
		/// <param name="useDefaultProxy">If false the ProxyURL must be set separately.</param>
		/// <param name="useDefaultProxyCredentials">If use default proxy credentials is false the SetProxyCredentials must be called separately.</param>
		void EnableProxy(bool enable, bool useDefaultProxy, bool useDefaultProxyCredentials);

		/// <summary>
		/// Sets the url for the web proxy to be used.
		/// 
		/// Example of setting ProxyURL using "webproxy.example:80".
		/// </summary>
		/// <param name="url">What proxy to use when establishing connection.</param>
		void SetProxyURL(string url);

		/// <summary>
		/// Login information to the proxy server having a fire wall.
		/// </summary>
		/// <param name="user">Account to be used for proxy authentication.</param>
		/// <param name="pwd">Password to be used for proxy authentication.</param>
		/// <param name="domain">Proxy account domain.</param>
		void SetProxyCredentials(string user, string pwd, string domain);

		/// <summary>
		/// Sets generic data fields for use in reporting by PEP.
		/// 
		/// String lengths are not enforced in this method.  The data must still conform to MSMQ when it is
		/// generated as an XML file by PEP.  Do not just set these two tags and think you have completed
		/// your PEP implemention. Understand the power of these two values through experimentation with the
		/// PEP reporting server.
		/// </summary>
		/// <param name="tag">Any xml file valid word with out spaces no more that n characters.</param>
		void SetTag1(string tag);

		/// <summary>
		/// Sets generic data fields for use in reporting by PEP.
		/// 
		/// String lengths are not enforced in this method.  The data must still conform to MSMQ when it is
		/// generated as an XML file by PEP.  Do not just set these two tags and think you have completed
		/// your PEP implemention. Understand the power of these two values through experimentation with the
		/// PEP reporting server.
		/// </summary>
		/// <param name="tag">Any xml file valid word with out spaces no more that n characters.</param>
		void SetTag2(string tag);

        /// <summary>
        /// Stores name/value information that is sent along with standard Environment tags.
		/// 
		/// The enviironment fields are client application specific and not recognized by PEP.
		/// These fields are especially unique for productization.  These fields are usually 
		/// fields that Environment.Info does not have access including but not limited to 
		/// third party files or third part registry keys. These fields are static.
		/// i.e. don't call set once and then in a later upload expect the information to persist.
        /// </summary>
        /// <param name="keys">Key array.</param>
        /// <param name="values">Value array.</param>
        void SetCustomEnvironmentFields(string[] keys, string[] values);

        /// <summary>
        /// Stores name/value information that is sent along with standard Environment tags.
		/// 
		/// The enviironment fields are client application specific and not recognized by PEP.
		/// These fields are especially unique for productization.  These fields are usually 
		/// fields that Environment.Info does not have access including but not limited to 
		/// third party files or third part registry keys. These fields are static.
		/// i.e. don't call set once and then in a later upload expect the information to persist.
        /// </summary>
        /// <param name="key">Name.</param>
        /// <param name="valueString">Value.</param>
		void AddCustomEnvironmentField(string key, string valueString);

		/// <summary>
		/// Stores name/value information that is sent along with standard APPSTATE tags.
		/// 
		/// The only PEP recognized application data is DE.  These fields are usually not static 
		/// i.e. a PPP SQL transaction count.
        /// </summary>
        /// <param name="key">Name.</param>
        /// <param name="valueString">Value.</param>
		void AddApplicationDataField(string key, string valueString);

		/// <summary>
		/// Stores name/value information that is sent along with standard ACCOUNT tags.
		/// 
		/// The only PEP recognized common data is ACCOUNT/TRANSACTIONCOUNT.  These fields are usually not static 
		/// i.e. a PPP SQL transaction count.
		/// </summary>
		/// <param name="key">Name.</param>
		/// <param name="valueString">Value.</param>
		void AddCommonDataField(string key, string valueString);

        /// <summary>
        /// Adds an arbitrary name/value pair for an individual client application.
        /// 
        /// Used by client applications that generate their own XML file to send to 
        /// PEP instead of using the PEP Client to generate the XML.
        /// </summary>
        /// <param name="key">Name.</param>
        /// <param name="valueString">Value.</param>
		void SetClientData(string key, string valueString);

		/// <summary>
		/// This function sets the basic information for a given product and version.
		/// 
		/// A call to this function is required.
		/// 
		/// When this method is called, PEP client will erase all account and transactioncount 
		/// data and update as instructed by this call.  
		/// 
        /// Required for Upload() to work, all standard product identifying information.
		/// </summary>
		/// <param name="atlasID">Use a value of -1, it has no meaning to PEP only Atlas.</param>
		/// <param name="customerID">Company or application customer identifier.  15 character max.</param>
		/// <param name="userID">Company or application user identifier. 60 character max.</param>
		/// <param name="productKey">Sage/Sage-Online product key. 25 character max.</param>
		/// <param name="companyID">Permanently assigned to a Sage or Sage-Online company by PEP (must match registered value in database). 60 character max once assigned.</param>
		/// <param name="language">Product language (must match registered product). 2 character max.</param>
		/// <param name="versionName">Product version name. 50 character max.</param>
		/// <param name="sku">Product number for version being identified.  32 character max.</param>
		/// <param name="majorVersion">example 3.0</param>
		/// <param name="minorVersion">example 4.0</param>
		/// <param name="serviceRelease">example 3</param>
		/// <param name="buildNumber">example 1074</param>
        void SetRequiredProductInformation(long atlasID, string customerID, string userID, string productKey, string companyID, string language, string versionName, string sku,
			int majorVersion, int minorVersion, int serviceRelease, int buildNumber);

		/// <summary>
		/// This function is unique from the other PEP interface methods.
		/// 
		/// Calling this function requires a connection to the server.  
		/// The server will return a time stamp which is stored in UTC time (Zero time).  
		/// It is up to the client to translate to a local time for display.
		/// If this function does not return an equal value to a call to DateTime.Now.ToUniversalTime()
		/// this is an indication of a user whom has intentionally override the system clock.
		/// 
		/// These transaction counts can be stored as client application specific name/value pairs. 
		/// The counts can also be set in the account/transactioncount xml format. 
		/// 
		/// See the available enumerations below.
		/// 
		/// NumActiveCustomers,	
		/// NumInactiveCustomers,
		/// NumAllCustomers,
		/// NumActiveVendors,
		/// NumInactiveVendors,
		/// NumAllVendors,
		/// NumActiveEmployees,
		/// NumInactiveEmployees,
		/// NumAllEmployees,
		/// NumContacts,
		/// NumAddresses
		/// NumReceipts,
		/// NumSalesInvoices,
		/// NumSalesOrders,
		/// NumQuotes,
		/// NumProposals,
		/// NumCustomerCreditMemos,
		/// NumPayments,
		/// NumPurchaseOrders,
		/// NumVendorCreditMemos,
		/// NumPayrollEntries,
		/// NumActiveInventory,
		/// NumInactiveInventory,
		/// NumAllInventory,
		/// NumInventoryAdjustments,
		/// NumAssemblies,
		/// NumJobsActive,
		/// NumJobsInactive,
		/// NumJobs,
		/// NumChangeOrders,
		/// NumGeneralJournalEntries,
		/// NumAllTransactions
		/// NumUsers,
		/// NumLicensedUsers,
		/// NumRoles,
		/// NumWorkStations,
		/// </summary>
		/// <param name="transType">Transaction count type (enumeration).</param>
		/// <param name="transValue">Actual transaction count for the field. (integer value typically less than 10,000)</param>
		void SetTransactionCountData(PEPTransCountType transType, int transValue);

		/// <summary>
		/// Use PreviewUpload() to check on what will be sent to PEP or to make 
		/// adjustments to an XML file.
		/// 
		///  A filename (including path) will be returned that the client
		/// can make a copy of or open with an XML reader to evaluate or make
		/// adjustments and send it (upload it) to PEP manually.  
		/// 
		/// Once the file is created the cached data that was used to generate the
		/// XML file is destroyed.  The XML file that is generated will be deleted after a
		/// period of time.  The client calling application can keep copy of the built
		/// file name and present it to users to manually send.
		/// 
		/// ALL OTHER PEP CLIENT INTERFACE ROUTINES SHOULD BE CALLED PRIROR TO 
		/// THIS CALL TO CREATE THE XML FILE.
		/// </summary>
		string PreviewUpload();

        /// <summary>
		/// Creates an XML file that is sent to the PEPWebService.
		/// 
		/// The XML file that is sent then destroys all transactioncount
		/// and account information.
		/// </summary>
		/// <returns>enum UploadResponse respones from server</returns>
		/// <exception cref="PEPException">Thrown when the web service throws an exception.</exception>
        UploadResponse Upload();

		/// <summary>
        /// Gets the server current time in UTC.
		/// 
		/// See notes on usage for function SetTransactionCountData, this method requires 
		/// the server and this function should not be called frequently.
		/// </summary>
		/// <returns>server current time (normalized UTC time)</returns>
		/// <exception cref="PEPException">Connection error</exception>
		/// <exception cref="PEPException">Problem at server.</exception>
		DateTime GetServerTime();


        /// <summary>
        /// Reset all of the variables in the client except for required product info and URL
        /// 
        /// NOTE: this method is NOT accessible from COM clients.
        /// </summary>
        /// <remarks> 
        /// Clears the following variables:
        ///     * environment data (but NOT required product info)
        ///     * proxy info
        ///     * tags
        /// </remarks>
        void Reset();
	};
}
