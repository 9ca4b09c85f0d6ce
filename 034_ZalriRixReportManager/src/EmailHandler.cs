using Microsoft.Office.Interop.Outlook;
using Sage.Diagnostics;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace ZalriRix.ReportManager
{
    /// <summary>
    /// Handles the 'GetField' results for email settings
    /// </summary>
    public class EmailHandler
    {
        /// <summary>
        /// The override record in msctbl stores its fields separated by this character; the
        /// user-specific parsers below split on it, while the table reads split on tabs.
        /// </summary>
        private static String DELIM = '¥'.ToString();

        public enum EmailMethod
        {
            Undefined = 0,
            Outlook = 1,
            CompanySmtp = 2,
            AlternateSmtp = 3,
            Twilio = 4,
            // Names the screens use for the same methods.
            None = Undefined, NONE = Undefined, Other = Undefined,
            MicrosoftOutlook = Outlook, OutlookEmail = Outlook, SMTPOutlook = Outlook, OnYourOwn = Outlook,
            SMTP = CompanySmtp,
            Exchange = AlternateSmtp
        }

        public enum EmailSource
        {
            Default = 0,
            Alerts = 1,
            Dispatch = 2,
            Reporting = 3,
            SARA = 4,
            DirectDeposit = 5,
            ACH = 6,
            Statement = 7,
            MobileAppInvite = 8,
            TimeRejection = 9,
            // Names the screens use; screens without a source of their own use the default one.
            MasterBuilder = Default, Email = Default, EmailCenter = Default, History = Default, Estimating = Default,
            Sage100C = Default, ClientDocumentsEmail = Default,
            Report = Reporting, Reports = Reporting, Schedule = Reporting, WorkStation = Reporting,
            PayrollChecks = DirectDeposit, PR_DIRECT_DEPOSIT_ADVICE_FORM = DirectDeposit,
            ACHPayments = ACH, AP_VENDOR_ACH_ADVICE_FORM = ACH,
            Statements = Statement, StatementDistribution = Statement, AR_FINANCE_CHARGE_INVOICE_FORM = Statement, Client = Statement,
        }

        /// <summary>
        /// Derives a user's SMTP choice from the legacy msctbl override record. With no override
        /// row the result is CompanySmtp; only a first field of "override" (any case) gives
        /// AlternateSmtp.
        /// </summary>
        private static EmailMethod GetUsersDefaultSmtpServerOption(NorveTor.SQL.Connection connection, string userName, out bool requiresAuthentication)
        {
            requiresAuthentication = false;
            EmailMethod result = EmailMethod.CompanySmtp;

            // Need to check for the 'override' and assume a System usage if not found.
            string emailOverride = MiddleMan.GetField(connection, "msctbl", "DtaLin", MBString.Str_Pad_Wrd("OVERRIDE" + userName, 150), "dtanme");
            if (emailOverride.Length > 0)
            {
                // Consumes the first field, which names the override type; the rest of
                // emailOverride is parsed further only on the AlternateSmtp branch.
                string overrideType = MBString.Str_Nxt_Stx(ref emailOverride, DELIM);
                if (overrideType.ToLower() == "override")
                {
                    result = EmailMethod.AlternateSmtp;
                    // Str_Nxt_Str(4, ...) reads the fourth remaining field, counted after the type
                    // field was removed. A value of 0 gives false and any other number gives true.
                    requiresAuthentication = Convert.ToBoolean(MBString.Str_Num_Val(MBString.Str_Nxt_Str(4, ref emailOverride, DELIM)));
                }
                else
                {
                    // A row that is not an "override" falls back to the company-wide
                    // authentication flag, but the result stays CompanySmtp.
                    requiresAuthentication = Convert.ToBoolean(MBString.Str_Num_Val(MiddleMan.GetField(connection, "cmpany", "reqaut", "")));
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the legacy return address and authentication user from msctbl, both keyed by a
        /// prefix plus the user name padded to 150. The password output is always empty.
        /// </summary>
        private static void GetUsersDefaultAddressesAndPassword(NorveTor.SQL.Connection connection, string userName, out string returnAddress, out string authenticationAddress, out string password)
        {
            returnAddress = String.Empty;
            authenticationAddress = String.Empty;
            password = String.Empty;
            string emailData = String.Empty;
            string errMsg = String.Empty;

            // Retrieve the return address for the provided user name.
            returnAddress = MiddleMan.GetField(connection, "msctbl", "dtalin", MBString.Str_Pad_Wrd("RETRNEMAIL" + userName, 150), "dtanme");

            // Retrieve the alternate authentication info for the provided user name.
            authenticationAddress = MiddleMan.GetField(connection, "msctbl", "dtalin", MBString.Str_Pad_Wrd("EMAILUSER" + userName, 150), "dtanme");

            // Retrieve the password tied to the authentication user.
            password = String.Empty;
        }

        /// <summary>
        /// Retrieves the data strings created for overriding the default email server and breaks it apart into its
        /// smaller pieces. This data is used for the default S100 email server as part of the core hub system message.
        /// </summary>
        /// <param name="connection">The active RENBEREN connection to run queries against.</param>
        /// <returns>A structure of data instantiated from the override string if any information was found.</returns>
        private static SmtpConnectionInfo GetUsersDefaultOverrideConnectionInfo(NorveTor.SQL.Connection connection, string userName)
        {
            // With no override row every field keeps its default: Server is null, not empty, so
            // callers test it with IsNullOrEmpty.
            SmtpConnectionInfo connectionInfo = new SmtpConnectionInfo();

            // Need to check for the 'override' and assume a System usage if not found.
            string emailOverride = MiddleMan.GetField(connection, "msctbl", "DtaLin", MBString.Str_Pad_Wrd("OVERRIDE" + userName, 150), "dtanme");
            if (emailOverride.Length > 0)
            {
                // Drops the leading type field so the next read returns the server name.
                MBString.Str_Nxt_Stx(ref emailOverride, DELIM);
                connectionInfo.Server = MBString.Str_Nxt_Stx(ref emailOverride, DELIM);
                connectionInfo.Port = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref emailOverride, DELIM));
                // Str_Nxt_Str(2, ...) skips one field and takes the one after it. Removing or
                // reordering the earlier reads would shift which field this picks up.
                connectionInfo.RequiresAuthentication = Convert.ToBoolean(MBString.Str_Num_Val(MBString.Str_Nxt_Str(2, ref emailOverride, DELIM)));

                // The override record carries no SSL flag, account or password, so these are fixed
                // to off and empty.
                connectionInfo.UseSSL = false;
                connectionInfo.AccountName = String.Empty;
                connectionInfo.Password = String.Empty;
            }

            return connectionInfo;
        }

        /// <summary>
        /// Uses the 'GetField' routine to retrieve the users preferred email server selection.
        /// </summary>
        /// <param name="connection">The connection to use for retrieving the email server option.</param>
        /// <param name="userName">The user name to seek the selected email server option for.</param>
        /// <returns>The selected email server option retrieved for the passed user.</returns>
        public static EmailMethod GetUsersEmailMethod(NorveTor.SQL.Connection connection, string userName, EmailSource mailSource)
        {
            EmailMethod emailMethod = EmailMethod.Undefined;

            Dictionary<string, string> whereClause = new Dictionary<string, string>();
            // usrnme is stored padded to 128 characters; the where clause must pad the same way or
            // no row matches.
            whereClause.Add("usrnme", MBString.Str_Pad_Wrd(userName, 128));
            whereClause.Add("source", ((Int32)mailSource).ToString());
            string methodData = MiddleMan.GetField(connection, "emlsrv", "method", whereClause);
            if (methodData.Length > 0)
            {
                // Only the first tab-separated field is used. A non-numeric value yields 0, which
                // is Undefined and falls through to the defaults below.
                emailMethod = (EmailMethod)(Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref methodData, "\t"));
            }

            if (emailMethod == EmailMethod.Undefined)
            {
                // Check for a default option if the record was found but the email method is undefined.
                whereClause = new Dictionary<string, string>();
                whereClause.Add("usrnme", MBString.Str_Pad_Wrd(userName, 128));
                whereClause.Add("source", ((Int32)EmailSource.Default).ToString());
                methodData = MiddleMan.GetField(connection, "emlsrv", "method", whereClause);
                if (methodData.Length > 0)
                {
                    emailMethod = (EmailMethod)(Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref methodData, "\t"));
                }
                else
                {
                    bool requiresAuthentication = false;
                    // The msctbl fallback never returns Undefined, so reaching this branch always
                    // leads to a save.
                    emailMethod = GetUsersDefaultSmtpServerOption(connection, userName, out requiresAuthentication);
                }

                // Save the determined email method.
                if (emailMethod != EmailMethod.Undefined)
                {
                    // Suppressed so this read path never shows a message box. This save also
                    // writes the Default-source row, overwriting any existing default with the
                    // method found here.
                    SetUsersEmailMethod(connection, userName, mailSource, emailMethod, true);
                }
            }

            return emailMethod;
        }

        public enum IsValidResult
        {
            Ok = 0,
            MissingOrInvalidInformation,
            EmailMethodNotSelected,
            // Names the screens use for the same results.
            OK = Ok,
            Invalid = MissingOrInvalidInformation, INVALID = MissingOrInvalidInformation, InvalidSettings = MissingOrInvalidInformation,
            MapiServerNotSet = MissingOrInvalidInformation, SettingsForCompanyNotFound = MissingOrInvalidInformation,
            KO_RequiredFields_EmailMethod_NA = EmailMethodNotSelected
        }

        /// <summary>
        /// Determines whether the selected email method is valid for the received supporting data.
        /// <para>
        /// For instance, when the ReportManager tries to use the Outlook option, there must be
        /// an email address present in the emlset file for the logged in user name. If there is
        /// not, the result indicates missing or invalid information.
        /// </para>
        /// <para>
        /// The authentication option is not considered because we don't have enough data; authentication
        /// requires a username and password.
        /// </para>
        /// </summary>
        /// <param name="connection">The connection to be used for retrieving the supporting data.</param>
        /// <param name="userName">The user name to search the emlset table for.</param>
        /// <param name="emailMethod">The email method.</param>
        /// <returns>The result of validating the email method.</returns>
        public static IsValidResult IsValidEmailMethod(NorveTor.SQL.Connection connection, string userName, EmailMethod emailMethod)
        {
            IsValidResult result = IsValidResult.Ok;
            switch (emailMethod)
            {
                case EmailMethod.Outlook:
                case EmailMethod.Twilio:
                    // This call can save a default address as a side effect, so validation is not
                    // read-only.
                    string emlAdr = GetUsersEmailAddress(connection, userName, emailMethod);
                    if (emlAdr.Length == 0 || MBString.Str_Valid_Email(emlAdr) == false)
                    {
                        result = IsValidResult.MissingOrInvalidInformation;
                    }
                    break;
                case EmailMethod.CompanySmtp:
                case EmailMethod.AlternateSmtp:
                    SmtpConnectionInfo connectionInfo = new SmtpConnectionInfo();
                    if (emailMethod == EmailMethod.CompanySmtp)
                    {
                        connectionInfo = GetCompanySmtpConnectionInfo(connection, userName);
                    }
                    else
                    {
                        connectionInfo = GetAlternateSmtpConnectionInfo(connection, userName);
                    }

                    // The account name doubles as the sender address, so it must pass the same
                    // email-format check.
                    if (connectionInfo.AccountName.Length == 0 || MBString.Str_Valid_Email(connectionInfo.AccountName) == false)
                    {
                        result = IsValidResult.MissingOrInvalidInformation;
                    }

                    // This check runs after the account check and may set the same result again;
                    // either failure gives MissingOrInvalidInformation.
                    if (connectionInfo.RequiresAuthentication && connectionInfo.Password.Length == 0)
                    {
                        result = IsValidResult.MissingOrInvalidInformation;
                    }
                    break;
                // Undefined and any unknown value end up here.
                default:
                    result = IsValidResult.EmailMethodNotSelected;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Determines a user's email address for the given email method. If an email address was not found,
        /// alternate default locations will be checked to see if a default exists.
        /// </summary>
        /// <param name="connection">The connection to retrieve the email address with.</param>
        /// <param name="userName">The selected user to seek an email address for.</param>
        /// <param name="emailMethod">The email method to seek the email address for.</param>
        /// <returns>The email address found for the specified user and email method.</returns>
        public static String GetUsersEmailAddress(NorveTor.SQL.Connection connection, string userName, EmailMethod emailMethod)
        {
            string emlAdr = string.Empty;
            string fieldName = string.Empty;

            // Setup the fieldMap to retrieve the correct emlset field value based on the method.
            switch (emailMethod)
            {
                case EmailMethod.Outlook:
                    fieldName = "otleml";
                    break;
                case EmailMethod.CompanySmtp:
                    fieldName = "cmpeml";
                    break;
                case EmailMethod.AlternateSmtp:
                    fieldName = "alteml";
                    break;
                case EmailMethod.Twilio:
                    fieldName = "twleml";
                    break;
            }

            // Every known field name is six characters; an unknown method leaves the name empty
            // and skips the query.
            if (fieldName.Length == 6)
            {
                emlAdr = MiddleMan.GetField(connection, "emlset", fieldName, MBString.Str_Pad_Wrd(userName, 128), "usrnme");
            }

            // Check the defaults for an address that may exist (smpt based email servers only).
            if (emlAdr.Length == 0)
            {
                if (emailMethod == EmailMethod.AlternateSmtp || emailMethod == EmailMethod.CompanySmtp)
                {
                    bool reqAuth = false;
                    string retnAdr = string.Empty;
                    string authAdr = string.Empty;
                    string authPass = string.Empty;
                    GetUsersDefaultAddressesAndPassword(connection, userName, out retnAdr, out authAdr, out authPass);
                    EmailMethod defaultMethod = GetUsersDefaultSmtpServerOption(connection, userName, out reqAuth);

                    // Check if the default is for this type of email option.
                    if (defaultMethod == emailMethod)
                    {
                        string defaultEmailAddress = string.Empty;
                        string defaultEmailPass = string.Empty;

                        // With authentication the login user is the sender address; otherwise the
                        // return address is used. The password from the legacy source is always
                        // empty here.
                        if (reqAuth)
                        {
                            defaultEmailAddress = authAdr;
                            defaultEmailPass = authPass;
                        }
                        else
                        {
                            defaultEmailAddress = retnAdr;
                        }

                        // Save the found default in the proper location and method.
                        SetUsersEmailAddressAndPassword(connection, userName, emailMethod, defaultEmailAddress, defaultEmailPass);

                        // Return the default email address to the caller.
                        emlAdr = defaultEmailAddress;
                    }
                }
            }

            return emlAdr;
        }

        /// <summary>
        /// Sets the email address and password for the searched user. The handling of the arguments depends
        /// on the email method used.
        /// <para>
        /// The password does not need to be present in order to be saved, since there are times where the user
        /// should not enter the authentication data themselves.
        /// </para>
        /// <para>
        /// This routine avoids using FldSet due to the large number of tables it would require referring to be
        /// present on the machine using the method.
        /// </para>
        /// </summary>
        /// <param name="connection">The connection to save the information with.</param>
        /// <param name="userName">The user to perform the save operation for.</param>
        /// <param name="emailMethod">The email option selected to save the email address with.</param>
        /// <param name="emailAddress">The default email address to save, for the email option selected.</param>
        /// <param name="password">The password to save for the default email address being saved, for the email option selected.</param>
        private static void SetUsersEmailAddressAndPassword(NorveTor.SQL.Connection connection, string userName, EmailMethod emailMethod, string emailAddress, string password)
        {
            // fields is filled only in the AlternateSmtp case and is never read.
            string[] fields = new string[11];
            List<string> keyFields = new List<string>();
            List<RecordDataInfo> upData = new List<RecordDataInfo>();

            // Add the user name to the recordset to be updated.
            upData.Add(new RecordDataInfo("usrnme", userName));
            // usrnme is the key column, so IsUpdatedRecord matches the existing row on it or adds
            // a new one.
            keyFields.Add("usrnme");

            // Twilio and Undefined add only the user name, so the save leaves the address columns
            // untouched.
            switch (emailMethod)
            {
                case EmailMethod.Outlook:
                    upData.Add(new RecordDataInfo("otleml", emailAddress));
                    break;
                case EmailMethod.CompanySmtp:
                    upData.Add(new RecordDataInfo("cmpeml", emailAddress));
                    upData.Add(new RecordDataInfo("cmppas", password));
                    break;
                case EmailMethod.AlternateSmtp:
                    upData.Add(new RecordDataInfo("alteml", emailAddress));
                    upData.Add(new RecordDataInfo("altpas", password));
                    fields[1] = userName;
                    break;
            }

            try
            {
                // The IsUpdatedRecord will perform an add with this data if the username is not found in the emlset table.
                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                {
                    MiddleMan.IsUpdatedRecord(transaction, "emlset", upData, MBString.Str_Pad_Wrd(userName, 128), "usrnme", keyFields);
                    transaction.Commit();
                }
            }
            catch (SQLException err)
            {
                Log.Exception(err, "", "");
            }
        }

        /// <summary>
        /// Sets the email method for the user.
        /// </summary>
        /// <param name="connection">An open connection to use.</param>
        /// <param name="userName">The user to save the setting for.</param>
        /// <param name="emailMethod">The email method option to set.</param>
        public static void SetUsersEmailMethod(NorveTor.SQL.Connection connection, string userName, EmailSource mailSource, EmailMethod emailMethod)
        {
            SetUsersEmailMethod(connection, userName, mailSource, emailMethod, false);
        }

        /// <summary>
        /// Sets the email method for the user.
        /// </summary>
        /// <param name="connection">An open connection to use.</param>
        /// <param name="userName">The user to save the setting for.</param>
        /// <param name="emailMethod">The email method option to set.</param>
        /// <param name="suppressMessage">If set true, the exception is not reported to the user.</param>
        public static void SetUsersEmailMethod(NorveTor.SQL.Connection connection, string userName, EmailSource mailSource, EmailMethod emailMethod, bool suppressMessage)
        {
            List<RecordDataInfo> upData = new List<RecordDataInfo>();
            upData.Add(new RecordDataInfo("method", ((Int32)emailMethod).ToString()));
            Dictionary<string, string> inData = new Dictionary<string, string>();
            // Padded to 128 to match the key format used by the reads.
            inData.Add("usrnme", MBString.Str_Pad_Wrd(userName, 128));
            inData.Add("source", ((Int32)mailSource).ToString());

            // Create also a 'default' email method if a record is not found.
            List<RecordDataInfo> upDataDefault = new List<RecordDataInfo>();
            upDataDefault.Add(new RecordDataInfo("method", ((Int32)emailMethod).ToString()));
            Dictionary<string, string> inDataDefault = new Dictionary<string, string>();
            inDataDefault.Add("usrnme", MBString.Str_Pad_Wrd(userName, 128));
            inDataDefault.Add("source", ((Int32)EmailSource.Default).ToString());

            try
            {
                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                {
                    MiddleMan.IsUpdatedRecord(transaction, "emlsrv", upData, inData);
                    MiddleMan.IsUpdatedRecord(transaction, "emlsrv", upDataDefault, inDataDefault);
                    // Both rows commit together; an exception before this line leaves neither
                    // change applied.
                    transaction.Commit();
                }
            }
            catch (SQLException err)
            {
                Log.Exception(err, "", "");
                if (suppressMessage == false)
                {
                    MBMessageBox.mbMsgBox("Unable to complete operation: " + err.Message);
                }
            }
        }

        /// <summary>
        /// Carrier for one outgoing message. BCC is accepted but no send path reads it, and
        /// DeliveryDate is used only by Outlook and Twilio.
        /// </summary>
        public class EmailData
        {
            public string From = string.Empty;
            public readonly List<string> To = new List<string>();
            public readonly List<string> CC = new List<string>();
            public readonly List<string> BCC = new List<string>();
            public string Subject = string.Empty;
            public string Body = string.Empty;
            public MailPriority Priority;
            public bool RequestReadReceipt;
            public DateTime DeliveryDate;
            public readonly List<string> Attachments = new List<string>();
        }

        public struct SmtpConnectionInfo
        {
            public string Server;
            public int Port;
            public bool UseSSL;
            public bool RequiresAuthentication;
            public string AccountName;
            public string Password;
        }

        /// <summary>
        /// Converts the email method from an enumeration to the string set in the emlset email
        /// message information.
        /// </summary>
        /// <param name="mailMethod">The mailMethod enumeration member to convert into string form.</param>
        /// <returns>The string representation of the requested email method.</returns>
        public static string ServerOptionToString(EmailMethod mailMethod)
        {
            // The enumeration gives some members more than one name; the stored string is the first name.
            switch (mailMethod)
            {
                case EmailMethod.Undefined: return nameof(EmailMethod.Undefined);
                case EmailMethod.Outlook: return nameof(EmailMethod.Outlook);
                case EmailMethod.CompanySmtp: return nameof(EmailMethod.CompanySmtp);
                case EmailMethod.AlternateSmtp: return nameof(EmailMethod.AlternateSmtp);
                case EmailMethod.Twilio: return nameof(EmailMethod.Twilio);
            }
            return mailMethod.ToString();
        }

        /// <summary>
        /// Converts the string based mail method from the enumeration set in the emlset email
        /// handler data record into the enumerated member.
        /// </summary>
        /// <param name="smtpServer">The string form of the mailMethod enumeration.</param>
        /// <returns>The enumerated member that matches the string form.</returns>
        public static EmailMethod ServerOptionFromString(string smtpServer)
        {
            if (smtpServer == nameof(EmailMethod.Outlook))
            {
                return EmailMethod.Outlook;
            }
            else if (smtpServer == nameof(EmailMethod.CompanySmtp))
            {
                return EmailMethod.CompanySmtp;
            }
            else if (smtpServer == nameof(EmailMethod.AlternateSmtp))
            {
                return EmailMethod.AlternateSmtp;
            }
            else if (smtpServer == nameof(EmailMethod.Twilio))
            {
                return EmailMethod.Twilio;
            }

            // Return a default.
            return EmailMethod.CompanySmtp;
        }

        /// <summary>
        /// Retrieves the smtp connection information from the given connection and user name.
        /// </summary>
        /// <param name="connection">The connection to retrieve the smtp connection information with.</param>
        /// <param name="userName">The user to remove the information for. This is only used for the email account name and password.</param>
        /// <returns>The populated smtp connection information.</returns>
        public static SmtpConnectionInfo GetCompanySmtpConnectionInfo(NorveTor.SQL.Connection connection, string userName)
        {
            SmtpConnectionInfo connectionInfo = new SmtpConnectionInfo();

            string server = string.Empty;
            int port = 0;
            bool useSsl = false;
            bool requiresAuthentication = false;
            string accountName = string.Empty;
            string password = string.Empty;

            // Fields come back tab-separated in the order emlsvr, svrprt, reqaut, usessl. After
            // three reads, what remains is the SSL flag.
            string connectionInfoString = MiddleMan.GetField(connection, "cmpany", "emlsvr,svrprt,reqaut,usessl", "");
            if (connectionInfoString.Length > 0)
            {
                server = MBString.Str_Nxt_Str(1, ref connectionInfoString, "\t");
                port = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref connectionInfoString, "\t"));
                requiresAuthentication = Convert.ToBoolean((Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref connectionInfoString, "\t")));
                // The remainder is parsed whole, so it must hold nothing but the last field.
                useSsl = Convert.ToBoolean((Int32)MBString.Str_Num_Val(connectionInfoString));
            }

            // This can save a legacy default address for the user as a side effect.
            accountName = GetUsersEmailAddress(connection, userName, EmailMethod.CompanySmtp);
            password = GetUsersSmtpPassword(connection, userName, EmailMethod.CompanySmtp);

            connectionInfo.Server = server;
            connectionInfo.Port = port;
            connectionInfo.UseSSL = useSsl;
            connectionInfo.RequiresAuthentication = requiresAuthentication;
            connectionInfo.AccountName = accountName;
            connectionInfo.Password = password;

            return connectionInfo;
        }

        /// <summary>
        /// Retrieves the alternate smtp connection information from the given connection and user name.
        /// </summary>
        /// <param name="connection">The connection to retrieve the alternate smtp connection information with.</param>
        /// <param name="userName">The user to remove the information for.</param>
        /// <returns>The populated alternate smtp connection information.</returns>
        public static SmtpConnectionInfo GetAlternateSmtpConnectionInfo(NorveTor.SQL.Connection connection, string userName)
        {
            SmtpConnectionInfo connectionInfo = new SmtpConnectionInfo();

            string server = string.Empty;
            int port = 0;
            bool useSsl = false;
            bool requiresAuthentication = false;
            string accountName = string.Empty;
            string password = string.Empty;

            string connectionInfoString = MiddleMan.GetField(connection, "emlset", "altsrv,altprt,altath,altssl", MBString.Str_Pad_Wrd(userName, 128), "usrnme");
            if (connectionInfoString.Length > 0)
            {
                server = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                port = (Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref connectionInfoString, "\t"));
                requiresAuthentication = Convert.ToBoolean((Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref connectionInfoString, "\t")));
                useSsl = Convert.ToBoolean((Int32)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref connectionInfoString, "\t")));
            }

            // There are times where a user has already saved their alternate email information, but got there for an override option configured by
            // Core Hub. Because of this, the server was never found in the msctbl that is needed to populate the 'override' record, leaving it blank.
            if (server.Length == 0)
            {
                // Check if the data is available in the override.
                SmtpConnectionInfo overrideConnection = GetUsersDefaultOverrideConnectionInfo(connection, userName);
                // useSsl is left as read from emlset, because the override record has no SSL
                // field.
                if (string.IsNullOrEmpty(overrideConnection.Server) == false)
                {
                    server = overrideConnection.Server;
                    port = overrideConnection.Port;
                    requiresAuthentication = overrideConnection.RequiresAuthentication;
                    // The saved alternate address, password and SSL flag are kept when the
                    // override server details are written back to emlset.
                    overrideConnection.UseSSL = useSsl;
                    overrideConnection.AccountName = MiddleMan.GetField(connection, "emlset", "alteml", MBString.Str_Pad_Wrd(userName, 128), "usrnme");
                    overrideConnection.Password = GetUsersSmtpPassword(connection, userName, EmailMethod.AlternateSmtp);
                    SetAlternateSmtpConnectionInfo(connection, userName, overrideConnection);
                }
            }

            accountName = GetUsersEmailAddress(connection, userName, EmailMethod.AlternateSmtp);
            password = GetUsersSmtpPassword(connection, userName, EmailMethod.AlternateSmtp);

            connectionInfo.Server = server;
            connectionInfo.Port = port;
            connectionInfo.UseSSL = useSsl;
            connectionInfo.RequiresAuthentication = requiresAuthentication;
            connectionInfo.AccountName = accountName;
            connectionInfo.Password = password;

            return connectionInfo;
        }

        /// <summary>
        /// Gets a boolean indicating whether there are global twilio settings present in the installation.
        /// </summary>
        /// <returns>True if there are global twilio settings present in the installation, false if there are not.</returns>
        public static bool HasGlobalTwilioSettings()
        {
            string twilioSettingsFile = PathHelper.GetTwilioSettingsFile();
            if (File.Exists(twilioSettingsFile) == false)
            {
                File.WriteAllText(twilioSettingsFile, Twilio.Configuration.Serialize(new Twilio.Configuration()));
            }

            Twilio.Configuration config = Twilio.Configuration.Deserialize(File.ReadAllText(twilioSettingsFile));
            return string.IsNullOrEmpty(config.SenderIdentity) == false && string.IsNullOrEmpty(config.ApiKey) == false;
        }

        /// <summary>
        /// Gets the twilio configuration that should be used when sending twilio email.
        /// </summary>
        /// <param name="connection">The connection to retrieve specific sender information with if there are no global settings.</param>
        /// <param name="userName">If there are no global settings, then specific sender info is retrieved for this username.</param>
        /// <returns>The twilio configuration that should be used when sending emails.</returns>
        public static Twilio.Configuration GetTwilioConfiguration(NorveTor.SQL.Connection connection, string userName)
        {
            Twilio.Configuration configuration = new Twilio.Configuration();

            if (HasGlobalTwilioSettings())
            {
                // Retrieve the global settings.
                string twilioSettingsFile = PathHelper.GetTwilioSettingsFile();
                // HasGlobalTwilioSettings has just ensured the file exists, so this branch is
                // reached only if it is removed in between.
                if (System.IO.File.Exists(twilioSettingsFile) == false)
                {
                    // If the file doesn't exist, then just create an empty one.
                    File.WriteAllText(twilioSettingsFile, Twilio.Configuration.Serialize(new Twilio.Configuration()));
                }

                Twilio.Configuration globalConfiguration = Twilio.Configuration.Deserialize(File.ReadAllText(twilioSettingsFile));
                configuration.SenderIdentity = globalConfiguration.SenderIdentity;
                configuration.ApiKey = globalConfiguration.ApiKey;
            }

            // Retrieve the general information from the company file or just override global settings.
            string connectionInfoString = MiddleMan.GetField(connection, "cmpany", "twlnme,twleml,twlsid,twlkey,twlbcc", "");
            if (connectionInfoString.Length > 0)
            {
                configuration.Name = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                configuration.Email = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");

                if (string.IsNullOrEmpty(configuration.SenderIdentity) || string.IsNullOrEmpty(configuration.ApiKey))
                {
                    configuration.SenderIdentity = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                    configuration.ApiKey = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                }
                else
                {
                    // Skips the company identity and key so that the BCC flag that follows lines
                    // up.
                    MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                    MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                }

                // Only the value 1 turns BCC on; any other number or blank leaves it off.
                configuration.IncludeSenderInBCC = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref connectionInfoString, "\t")) == 1;
            }

            // Retrieve user specific information. This overrides company-wide settings.
            connectionInfoString = MiddleMan.GetField(connection, "emlset", "twlnme,twleml", MBString.Str_Pad_Wrd(userName, 128), "usrnme");
            // Values of three characters or fewer are treated as no user data; for example, two
            // tabs for two empty fields give length 2.
            if (connectionInfoString.Length > 3)
            {
                configuration.Name = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
                configuration.Email = MBString.Str_Nxt_Stx(ref connectionInfoString, "\t");
            }

            return configuration;
        }

        #region " SMPT Server Information "

        /// <summary>
        /// Only the SMTP methods have a stored password; other methods return empty without a
        /// query.
        /// </summary>
        private static string GetUsersSmtpPassword(NorveTor.SQL.Connection connection, string userName, EmailMethod emailMethod)
        {
            string password = string.Empty;
            string fieldName = string.Empty;

            // Setup the fieldName to retrieve the correct emlset field value based on the method.
            switch (emailMethod)
            {
                case EmailMethod.CompanySmtp:
                    fieldName = "cmppas";
                    break;
                case EmailMethod.AlternateSmtp:
                    fieldName = "altpas";
                    break;
            }

            if (fieldName.Length == 6)
            {
                password = MiddleMan.GetField(connection, "emlset", fieldName, MBString.Str_Pad_Wrd(userName, 128), "usrnme");
            }

            return password;
        }

        /// <summary>
        /// Upserts the alternate server row for the user. otleml, cmpeml and cmppas go in as
        /// keyFields, not as data, so IsUpdatedRecord handles those columns.
        /// </summary>
        private static void SetAlternateSmtpConnectionInfo(NorveTor.SQL.Connection connection, string userName, SmtpConnectionInfo connectionInfo)
        {
            List<string> keyFields = new List<string>();
            List<RecordDataInfo> upData = new List<RecordDataInfo>();

            // Clear out the save on add fields to possibly be used. (Union previously did this, and it may be important for backwards compatibility, and because this controls the sent email fields.)
            keyFields.Add("otleml");
            keyFields.Add("cmpeml");
            keyFields.Add("cmppas");

            upData.Add(new RecordDataInfo("usrnme", userName));
            upData.Add(new RecordDataInfo("altsrv", connectionInfo.Server));
            upData.Add(new RecordDataInfo("altprt", connectionInfo.Port.ToString()));
            // Booleans are stored as 0 or 1, matching the numeric parse on read.
            upData.Add(new RecordDataInfo("altath", Convert.ToInt16(connectionInfo.RequiresAuthentication).ToString()));
            upData.Add(new RecordDataInfo("altssl", Convert.ToInt16(connectionInfo.UseSSL).ToString()));
            upData.Add(new RecordDataInfo("alteml", connectionInfo.AccountName));
            upData.Add(new RecordDataInfo("altpas", connectionInfo.Password));

            // The IsUpdatedRecord will perform an add with this data if the username is not found in the emlset table.
            try
            {
                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                {
                    // The key here is the raw user name, while other emlset calls pad it to 128;
                    // the match depends on how IsUpdatedRecord compares them.
                    MiddleMan.IsUpdatedRecord(transaction, "emlset", upData, userName, "usrnme", keyFields);
                    transaction.Commit();
                }
            }
            catch (SQLException err)
            {
                Log.Exception(err, "", "");
            }
        }

        #endregion

        /// <summary>
        /// Sends an email using the provided email method, details and other information.
        /// </summary>
        /// <param name="connection">The connection to use when searching for information needed based on the email method.</param>
        /// <param name="userName">The username of the person sending the email for method selection.</param>
        /// <param name="mailMethod">The mail protocol to use.</param>
        /// <param name="emailData">The email data with email properties and attachments.</param>
        /// <param name="failureMessage">The user facing message to show when email fails to send.</param>
        /// <returns>True on success, false on failure.</returns>
        public static bool SendEmail(NorveTor.SQL.Connection connection, string userName, EmailMethod mailMethod, EmailData emailData, ref string failureMessage)
        {
            bool result = false;

            switch (mailMethod)
            {
                case EmailMethod.Undefined:
                    result = false;
                    failureMessage = "Email method is undefined.";
                    break;
                case EmailMethod.CompanySmtp:
                case EmailMethod.AlternateSmtp:
                    result = SendEmailUsingSmtpClient(connection, userName, mailMethod, emailData, out failureMessage);
                    break;
                case EmailMethod.Outlook:
                    result = SendEmailUsingOutlook(emailData, out failureMessage);
                    break;
                case EmailMethod.Twilio:
                    result = SendEmailUsingTwilio(connection, userName, emailData, out failureMessage);
                    break;
            }

            return result;
        }

        private static bool SendEmailUsingSmtpClient(NorveTor.SQL.Connection connection, string userName, EmailMethod mailMethod, EmailData emailData, out string failureMessage)
        {
            bool result = false;
            failureMessage = string.Empty;

            SmtpConnectionInfo smtpInfo;
            if (mailMethod == EmailMethod.AlternateSmtp)
            {
                smtpInfo = GetAlternateSmtpConnectionInfo(connection, userName);
            }
            else
            {
                smtpInfo = GetCompanySmtpConnectionInfo(connection, userName);
            }

            // Checked before building the client, because SmtpClient cannot send without a host
            // and port.
            if (smtpInfo.Server.Length == 0 || smtpInfo.Port == 0)
            {
                failureMessage = "Unable to send email: Missing email server name or port number.";
                return false;
            }

            // MailAddress would throw on an empty From, and it is created outside the try below.
            if (string.IsNullOrEmpty(emailData.From))
            {
                failureMessage = "Unable to send email: Missing return address.";
                return false;
            }

            using (SmtpClient client = new SmtpClient(smtpInfo.Server, smtpInfo.Port))
            {
                // Credentials are set only when authentication is required; otherwise the server
                // is contacted anonymously.
                client.UseDefaultCredentials = false;
                client.EnableSsl = smtpInfo.UseSSL;

                if (smtpInfo.RequiresAuthentication)
                {
                    NetworkCredential networkCreds = new NetworkCredential(smtpInfo.AccountName, smtpInfo.Password);
                    client.Credentials = networkCreds;
                }

                using (MailMessage mailMessage = new MailMessage())
                {
                    mailMessage.From = new MailAddress(emailData.From);

                    foreach (var to in emailData.To)
                    {
                        // Address parsing sits outside the try, so a malformed recipient throws
                        // out of this method instead of setting failureMessage.
                        mailMessage.To.Add(new MailAddress(to));
                    }

                    foreach (var cc in emailData.CC)
                    {
                        mailMessage.CC.Add(new MailAddress(cc));
                    }

                    mailMessage.Subject = emailData.Subject;
                    // HTML is detected only by the "<br />" marker, which matches the form the
                    // Outlook path produces.
                    if (emailData.Body.Contains("<br />"))
                    {
                        mailMessage.IsBodyHtml = true;
                    }
                    mailMessage.Body = emailData.Body;
                    mailMessage.Priority = emailData.Priority;

                    if (emailData.RequestReadReceipt)
                    {
                        // Asks the recipient's client to send a read notice to the From address.
                        // Whether one is sent depends on the receiving side.
                        mailMessage.Headers.Add("Disposition-Notification-To", emailData.From);
                    }

                    if (emailData.Attachments != null)
                    {
                        foreach (var attachment in emailData.Attachments)
                        {
                            mailMessage.Attachments.Add(new System.Net.Mail.Attachment(attachment));
                        }
                    }

                    try
                    {
                        client.Send(mailMessage);
                        result = true;
                    }
                    catch (System.Exception err)
                    {
                        Log.Exception(err);
                        string innerMessage = string.Empty;
                        // The inner exception usually holds the more specific network or server
                        // reason, so it takes precedence.
                        if (err.InnerException != null)
                        {
                            innerMessage = err.InnerException.Message;
                        }
                        else
                        {
                            innerMessage = err.Message;
                        }

                        // A full stop is added only if the message lacks one, so it reads as a
                        // sentence in the dialog.
                        if (innerMessage.EndsWith(".") == false)
                        {
                            innerMessage += ".";
                        }

                        failureMessage = "Unable to send email: " + innerMessage;
                    }
                }
            }

            return result;
        }

        private static bool SendEmailUsingOutlook(EmailData emailData, out string failureMessage)
        {
            // Outlook may steal focus; the window active beforehand is restored in the outer
            // finally.
            IntPtr rmWindow = IntPtr.Zero;
            try
            {
                rmWindow = WindowUtilities.GetForegroundWindow();

                string createOutlookApplicationError;
                Application outlookApp;
                if (ZalriRix.ReportManager.Outlook.TryCreateApplicationObject(out createOutlookApplicationError, out outlookApp))
                {
                    _NameSpace outlookNameSpace = null;
                    MAPIFolder outlookFolder = null;

                    try
                    {
                        outlookNameSpace = outlookApp.GetNamespace("MAPI");
                        // Logon with no arguments uses the default profile.
                        outlookNameSpace.Logon();

                        outlookFolder = outlookNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderOutbox);
                        try
                        {
                            MailItem newMessage = (MailItem)outlookApp.CreateItem(OlItemType.olMailItem);
                            // Outlook takes recipients as one semicolon-separated string.
                            newMessage.To = string.Join("; ", emailData.To);
                            newMessage.CC = string.Join("; ", emailData.CC);
                            //BCC: Do not have the necessary data to use this with outlook.
                            newMessage.Subject = emailData.Subject;
                            newMessage.ReadReceiptRequested = emailData.RequestReadReceipt;
                            newMessage.DeferredDeliveryTime = emailData.DeliveryDate;

                            switch (emailData.Priority)
                            {
                                case System.Net.Mail.MailPriority.Low:
                                    newMessage.Importance = OlImportance.olImportanceLow;
                                    break;
                                case System.Net.Mail.MailPriority.High:
                                    newMessage.Importance = OlImportance.olImportanceHigh;
                                    break;
                                default:
                                    newMessage.Importance = OlImportance.olImportanceNormal;
                                    break;
                            }

                            foreach (var fileName in emailData.Attachments)
                            {
                                // The position argument, Body.Length + 1, places attachments after
                                // the body text.
                                newMessage.Attachments.Add(
                                    fileName,
                                    OlAttachmentType.olByValue,
                                    emailData.Body.Length + 1,
                                    Path.GetFileName(fileName));
                            }

                            // Turns line breaks into HTML breaks because the body is set through
                            // HTMLBody. The caller's EmailData is modified in place.
                            emailData.Body = emailData.Body.Replace("\r\n", "<br />\r\n");
                            // Signature handling. A fixed text signature comes from settings.
                            // Displaying the message makes Outlook insert the user's signature,
                            // which is then appended after the body. Otherwise, closing the
                            // inspector with save gets the default signature into HTMLBody without
                            // showing a window.
                            if (Sage.Settings.Shared.IsSet("Outlook_NoEmailSignature"))
                            {
                                newMessage.HTMLBody = emailData.Body + Sage.Settings.Shared.GetSetting("Outlook_TextSignature");
                            }
                            else if (Sage.Settings.Shared.IsSet("Outlook_UseDisplayForSignature"))
                            {
                                newMessage.Display();
                                newMessage.HTMLBody = emailData.Body + newMessage.HTMLBody;
                                Outlook.BringUntitledEmailToFront();
                            }
                            else
                            {
                                newMessage.GetInspector.Close(OlInspectorClose.olSave);
                                string signature = newMessage.HTMLBody;
                                newMessage.HTMLBody = emailData.Body + signature;
                            }

                            try
                            {
                                // This is the only return of true. Every failure path falls
                                // through to the final return false.
                                newMessage.Send();
                                failureMessage = string.Empty;
                                return true;
                            }
                            catch (System.Exception err)
                            {
                                Log.Exception(err);
                                // Trim removes the trailing new line when there is no inner
                                // exception.
                                failureMessage = ("Unable to send email via Outlook: " + err.Message + System.Environment.NewLine + err.InnerException?.Message).Trim();
                                Log.Error(failureMessage);
                            }
                        }
                        catch (System.Exception err)
                        {
                            Log.Exception(err);
                            failureMessage = ("Unable to construct email to send via Outlook: " + err.Message + System.Environment.NewLine + err.InnerException?.Message).Trim();
                            Log.Error(failureMessage);
                        }
                    }
                    finally
                    {
                        if (outlookNameSpace != null)
                        {
                            // Logs off only if the namespace was obtained; clearing the references
                            // afterwards lets the COM objects be released.
                            outlookNameSpace.Logoff();
                        }
                        outlookFolder = null;
                        outlookNameSpace = null;
                    }
                }
                else
                {
                    failureMessage = createOutlookApplicationError;
                }
            }
            catch (System.Exception err)
            {
                Log.Exception(err);
                failureMessage = ("An unknown error occured: " + err.Message + System.Environment.NewLine + err.InnerException?.Message).Trim();
                Log.Error(failureMessage);
            }
            finally
            {
                if (rmWindow != IntPtr.Zero)
                {
                    WindowUtilities.SetForegroundWindow(rmWindow);
                }
            }

            return false;
        }

        private static bool SendEmailUsingTwilio(NorveTor.SQL.Connection connection, string userName, EmailData emailData, out string failureMessage)
        {
            bool result = false;
            failureMessage = string.Empty;

            Twilio.Configuration configuration = GetTwilioConfiguration(connection, userName);

            Twilio.Email message = new Twilio.Email();
            foreach (var to in emailData.To)
            {
                message.Tos.Add(new Twilio.Address() { Email = to });
            }
            foreach(var cc in emailData.CC)
            {
                message.CCs.Add(new Twilio.Address() { Email = cc });
            }
            // The sender always comes from the Twilio configuration; emailData.From is ignored
            // here.
            message.From = new Twilio.Address() { Name = configuration.Name, Email = configuration.Email };
            foreach (var a in emailData.Attachments)
            {
                // CreateFromFile runs outside the try, so an unreadable attachment throws to the
                // caller.
                message.Attachments.Add(Twilio.Attachment.CreateFromFile(a));
            }
            message.IncludeSenderInBCC = configuration.IncludeSenderInBCC;
            message.Subject = emailData.Subject;
            // Same "<br />" marker test as the SMTP path chooses between HTML and plain text.
            if (emailData.Body.Contains("<br />"))
            {
                message.HTMLBody = emailData.Body;
            }
            else
            {
                message.TextBody = emailData.Body;
            }
            message.SendDate = emailData.DeliveryDate;
            try
            {
                result = Twilio.Send(configuration.SenderIdentity, configuration.ApiKey, message);
            }
            catch (System.Exception err)
            {
                Log.Exception(err);
                // When the send returns false without throwing, failureMessage stays empty.
                failureMessage = err.Message;
            }

            return result;
        }
    }
}
