/*
 * Sends gateway requests through SpsModuleSdkCL and turns the replies into flat result objects.
 * Each operation has a helper build the request XML, sends it through GetResponse, and copies the
 * status code and description. Only when the status is 0 and the body is not empty does it
 * deserialize the body into the matching Response_v1 type, copy fields across and log the reply.
 * The constructor chooses the log folder once, and every call shares it; while it is empty,
 * nothing is logged here. A zero status with an empty body, or a null deserialization result, sets
 * UnexpectedError.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Globalization;
using SpsModuleSdkCL;

namespace NorveTor.SpsWrapper
{
    public class Communicator
    {
		#region Private
		/// <summary>
		/// Private wrapper over xmlLogPath; every operation reads it to decide whether to log and
		/// which folder to use.
		/// </summary>
		private string XMLLogPath
		{
			get { return xmlLogPath; }
			set { xmlLogPath = value; }
		}

		/// <summary>
		/// Starts as an empty string rather than null, so the Length checks stay valid when
		/// SetLogPath never assigns a path.
		/// </summary>
		private string xmlLogPath = "";
        #endregion

		#region Constructor
		public Communicator()
		{
			// Logging here depends on the root from PathHelper.UserAppDataRoot; if the folder
			// cannot be created under it, logging stays off.
			SetLogPath(ZalriRix.PathUtilities.PathHelper.UserAppDataRoot);
		}

		/// <summary>
		/// The log folder is under the app data root of the given SQL Server login.
		/// </summary>
		public Communicator(string loginName)
		{
			// loginName is passed to PathHelper unchanged, and the rest of the setup matches the
			// parameterless constructor.
			SetLogPath(ZalriRix.PathUtilities.PathHelper.UserAppDataRootSQL(loginName));
		}

		/// <summary>
		/// Points XMLLogPath at the SPS Log folder under appDataRoot, creating the folder when it
		/// is missing. The folder name is appended straight to the root string with no separator
		/// added, so a root such as C:\Data\ gives C:\Data\SPS Log.
		/// </summary>
		private void SetLogPath(string appDataRoot)
		{
			if (!Directory.Exists(appDataRoot + @"SPS Log"))
			{
				try
				{
					// If creation throws, the empty catch leaves XMLLogPath empty. That turns off
					// XML logging for this instance instead of failing construction.
					Directory.CreateDirectory(appDataRoot + @"SPS Log");
					// Assigned only after CreateDirectory returns, so the path is set only for a
					// folder that already existed or was just created.
					XMLLogPath = appDataRoot + @"SPS Log";
				}
				catch { }
			}
			else
				XMLLogPath = appDataRoot + @"SPS Log";

		}
		#endregion

        #region Private
        /// <summary>
        /// Sends the request XML and returns the module's reply. Every operation except
        /// GetTransactionID goes through here.
        /// </summary>
        private SpsModuleSdkCL.ModuleResponse GetResponse(string xmlSubmit)
        {
            // No client is stored on the Communicator, so each call uses a freshly created
            // ModuleClient.
            SpsModuleSdkCL.ModuleClient _Client = new SpsModuleSdkCL.ModuleClient();

            // The cast expects the client's result to be a ModuleResponse; any other runtime type
            // throws InvalidCastException.
            SpsModuleSdkCL.ModuleResponse retVal = (SpsModuleSdkCL.ModuleResponse)_Client.GetResponse(xmlSubmit);
            return retVal;
        }
        #endregion

        #region Payment
        /// <summary>
        /// Builds, sends and parses a payment request. StatusCode and StatusDescription are set on
        /// every return. The other fields are filled only when the status is 0 and the reply
        /// parses, and each reply section (response, transaction, vault, customer) is copied only
        /// when it is present.
        /// </summary>
        public SpsWrapper.Payment.PaymentResponseObject GetPaymentResponse(SpsWrapper.Payment.PaymentObject paymentObject)
        {
            NorveTor.SpsWrapper.Payment.PaymentHelper _Helper = new NorveTor.SpsWrapper.Payment.PaymentHelper();
            string xmlPath = string.Empty;
            // xmlPath stays empty when there is no log folder, so the helper gets no request log
            // path.
            if (XMLLogPath.Length > 0)
                xmlPath = Path.Combine(XMLLogPath, "PaymentRequest.xml");

            string xmlRequest = _Helper.PopulateData(paymentObject, xmlPath);
            SpsModuleSdkCL.ModuleResponse _Response = GetResponse(xmlRequest);
            NorveTor.SpsWrapper.Payment.PaymentResponseObject retVal = new NorveTor.SpsWrapper.Payment.PaymentResponseObject();
            NorveTor.SpsWrapper.Payment.Response_v1 _ResponseXML = new NorveTor.SpsWrapper.Payment.Response_v1();

            // Set Exception Items
            retVal.StatusDescription = _Response.GetStatusDescription();
            retVal.StatusCode = _Response.GetStatusCode();            
            // A nonzero status skips all parsing and response logging, so only StatusCode and
            // StatusDescription reach the caller.
            if (retVal.StatusCode == 0)
            {
                // A zero status with an empty body counts as an unexpected error, not as a success
                // with no data.
                if (_Response.GetResponseLength() == 0)
                {
                    retVal.UnexpectedError = true;
                }
                else
                {
                    string resultString = _Response.GetResponseText();
                    using (StringReader stringReader = new StringReader(resultString))
                    {
                        // Whitespace and comment nodes are skipped so they are never the node the
                        // reader stops on. Fragment conformance lets the reader accept the reply
                        // text without document-level checks.
                        XmlReaderSettings xmlReaderSettings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
                        XmlReader xmlReader = XmlReader.Create(stringReader, xmlReaderSettings);
                        // Moves the reader from its initial state onto the first node before
                        // Deserialize reads from it.
                        xmlReader.Read();
                        _ResponseXML = new NorveTor.SpsWrapper.Payment.Response_v1();
                        XmlSerializer _Serializer = new XmlSerializer(typeof(NorveTor.SpsWrapper.Payment.Response_v1));
                        // Throws if the reply's root element does not match Payment.Response_v1 or
                        // its content cannot be converted. Nothing here catches that, so the
                        // exception leaves this method.
                        _ResponseXML = (NorveTor.SpsWrapper.Payment.Response_v1)_Serializer.Deserialize(xmlReader);

                        // A null result sets UnexpectedError and leaves every mapped field at its
                        // default.
                        if (_ResponseXML != null)
                        {
                            // Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.Response != null)
                            {
                                // Only the first PaymentResponse entry is read; any later entries
                                // in the reply are ignored.
                                retVal.ResponseIndicator = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseIndicator;
                                retVal.ResponseCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseCode;
                                retVal.ResponseMessage = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseMessage;
                            }
                            // Transaction Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse != null)
                            {
                                // Every transaction field except Amount is copied as text,
                                // unparsed.
                                retVal.AuthCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.AuthCode;
                                retVal.VANReference = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.VANReference;
                                retVal.TransactionID = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.TransactionID;
                                retVal.Last4 = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.Last4;
                                // Convert.ToDecimal gives 0 for a null string and uses the invariant
                                // culture, so "12.50" parses the same under a comma-decimal
                                // culture.
                                retVal.Amount = Convert.ToDecimal(_ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.Amount, CultureInfo.InvariantCulture);
                                retVal.PaymentTypeID = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.PaymentTypeID;
                                retVal.Reference1 = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.Reference1;
                                retVal.AVSResult = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.AVSResult;
                                retVal.CVVResult = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.CVVResult;
                                retVal.PaymentDescription = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.PaymentDescription;
                                retVal.TransactionDate = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.TransactionDate;
                            }
                            // Vault Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.VaultResponse != null)
                            {
                                // The GUID is copied only when the reply includes a VaultResponse
                                // section, so VaultGUID keeps its default otherwise.
                                retVal.VaultGUID = _ResponseXML.PaymentResponse[0].PaymentResponseType.VaultResponse.GUID;
                            }
                            // Customer Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.Customer != null)
                            {
                                // Name fields come from Customer.Name and address and email fields
                                // from Customer.Address.
                                retVal.FirstName = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Name.FirstName;
                                retVal.MiddleInitial = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Name.MI;
                                retVal.LastName = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Name.LastName;
                                retVal.Address1 = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.AddressLine1;
                                retVal.Address2 = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.AddressLine2;
                                retVal.City = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.City;
                                retVal.State = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.State;
                                retVal.ZipCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.ZipCode;
                                retVal.Country = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.Country;
                                retVal.EmailAddress = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.EmailAddress;
                            }
                        }
                        else
                        {
                            retVal.UnexpectedError = true;
                        }

                        // Log the XML
                        MemoryStream ms = XMLLogger.GenerateStreamFromString(resultString);
                        // The raw reply is logged without masking to PaymentResponse.xml, and
                        // every payment call uses that same file name.
                        if (XMLLogPath.Length > 0)
                        {
                            string paymentLogPath = Path.Combine(XMLLogPath, "PaymentResponse.xml");
                            XMLLogger.LogXML(paymentLogPath, ms);
                        }
                        ms.Close();
                        xmlReader.Close();
                    }
                }
            }
            // A nonzero StatusCode or a true UnexpectedError means none of the reply fields were
            // filled.
            return retVal;
        }
        #endregion

        #region Credit
        /// <summary>
        /// Handles a credit request with the same flow and mapping as GetPaymentResponse: the reply
        /// is parsed as Payment.Response_v1 and returned as a PaymentResponseObject. Only the
        /// helper, the CreditObject input and the CreditRequest and CreditResponse log file names
        /// differ.
        /// </summary>
        public SpsWrapper.Payment.PaymentResponseObject GetCreditResponse(SpsWrapper.Credit.CreditObject creditObject)
        {
            NorveTor.SpsWrapper.Credit.CreditHelper _Helper = new NorveTor.SpsWrapper.Credit.CreditHelper();
            string xmlPath = string.Empty;
            if (XMLLogPath.Length > 0)
                xmlPath = Path.Combine(XMLLogPath, "CreditRequest.xml");

            string xmlRequest = _Helper.PopulateData(creditObject, xmlPath);
            SpsModuleSdkCL.ModuleResponse _Response = GetResponse(xmlRequest);
            NorveTor.SpsWrapper.Payment.PaymentResponseObject retVal = new NorveTor.SpsWrapper.Payment.PaymentResponseObject();
            NorveTor.SpsWrapper.Payment.Response_v1 _ResponseXML = new NorveTor.SpsWrapper.Payment.Response_v1();

            // Set Exception Items
            retVal.StatusDescription = _Response.GetStatusDescription();
            retVal.StatusCode = _Response.GetStatusCode();
            // As with payments, parsing and response logging happen only for status 0.
            if (retVal.StatusCode == 0)
            {
                if (_Response.GetResponseLength() == 0)
                {
                    retVal.UnexpectedError = true;
                }
                else
                {
                    string resultString = _Response.GetResponseText();
                    using (StringReader sr = new StringReader(resultString))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
                        XmlReader xmlReader = XmlReader.Create(sr, settings);
                        xmlReader.Read();
                        _ResponseXML = new NorveTor.SpsWrapper.Payment.Response_v1();
                        XmlSerializer _Serializer = new XmlSerializer(typeof(NorveTor.SpsWrapper.Payment.Response_v1));
                        // Parsed with the payment reply type, so a credit reply needs the same
                        // root element and PaymentResponse entries that type expects.
                        _ResponseXML = (NorveTor.SpsWrapper.Payment.Response_v1)_Serializer.Deserialize(xmlReader);

                        if (_ResponseXML != null)
                        {
                            // Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.Response != null)
                            {
                                retVal.ResponseIndicator = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseIndicator;
                                retVal.ResponseCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseCode;
                                retVal.ResponseMessage = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseMessage;
                            }
                            // Transaction Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse != null)
                            {
                                retVal.AuthCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.AuthCode;
                                retVal.VANReference = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.VANReference;
                                retVal.TransactionID = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.TransactionID;
                                retVal.Last4 = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.Last4;
                                retVal.Amount = Convert.ToDecimal(_ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.Amount, CultureInfo.InvariantCulture);
                                retVal.PaymentTypeID = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.PaymentTypeID;
                                retVal.Reference1 = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.Reference1;
                                retVal.AVSResult = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.AVSResult;
                                retVal.CVVResult = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.CVVResult;
                                retVal.PaymentDescription = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.PaymentDescription;
                                retVal.TransactionDate = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.TransactionDate;
                            }
                            // Vault Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.VaultResponse != null)
                            {
                                retVal.VaultGUID = _ResponseXML.PaymentResponse[0].PaymentResponseType.VaultResponse.GUID;
                            }
                            // Customer Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.Customer != null)
                            {
                                retVal.FirstName = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Name.FirstName;
                                retVal.MiddleInitial = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Name.MI;
                                retVal.LastName = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Name.LastName;
                                retVal.Address1 = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.AddressLine1;
                                retVal.Address2 = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.AddressLine2;
                                retVal.City = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.City;
                                retVal.State = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.State;
                                retVal.ZipCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.ZipCode;
                                retVal.Country = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.Country;
                                retVal.EmailAddress = _ResponseXML.PaymentResponse[0].PaymentResponseType.Customer.Address.EmailAddress;
                            }
                        }
                        else
                        {
                            retVal.UnexpectedError = true;
                        }

                        // Log the XML
                        MemoryStream ms = XMLLogger.GenerateStreamFromString(resultString);
                        if (XMLLogPath.Length > 0)
                        {
                            // Credit replies go to their own file, so they are kept apart from
                            // payment reply logs.
                            string creditLogPath = Path.Combine(XMLLogPath, "CreditResponse.xml");
                            XMLLogger.LogXML(creditLogPath, ms);
                        }
                        ms.Close();
                        xmlReader.Close();

                    }
                }
            }
            return retVal;
        }
        #endregion

		#region Account Query
        /// <summary>
        /// Queries the merchant account and reports whether it is active and whether it has the
        /// credit card and virtual check services. Unlike the payment flows, account data is copied
        /// only when ResponseIndicator is A, and the logged reply has the merchant key masked.
        /// </summary>
        public SpsWrapper.AccountQuery.AccountQueryResponseObject GetAccountQueryResponse(SpsWrapper.AccountQuery.AccountQueryObject accountObject)
		{
            NorveTor.SpsWrapper.AccountQuery.AccountQueryHelper _Helper = new NorveTor.SpsWrapper.AccountQuery.AccountQueryHelper();
            string xmlPath = string.Empty;
            if (XMLLogPath.Length > 0)
                xmlPath = Path.Combine(XMLLogPath, "AccountQueryRequest.xml");

			// When xmlPath is not empty, AccountQueryHelper logs the request itself with the key
			// masked.
			string xmlRequest = _Helper.PopulateData(accountObject, xmlPath);
			SpsModuleSdkCL.ModuleResponse _Response = GetResponse(xmlRequest);
            NorveTor.SpsWrapper.AccountQuery.AccountQueryResponseObject retVal = new NorveTor.SpsWrapper.AccountQuery.AccountQueryResponseObject();
            retVal.StatusCode = _Response.GetStatusCode();
            retVal.StatusDescription = _Response.GetStatusDescription();
			
			if (retVal.StatusCode == 0)
			{
				if (_Response.GetResponseLength() == 0)
				{
                    retVal.UnexpectedError = true;
				}
				else 
				{
					string resultString = _Response.GetResponseText();

					using (StringReader sr = new StringReader(resultString))
					{
						XmlReaderSettings settings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
						XmlReader xmlReader = XmlReader.Create(sr, settings);
						xmlReader.Read();
						NorveTor.SpsWrapper.AccountQuery.Response_v1 _ResponseXML = new NorveTor.SpsWrapper.AccountQuery.Response_v1();
						XmlSerializer _Serializer = new XmlSerializer(typeof(NorveTor.SpsWrapper.AccountQuery.Response_v1));
						// Uses the account-query Response_v1, whose root holds a single
						// AccountQueryResponse rather than an array.
						_ResponseXML = (NorveTor.SpsWrapper.AccountQuery.Response_v1)_Serializer.Deserialize(xmlReader);

                        if (_ResponseXML != null)
                        {
                            // A reply without AccountQueryResponse leaves everything but the
                            // status at its defaults and does not set UnexpectedError.
                            if (_ResponseXML.AccountQueryResponse != null)
                            {
                                // The comparison is exact and case-sensitive. Any other indicator,
                                // including a lowercase a, leaves IsActive false, ResponseCode and
                                // ResponseMessage empty and both service flags false, without
                                // setting UnexpectedError.
                                if (_ResponseXML.AccountQueryResponse.Response.ResponseIndicator == "A")
                                {
                                    // IsActive follows the Active element, so a reply with
                                    // indicator A but Active false still reports an inactive
                                    // account.
                                    retVal.IsActive = _ResponseXML.AccountQueryResponse.Active;

                                    retVal.ResponseCode = _ResponseXML.AccountQueryResponse.Response.ResponseCode;
                                    retVal.ResponseMessage = _ResponseXML.AccountQueryResponse.Response.ResponseMessage;
                                    
                                    // A reply with no Services element leaves both service flags
                                    // false.
                                    if (_ResponseXML.AccountQueryResponse.Services != null)
                                    {
                                        // Each entry is checked against both names, so order and
                                        // duplicates do not matter. For Services of CREDITCARD and
                                        // OTHER, HasCreditCardService becomes true and
                                        // HasVirtualCheckService stays false.
                                        for (int i = 0; i < _ResponseXML.AccountQueryResponse.Services.Length; i++)
                                        {
                                            // Matches are exact and case-sensitive, so an entry of
                                            // creditcard does not set the flag.
                                            if (_ResponseXML.AccountQueryResponse.Services[i].ToString() == "CREDITCARD")
                                            {
                                                retVal.HasCreditCardService = true;
                                            }
                                            if (_ResponseXML.AccountQueryResponse.Services[i].ToString() == "VIRTUALCHECK")
                                            {
                                                retVal.HasVirtualCheckService = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            retVal.UnexpectedError = true;
                        }


                        // Log the XML
                        if (XMLLogPath.Length > 0)
                        {
                            // The reply type includes a Merchant with MerchantKey, so the caller's
                            // key is masked in the raw text before it is logged. Unlike the
                            // payment flow, this stream is created only when logging is on.
                            MemoryStream ms = XMLLogger.GenerateStreamFromString(AccountQuery.AccountQueryHelper.MaskMerchantKey(resultString, accountObject.MerchantKey));
                            string accountQueryLogPath = Path.Combine(XMLLogPath, "AccountQueryResponse.xml");
                            XMLLogger.LogXML(accountQueryLogPath, ms);
                            ms.Close();
                        }

						xmlReader.Close();
					}
				}
			}

			return retVal;
		}
		#endregion

        #region Void
        /// <summary>
        /// Voids a transaction. The reply is parsed with the payment reply type, but only the
        /// response block and the transaction date are copied into the VoidResponseObject.
        /// </summary>
        public SpsWrapper.Void.VoidResponseObject GetVoidResponse(SpsWrapper.Void.VoidObject voidObject)
        {
            NorveTor.SpsWrapper.Void.VoidHelper _Helper = new NorveTor.SpsWrapper.Void.VoidHelper();
            string xmlPath = string.Empty;
            if (XMLLogPath.Length > 0)
                xmlPath = Path.Combine(XMLLogPath, "VoidRequest.xml");

            string xmlRequest = _Helper.PopulateData(voidObject, xmlPath);
            SpsModuleSdkCL.ModuleResponse _Response = GetResponse(xmlRequest);
            NorveTor.SpsWrapper.Void.VoidResponseObject retVal = new NorveTor.SpsWrapper.Void.VoidResponseObject();
            retVal.StatusCode = _Response.GetStatusCode();
            retVal.StatusDescription = _Response.GetStatusDescription();

            if (retVal.StatusCode == 0)
            {
                if (_Response.GetResponseLength() == 0)
                {
                    retVal.UnexpectedError = true;
                }
                else
                {
                    string resultString = _Response.GetResponseText();

                    using (StringReader sr = new StringReader(resultString))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
                        XmlReader xmlReader = XmlReader.Create(sr, settings);
                        xmlReader.Read();
                        NorveTor.SpsWrapper.Payment.Response_v1 _ResponseXML = new NorveTor.SpsWrapper.Payment.Response_v1();
                        XmlSerializer _Serializer = new XmlSerializer(typeof(NorveTor.SpsWrapper.Payment.Response_v1));
                        // As in the payment flow, a root that does not match throws out of this
                        // method, and only the first PaymentResponse entry is read below.
                        _ResponseXML = (NorveTor.SpsWrapper.Payment.Response_v1)_Serializer.Deserialize(xmlReader);

                        if (_ResponseXML != null)
                        {
                            // Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.Response != null)
                            {
                                retVal.ResponseIndicator = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseIndicator;
                                retVal.ResponseCode = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseCode;
                                retVal.ResponseMessage = _ResponseXML.PaymentResponse[0].PaymentResponseType.Response.ResponseMessage;
                            }
                            // Transaction Response
                            if (_ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse != null)
                            {
                                // TransactionDate is the only transaction field a void reports;
                                // the other transaction fields in the reply are ignored.
                                retVal.TransactionDate = _ResponseXML.PaymentResponse[0].PaymentResponseType.TransactionResponse.TransactionDate;
                            }
                        }
                        else
                        {
                            retVal.UnexpectedError = true;
                        }

                        // Log the XML
                        if (XMLLogPath.Length > 0)
                        {
                            // The void reply is logged without masking to VoidResponse.xml.
                            MemoryStream ms = XMLLogger.GenerateStreamFromString(resultString);
                            string voidLogPath = Path.Combine(XMLLogPath, "VoidResponse.xml");
                            XMLLogger.LogXML(voidLogPath, ms);
                            ms.Close();
                        }

                        xmlReader.Close();
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region TransactionStatusQuery
        /// <summary>
        /// Looks up a transaction's settlement status. Mapping runs only when the status is 0 and
        /// the reply has TransactionStatustResponse. Only its first entry is read, giving the
        /// response block plus the settlement type, date and batch reference.
        /// </summary>
        public NorveTor.SpsWrapper.TransactionStatusQuery.TransactionStatusQueryResponseObject GetTransactionSettlementStatusResponse(SpsWrapper.TransactionStatusQuery.TransactionStatusQueryObject transactionStatusObject)
        {
            NorveTor.SpsWrapper.TransactionStatusQuery.TransactionStatusQueryHelper _Helper = new NorveTor.SpsWrapper.TransactionStatusQuery.TransactionStatusQueryHelper();
            string xmlPath = string.Empty;
            if (XMLLogPath.Length > 0)
                xmlPath = Path.Combine(XMLLogPath, "TransStatusQueryRequest.xml");

            string xmlRequest = _Helper.PopulateData(transactionStatusObject, xmlPath);
            SpsModuleSdkCL.ModuleResponse _Response = GetResponse(xmlRequest);
            NorveTor.SpsWrapper.TransactionStatusQuery.TransactionStatusQueryResponseObject retVal = new NorveTor.SpsWrapper.TransactionStatusQuery.TransactionStatusQueryResponseObject();
            retVal.StatusCode = _Response.GetStatusCode();
            retVal.StatusDescription = _Response.GetStatusDescription();

            if (retVal.StatusCode == 0)
            {
                if (_Response.GetResponseLength() == 0)
                {
                    retVal.UnexpectedError = true;
                }
                else
                {
                    string resultString = _Response.GetResponseText();

                    using (StringReader sr = new StringReader(resultString))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings() { ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true };
                        XmlReader xmlReader = XmlReader.Create(sr, settings);
                        xmlReader.Read();
                        NorveTor.SpsWrapper.TransactionStatusQuery.Response_v1 _ResponseXML = new NorveTor.SpsWrapper.TransactionStatusQuery.Response_v1();
                        XmlSerializer _Serializer = new XmlSerializer(typeof(NorveTor.SpsWrapper.TransactionStatusQuery.Response_v1));
                        // Parsed with the TransactionStatusQuery Response_v1 type, whose
                        // TransactionStatustResponse is indexed as an array.
                        _ResponseXML = (NorveTor.SpsWrapper.TransactionStatusQuery.Response_v1)_Serializer.Deserialize(xmlReader);

                        if (_ResponseXML != null)
                        {
                            // A reply without this element leaves the result at its defaults and
                            // does not set UnexpectedError.
                            if (_ResponseXML.TransactionStatustResponse != null)
                            {
                                // Response
                                retVal.ResponseIndicator = _ResponseXML.TransactionStatustResponse[0].TransactionStatusQueryResponse.Response.ResponseIndicator;
                                retVal.ResponseCode = _ResponseXML.TransactionStatustResponse[0].TransactionStatusQueryResponse.Response.ResponseCode;
                                retVal.ResponseMessage = _ResponseXML.TransactionStatustResponse[0].TransactionStatusQueryResponse.Response.ResponseMessage;
                                // TransactionSettlementStatus
                                retVal.SettlementType = Convert.ToInt32(_ResponseXML.TransactionStatustResponse[0].TransactionStatusQueryResponse.TransactionSettlementStatus.SettlementType);
                                // The settlement date and batch reference are copied as text
                                // without parsing.
                                retVal.SettlementDate = _ResponseXML.TransactionStatustResponse[0].TransactionStatusQueryResponse.TransactionSettlementStatus.SettlementDate;
                                retVal.SettlementBatchReference = _ResponseXML.TransactionStatustResponse[0].TransactionStatusQueryResponse.TransactionSettlementStatus.BatchReference;
                            }
                        }
                        else
                        {
                            retVal.UnexpectedError = true;
                        }

                        // Log the XML
                        if (XMLLogPath.Length > 0)
                        {
                            // Logged without masking to TransStatusQueryResponse.xml.
                            MemoryStream ms = XMLLogger.GenerateStreamFromString(resultString);
                            string statusPath = Path.Combine(XMLLogPath, "TransStatusQueryResponse.xml");
                            XMLLogger.LogXML(statusPath, ms);
                            ms.Close();
                        }

                        xmlReader.Close();
                    }
                }
            }

            return retVal;
        }
        #endregion

        #region Transaction ID
        /// <summary>
        /// Returns the unique ID from a new ModuleClient; no request XML is built and nothing is
        /// logged.
        /// </summary>
        public string GetTransactionID()
        {
            SpsModuleSdkCL.ModuleClient _Client = new SpsModuleSdkCL.ModuleClient();
            return _Client.GetUniqueID();
        }
        #endregion
    }
}
