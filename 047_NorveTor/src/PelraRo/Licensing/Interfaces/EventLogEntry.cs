/*
 * Builds a serializable record of one licensing event and turns its message code into a severity,
 * a short title and a longer text filled from the event's data. An entry comes from one of three
 * constructors. The first records a single event with free-form data. The second records a summary
 * of repeated events, whose data is the count and the period's start and end. The third reads an
 * XML element whose Data children become strings. The descriptive properties call
 * InitializeDetailMembers, which picks the texts by message code on first read and caches them.
 * FormatMessage fills the placeholders, using tag names instead of data for summaries.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;

namespace PelraRo.Licensing.Interfaces
{
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "http://PelraRo.Licensing.com")]
    public sealed class EventLogEntry
    {
        /// <summary>
        /// Stored exactly as the caller gives it; only the XML constructor marks the value as UTC.
        /// </summary>
        [DataMember] private readonly DateTime _timeStamp;
        [DataMember] private readonly EventLogEntryMessage _entryMessage;
        [DataMember] private readonly bool _isSummary;
        /// <summary>
        /// Holds the caller's arguments for a single event, or exactly [int count, DateTime start,
        /// DateTime end] for a summary. FormatMessage and the default branch read it by position,
        /// so item order must match the placeholders {0}, {1}, ... of the chosen message.
        /// </summary>
        [DataMember] private readonly object[] _data;
        /// <summary>
        /// These four caches are not data members. After data-contract deserialization they start
        /// null and are rebuilt lazily from the serialized message, summary flag and data.
        /// </summary>
        private EventLogEntryType? _entryType;
        private string _shortDescription;
        private string _longDescription;
        private string _stringRepresentation;

        /// <summary>
        /// Single-event constructor. The data may be empty or shorter than the message needs;
        /// FormatMessage then puts '&lt;unknown&gt;' in the unfilled placeholders.
        /// </summary>
        public EventLogEntry(DateTime timeStamp, EventLogEntryMessage entryMessage, params object[] data)
        {
            _timeStamp = timeStamp;
            _entryMessage = entryMessage;
            _isSummary = false;
            _data = data;
        }

        /// <summary>
        /// Packs count, start and end into _data in this fixed order. FormatMessage prints _data[0]
        /// as the count and casts _data[1] and _data[2] to DateTime.
        /// </summary>
        public EventLogEntry(DateTime timeStamp, EventLogEntryMessage entryMessage, int summaryCount, DateTime summaryPeriodStart, DateTime summaryPeriodEnd)
        {
            _timeStamp = timeStamp;
            _entryMessage = entryMessage;
            _isSummary = true;
            _data = new object[]{summaryCount, summaryPeriodStart, summaryPeriodEnd};
        }

        // For deserialization from XML
        public EventLogEntry(XElement xElement)
        {
            // The text is parsed with the current culture and labelled UTC without conversion, so
            // the XML is taken to hold UTC already. A missing TimeStamp or Message attribute
            // throws NullReferenceException, and an unknown message name makes Enum.Parse throw
            // ArgumentException.
            _timeStamp = DateTime.SpecifyKind(DateTime.Parse(xElement.Attribute("TimeStamp").Value), DateTimeKind.Utc);
            _entryMessage = (EventLogEntryMessage) Enum.Parse(typeof(EventLogEntryMessage), xElement.Attribute("Message").Value);

            // IsSummary is optional; when the attribute is absent the entry stays a single event.
            if (xElement.Attribute("IsSummary") != null)
            {
                _isSummary = bool.Parse(xElement.Attribute("IsSummary").Value);
            }

            // Takes each Data descendant's text in document order, so data read from XML are
            // strings whatever their original types were.
            _data = (from x in xElement.Descendants("Data") select x.Value).ToList().ToArray();

            // A summary needs at least three Data elements (count, start, end), otherwise indexing
            // throws. The dates are converted back to UTC DateTime values so the casts in
            // FormatMessage succeed.
            if (_isSummary)
            {
                _data = new object[]
                            {
                                Convert.ToInt32(_data[0]),
                                DateTime.SpecifyKind(Convert.ToDateTime(_data[1]), DateTimeKind.Utc),
                                DateTime.SpecifyKind(Convert.ToDateTime(_data[2]), DateTimeKind.Utc),
                            };
            }
        }

        public DateTime TimeStamp
        {
            get { return _timeStamp; }
        }

        /// <summary>
        /// Every branch of the switch in InitializeDetailMembers assigns _entryType, so Value is
        /// set by the time it is read here.
        /// </summary>
        public EventLogEntryType EntryType
        {
            get
            {
                InitializeDetailMembers();
                return _entryType.Value;
            }
        }

        public EventLogEntryMessage Message
        {
            get { return _entryMessage; }
        }

        public bool IsSummary
        {
            get { return _isSummary; }
        }

        /// <summary>
        /// For summaries this title carries the '[SUMMARY] ' prefix added after the switch.
        /// </summary>
        public string ShortDescription
        {
            get
            {
                InitializeDetailMembers();
                return _shortDescription;
            }
        }

        public string LongDescription
        {
            get
            {
                InitializeDetailMembers();
                return _longDescription;
            }
        }

        /// <summary>
        /// Returns the internal array itself, not a copy. For single entries built from XML its
        /// items are strings.
        /// </summary>
        public object[] Data
        {
            get { return _data; }
        }

        #region Overrides of Object

        public override string ToString()
        {
            // Built once and cached as [timestamp:type:message], using the current culture's date
            // format.
            if (string.IsNullOrEmpty(_stringRepresentation))
            {
                _stringRepresentation = String.Format("[{0}:{1}:{2}]", _timeStamp, _entryType, _entryMessage);
            }

            return _stringRepresentation;
        }

        #endregion

        /// <summary>
        /// Fills the severity and both descriptions by message code the first time any of them is
        /// read. The work repeats whenever any of the three is still null or empty. Each branch
        /// sets the type and short description from scratch, so the summary prefix is never added
        /// twice.
        /// </summary>
        private void InitializeDetailMembers()
        {
            if (string.IsNullOrEmpty(_shortDescription) || string.IsNullOrEmpty(_longDescription) || !_entryType.HasValue)
            {
                switch (_entryMessage)
                {
                    case EventLogEntryMessage.LogCleared:
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "Event log cleared";
                        // In a single event the placeholder takes _data[0]. In a summary
                        // FormatMessage uses the tag instead, giving 'The event log was cleared.
                        // <log entry count> entries were removed.'
                        _longDescription = FormatMessage("The event log was cleared. {0} entries were removed.", new string[] { "<log entry count>" }, _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlements:
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "Information updated";
                        // Expects data in the order (user, machine). For example, data ('u1',
                        // 'SRV1') yields '...updated by user 'u1' on machine 'SRV1'.'
                        _longDescription = FormatMessage("The license information was updated by user '{0}' on machine '{1}'.", new string[] { "<user>", "<computer>" }, _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsFailed_InvalidRegistrationInfo:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Information update failed: registration information";
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful; registration information is invalid.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct.", new string[] { "<clientId>", "<regname>" }, _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsFailed_WrongMachine:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Information update failed: incorrect server";
                        // Messages without placeholders pass an empty tag array; string.Format
                        // ignores any data supplied for them.
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful; licenses are activated on a different server.\r\n\r\nDeactivate licenses on the original server if available. If the original server is unavailable, contact Sage Customer Support for assistance.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsFailed_ConnectToServer:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Information update failed: server connection";
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful; unable to connect to server.\r\n\r\nConfirm your internet connection and network are working properly and try again.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsFailed_WrongRegistrationInfoForServer:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Information update failed: incorrect server and registration information";
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful; licenses are activated on different server and registration.\r\n\r\nConfirm that your Sage client ID and registration name are correct. Contact Sage Customer Support for assistance.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsFailed_NoUses:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Information update failed: no available uses";
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful; there are no available uses for this server.\r\n\r\nDeactivate unnecessary uses on another server and try again.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsFailed_Unknown:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Information update failed: unknown problem";
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.DeauthorizeServer:
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "Server deauthorized";
                        // Expects four data items in the order client id, registration name, user,
                        // machine.
                        _longDescription = FormatMessage("The server was deauthorized for\r\nClient id: '{0}'\r\nRegistration name: '{1}'\r\nby user '{2}' on {3}", new string[] { "<clientid>", "<regname>", "<user>", "<computer>" }, _data);
                        break;

                    case EventLogEntryMessage.DeauthorizeServerFailed_ConnectToServer:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Server deauthorization failed: server connection";
                        // The third data item is shown after 'Error:', so callers pass the failure
                        // text last.
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful; unable to connect to server.\r\n\r\nConfirm your internet connection and network are working properly and try again.\r\nClient id: '{0}'\r\nRegistration name: '{1}'\r\nError: {2}", new string[] { "<clientid>", "<regname>", "<message>" }, _data);
                        break;

                    case EventLogEntryMessage.DeauthorizeServerFailed_InvalidRegistrationInfo:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Server deauthorization failed: registration information";
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful; registration information is invalid.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct.", new string[] { "<clientid>", "<regname>" }, _data);
                        break;

                    case EventLogEntryMessage.DeauthorizeServerFailed_WrongMachine:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Server deauthorization failed: incorrect server";
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on a different server.\r\n\r\nDeactivate licenses on the original server if available. If the original server is unavailable, contact Sage Customer Support for assistance.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.DeauthorizeServerFailed_WrongRegistrationInfoForServer:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Server deauthorization failed: incorrect server and registration information";
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on different server and registration.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct. Contact Sage Customer Support for assistance.", new string[] { "<clientid>", "<regname>" }, _data);
                        break;

                    case EventLogEntryMessage.DeauthorizeServerFailed_Unknown:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Server deauthorization failed: unknown problem";
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful.\r\nClient id: '{0}'\r\nRegistration name: '{1}'\r\nUser '{2}' on '{3}'", new string[] { "<clientid>", "<regname>", "<user>", "<computer>" }, _data);
                        break;
                    case EventLogEntryMessage.RequestExceededUseCount:
                        // Four tags are passed but the text has only {0} and {1}. string.Format
                        // ignores the extra arguments, so a summary shows only '<user>' and
                        // '<computer>'.
                        _entryType = EventLogEntryType.Warning;
                        _shortDescription = "License use request denied: insufficient uses";
                        _longDescription = FormatMessage("User '{0}' working at '{1}' was unable to use the software because there were no available use counts.", new string[] { "<user>", "<computer>", "<product>", "<version>" }, _data);
                        break;
                    case EventLogEntryMessage.ExpiredLicense:
                        _entryType = EventLogEntryType.Warning;
                        _shortDescription = "License use request denied: expired license";
                        _longDescription = FormatMessage("User '{0}' working at '{1}' was unable to use the software because the license has expired.", new string[] { "<user>", "<computer>", "<product>", "<version>" }, _data);
                        break;

                    case EventLogEntryMessage.PhoneHome_Gentle:
                        // Same text as PhoneHome_Important apart from the day count, but logged as
                        // Info rather than Warning.
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "Updates failing for 10 days or more";
                        _longDescription = FormatMessage("All attempts to update from the internet have been unsuccessful for 10 days or more. Sage software utilizes an internet connection to ensure that your system remains up-to-date and running optimally.\r\n\r\nConfirm your internet connection and network are working properly, your registration information is valid, and you are connecting from the server where the licenses were originally activated.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.PhoneHome_Important:
                        _entryType = EventLogEntryType.Warning;
                        _shortDescription = "Updates failing for 20 days or more";
                        _longDescription = FormatMessage("All attempts to update from the internet have been unsuccessful for 20 days or more. Sage software utilizes an internet connection to ensure that your system remains up-to-date and running optimally.\r\n\r\nConfirm your internet connection and network are working properly, your registration information is valid, and you are connecting from the server where the licenses were originally activated.", new string[0], _data);
                        break;

                    case EventLogEntryMessage.InvalidSystemFingerprint_LicensesInvalidated:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Inconsistent license data";
                        // Assigned directly instead of through FormatMessage. A summary of this
                        // event therefore gets no '[SUMMARY] ' prefix or count line in its long
                        // description, though its short description is still prefixed.
                        _longDescription = "An inconsistency in your license data was found.\r\n\r\nConfirm that your Sage client ID and registration name are correct. Contact Sage Customer Support for assistance.";
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsForClient:
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "Entitlements updated for client";
                        // Expects data in the order user, machine, client id, registration name.
                        _longDescription = FormatMessage("Entitlements updated by '{0}' on '{1}'\r\nClient ID: '{2}'\r\nRegistration name: '{3}'", new string[] { "<user>", "<computer>", "<clientid>", "<regname>" }, _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlementsForClientFailed_ConnectToServer:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Entitlement update for client failed: server connection";
                        _longDescription = FormatMessage("Entitlement update failed; unable to connect to server.\r\n\r\nConfirm your internet connection and network are working properly and try again.\r\n\r\nError: {0}", new string[] { "<message>" }, _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlementsForClientFailed_InvalidRegistrationInfo:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Entitlement update for client failed: registration information";
                        _longDescription = FormatMessage("The attempt to update entitlements was unsuccessful; registration information is invalid.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1} are correct.", new string[] { "<clientid>", "<regname>" }, _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlementsForClientFailed_WrongMachine:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Entitlement update for client failed: incorrect server";
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on a different server.\r\n\r\nDeactivate licenses on the original server if available. If the original server is unavailable, contact Sage Customer Support for assistance.", new string[0], _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlementsForClientFailed_WrongRegistrationInfoForServer:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Entitlement update for client failed: incorrect server and registration information";
                        _longDescription = FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on different server and registration.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct. Contact Sage Customer Support for assistance.", new string[] { "<clientid>", "<regname>" }, _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlementsForClientFailed_NoUses:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Entitlement update for client failed: no available uses";
                        _longDescription = FormatMessage("The attempt to update from the internet was unsuccessful; there are no available uses for this server.\r\n\r\nUse multi-server licensing on another server, manually specify the number of uses, and try again.", new string[0], _data);
                        break;
                    case EventLogEntryMessage.UpdateEntitlementsForClientFailed_Unknown:
                        _entryType = EventLogEntryType.Error;
                        _shortDescription = "Entitlement update for client failed: unknown problem";
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsForCheckin:
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "License use checked in";
                        _longDescription = FormatMessage("License use checked in from '{0}'.", new string[] { "<machine>" }, _data);
                        break;

                    case EventLogEntryMessage.UpdateEntitlementsForCheckout:
                        _entryType = EventLogEntryType.Info;
                        _shortDescription = "License use checked out";
                        // Expects data in the order (machine, server).
                        _longDescription = FormatMessage("License use checked out to '{0}' from '{1}'.", new string[] { "<machine>", "<server>" }, _data);
                        break;
                    // None and any value without its own case land here with type None and the
                    // enum value's name (or number) in the title. For data ('a', 7) a single
                    // event's long text becomes "Unknown event 'X'. data[0]: a, data[1]: 7".
                    case EventLogEntryMessage.None:
                    default:
                        _entryType = EventLogEntryType.None;
                        _shortDescription = string.Format("Unknown event '{0}'", _entryMessage);
                        _longDescription = FormatMessage(_shortDescription + ".", new string[0], _data);

                        // Summaries skip the data dump because their data are the count and
                        // period, which FormatMessage already reports.
                        if (!_isSummary)
                        {
                            for (int i = 0; i < _data.GetLength(0); i++)
                            {
                                _longDescription += String.Format(" data[{0}]: {1},", i, _data[i]);
                            }

                            _longDescription = _longDescription.TrimEnd(',');
                        }

                        break;
                }

                // Applied after the switch so every summary title, whatever its branch, carries
                // the prefix.
                if (_isSummary)
                {
                    _shortDescription = "[SUMMARY] " + _shortDescription;
                }
            }
        }

        /// <summary>
        /// Produces a long description. For summaries it formats the template with the literal
        /// tags, prefixes '[SUMMARY] ' and appends the count and period. Otherwise it formats with
        /// the event data and falls back to manual substitution if string.Format rejects the
        /// arguments.
        /// </summary>
        private string FormatMessage(string formatMessage, string[] summaryDataTags, params object[] data)
        {
            string returnValue = string.Empty;

            if (_isSummary)
            {
                returnValue += string.Format("[SUMMARY] ");
                // The string[] is passed as the params object[] through array covariance, so each
                // tag fills the placeholder with its own index.
                returnValue += string.Format(formatMessage, summaryDataTags);
            }
            else
            {
                try
                {
                    // string.Format throws FormatException when a placeholder index exceeds the
                    // number of data items or the braces are malformed; that case is caught below.
                    returnValue += string.Format(formatMessage, data);
                }
                catch (FormatException)
                {
                    // The fallback replaces {0}, {1}, ... in turn with the matching data item, or
                    // '<unknown>' once the data run out. For example, "User '{0}' working at
                    // '{1}'" with data ('u1') gives "User 'u1' working at '<unknown>'".
                    int index = formatMessage.IndexOf("{");
                    int dataIndex = 0;

                    while (index < formatMessage.Length)
                    {
                        index = formatMessage.IndexOf("{");
                        string search = "{" + dataIndex + "}";
                        string lastFormatMessage = formatMessage;

                        if (dataIndex < data.Length)
                            formatMessage = formatMessage.Replace(search, Convert.ToString(data[dataIndex]));
                        else
                            formatMessage = formatMessage.Replace(search, "<unknown>");

                        // Exit when no changes are made to the format string being passed back
                        if (formatMessage == lastFormatMessage)
                        {
                            break;
                        }

                        // Indexes are tried in increasing order, so a template using {0} and {2}
                        // but no {1} stops before {2}.
                        dataIndex++;
                    }

                    returnValue += formatMessage;
                }
            }

            if (_isSummary)
            {
                // For a count of 5 this gives 'This type of event has happened 5 times between
                // <start> and <end>.' with both dates in the current culture's short date form.
                returnValue += string.Format("\r\n\r\nThis type of event has happened {0} times between {1} and {2}.", _data[0], ((DateTime)_data[1]).ToShortDateString(), ((DateTime)_data[2]).ToShortDateString());
            }

            return returnValue;
        }
    }
}
