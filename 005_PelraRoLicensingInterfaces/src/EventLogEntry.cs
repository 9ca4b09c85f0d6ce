/*
 * Represents one licensing event log record, built from an XML element or directly from a
 * timestamp, a message code and data. A record is either plain, with free-form data filling the
 * message placeholders, or a summary, whose data is exactly a count, a start date and an end date.
 * Type and descriptions are not stored; the first read of EntryType, ShortDescription or
 * LongDescription runs InitializeDetailMembers, which maps the message code to fixed texts and
 * formats them through FormatMessage. Only timestamp, message, summary flag and data are
 * serialized, so the derived texts are rebuilt after deserialization.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
	[DataContract(Namespace = "http://PelraRo.Licensing.com")]
	public sealed class EventLogEntry
	{
		[DataMember]
		private readonly DateTime _timeStamp;

		[DataMember]
		private readonly EventLogEntryMessage _entryMessage;

		[DataMember]
		private readonly Boolean _isSummary;

		[DataMember]
		private readonly Object[] _data;

		/// <summary>
		/// Derived fields filled by InitializeDetailMembers; null until a detail property is read.
		/// </summary>
		private EventLogEntryType? _entryType;
		private String _shortDescription;
		private String _longDescription;
		private String _stringRepresentation;

		/// <summary>
		/// Expects TimeStamp and Message attributes; a missing one makes Attribute return null and
		/// the Value access throws. Enum.Parse accepts a member name or a numeric value.
		/// </summary>
		public EventLogEntry(XElement xElement)
		{
			// The parsed time is relabelled as UTC without converting its clock value.
			this._timeStamp = DateTime.SpecifyKind(DateTime.Parse(xElement.Attribute("TimeStamp").Value), DateTimeKind.Utc);
			this._entryMessage = (EventLogEntryMessage)Enum.Parse(typeof(EventLogEntryMessage), xElement.Attribute("Message").Value);

			// IsSummary is optional; without it the entry is plain.
			if (xElement.Attribute("IsSummary") != null)
			{
				this._isSummary = Boolean.Parse(xElement.Attribute("IsSummary").Value);
			}

			// Every Data descendant, at any depth and in document order, is taken as text, so
			// plain entries keep their data as strings.
			this._data = new List<String>(xElement.Descendants("Data").Select(x => x.Value)).ToArray();

			// A summary needs at least three Data values: index 0 becomes the Int32 count, 1 and 2
			// the period start and end as UTC; fewer values throw IndexOutOfRangeException.
			if (this._isSummary)
			{
				this._data = new Object[] { Convert.ToInt32(this._data[0]), DateTime.SpecifyKind(Convert.ToDateTime(this._data[1]), DateTimeKind.Utc), DateTime.SpecifyKind(Convert.ToDateTime(this._data[2]), DateTimeKind.Utc) };
			}
		}
		/// <summary>
		/// Builds a plain entry; the data array reference is kept as passed, and its items fill the
		/// {0}, {1}, ... placeholders of the long description in order.
		/// </summary>
		public EventLogEntry(DateTime timeStamp, EventLogEntryMessage entryMessage, params Object[] data)
		{
			this._timeStamp = timeStamp;
			this._entryMessage = entryMessage;

			this._isSummary = false;

			this._data = data;
		}
		/// <summary>
		/// Builds a summary entry whose data has the fixed layout count, start, end that
		/// FormatMessage reads back by index.
		/// </summary>
		public EventLogEntry(DateTime timeStamp, EventLogEntryMessage entryMessage, Int32 summaryCount, DateTime summaryPeriodStart, DateTime summaryPeriodEnd)
		{
			this._timeStamp = timeStamp;
			this._entryMessage = entryMessage;

			this._isSummary = true;

			this._data = new Object[] { summaryCount, summaryPeriodStart, summaryPeriodEnd };
		}

		public DateTime TimeStamp
		{
			get { return this._timeStamp; }
		}
		/// <summary>
		/// InitializeDetailMembers sets _entryType in every switch branch, so Value does not throw
		/// here.
		/// </summary>
		public EventLogEntryType EntryType
		{
			get
			{
				this.InitializeDetailMembers();

				return this._entryType.Value;
			}
		}
		public EventLogEntryMessage Message
		{
			get { return this._entryMessage; }
		}
		public Boolean IsSummary
		{
			get { return this._isSummary; }
		}
		public String ShortDescription
		{
			get
			{
				this.InitializeDetailMembers();

				return this._shortDescription;
			}
		}
		public String LongDescription
		{
			get
			{
				this.InitializeDetailMembers();

				return this._longDescription;
			}
		}
		public Object[] Data
		{
			get { return this._data; }
		}

		/// <summary>
		/// Reads the _entryType field directly without calling InitializeDetailMembers; the string
		/// is cached on the first call.
		/// </summary>
		public override String ToString()
		{
			if (String.IsNullOrEmpty(this._stringRepresentation))
			{
				this._stringRepresentation = String.Format("[{0}:{1}:{2}]", this._timeStamp, this._entryType, this._entryMessage);
			}

			return this._stringRepresentation;
		}

		/// <summary>
		/// Runs the mapping whenever any of the three derived values is still missing, so the work
		/// normally happens once. Each case sets the type and short text and formats the long text
		/// from a template plus a tag list; the tags replace the placeholders only for summary
		/// entries, where per-event data is not available.
		/// </summary>
		private void InitializeDetailMembers()
		{
			if (String.IsNullOrEmpty(this._shortDescription) || String.IsNullOrEmpty(this._longDescription) || this._entryType == null)
			{
				switch (this._entryMessage)
				{
					case EventLogEntryMessage.LogCleared:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "Event log cleared";
						// Example: a plain entry with data {42} reads "The event log was cleared.
						// 42 entries were removed."; a summary entry reads "[SUMMARY] The event
						// log was cleared. <log entry count> entries were removed." followed by
						// the count sentence.
						this._longDescription = this.FormatMessage("The event log was cleared. {0} entries were removed.", new String[] { "<log entry count>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlements:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "Information updated";
						this._longDescription = this.FormatMessage("The license information was updated by user '{0}' on machine '{1}'.", new String[] { "<user>", "<computer>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsFailed_InvalidRegistrationInfo:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Information update failed: registration information";
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful; registration information is invalid.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct.", new String[] { "<clientId>", "<regname>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsFailed_WrongMachine:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Information update failed: incorrect server";
						// Templates without placeholders pass an empty tag array; String.Format
						// then returns the text unchanged, and any data items are ignored.
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful; licenses are activated on a different server.\r\n\r\nDeactivate licenses on the original server if available. If the original server is unavailable, contact Sage Customer Support for assistance.", new String[0], this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsFailed_ConnectToServer:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Information update failed: server connection";
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful; unable to connect to server.\r\n\r\nConfirm your internet connection and network are working properly and try again.", new String[0], this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsFailed_WrongRegistrationInfoForServer:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Information update failed: incorrect server and registration information";
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful; licenses are activated on different server and registration.\r\n\r\nConfirm that your Sage client ID and registration name are correct. Contact Sage Customer Support for assistance.", new String[0], this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsFailed_NoUses:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Information update failed: no available uses";
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful; there are no available uses for this server.\r\n\r\nDeactivate unnecessary uses on another server and try again.", new String[0], this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsFailed_Unknown:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Information update failed: unknown problem";
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful.", new String[0], this._data);
						break;
					case EventLogEntryMessage.DeauthorizeServer:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "Server deauthorized";
						// Four placeholders; a plain entry with fewer than four data items makes
						// String.Format throw, and FormatMessage's fallback fills the missing ones
						// with "<unknown>".
						this._longDescription = this.FormatMessage("The server was deauthorized for\r\nClient id: '{0}'\r\nRegistration name: '{1}'\r\nby user '{2}' on {3}", new String[] { "<clientid>", "<regname>", "<user>", "<computer>" }, this._data);
						break;
					case EventLogEntryMessage.DeauthorizeServerFailed_ConnectToServer:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Server deauthorization failed: server connection";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful; unable to connect to server.\r\n\r\nConfirm your internet connection and network are working properly and try again.\r\nClient id: '{0}'\r\nRegistration name: '{1}'\r\nError: {2}", new String[] { "<clientid>", "<regname>", "<message>" }, this._data);
						break;
					case EventLogEntryMessage.DeauthorizeServerFailed_InvalidRegistrationInfo:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Server deauthorization failed: registration information";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful; registration information is invalid.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct.", new String[] { "<clientid>", "<regname>" }, this._data);
						break;
					case EventLogEntryMessage.DeauthorizeServerFailed_WrongMachine:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Server deauthorization failed: incorrect server";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on a different server.\r\n\r\nDeactivate licenses on the original server if available. If the original server is unavailable, contact Sage Customer Support for assistance.", new String[0], this._data);
						break;
					case EventLogEntryMessage.DeauthorizeServerFailed_WrongRegistrationInfoForServer:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Server deauthorization failed: incorrect server and registration information";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on different server and registration.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct. Contact Sage Customer Support for assistance.", new String[] { "<clientid>", "<regname>" }, this._data);
						break;
					case EventLogEntryMessage.DeauthorizeServerFailed_Unknown:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Server deauthorization failed: unknown problem";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful.\r\nClient id: '{0}'\r\nRegistration name: '{1}'\r\nUser '{2}' on '{3}'", new String[] { "<clientid>", "<regname>", "<user>", "<computer>" }, this._data);
						break;
					case EventLogEntryMessage.RequestExceededUseCount:
						this._entryType = EventLogEntryType.Warning;
						this._shortDescription = "License use request denied: insufficient uses";
						// Four tags for two placeholders: String.Format ignores surplus arguments,
						// so the product and version tags, or the matching data items, never
						// appear in the text.
						this._longDescription = this.FormatMessage("User '{0}' working at '{1}' was unable to use the software because there were no available use counts.", new String[] { "<user>", "<computer>", "<product>", "<version>" }, this._data);
						break;
					case EventLogEntryMessage.ExpiredLicense:
						this._entryType = EventLogEntryType.Warning;
						this._shortDescription = "License use request denied: expired license";
						this._longDescription = this.FormatMessage("User '{0}' working at '{1}' was unable to use the software because the license has expired.", new String[] { "<user>", "<computer>", "<product>", "<version>" }, this._data);
						break;
					case EventLogEntryMessage.PhoneHome_Gentle:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "Updates failing for 10 days or more";
						this._longDescription = this.FormatMessage("All attempts to update from the internet have been unsuccessful for 10 days or more. Sage software utilizes an internet connection to ensure that your system remains up-to-date and running optimally.\r\n\r\nConfirm your internet connection and network are working properly, your registration information is valid, and you are connecting from the server where the licenses were originally activated.", new String[0], this._data);
						break;
					case EventLogEntryMessage.PhoneHome_Important:
						this._entryType = EventLogEntryType.Warning;
						this._shortDescription = "Updates failing for 20 days or more";
						this._longDescription = this.FormatMessage("All attempts to update from the internet have been unsuccessful for 20 days or more. Sage software utilizes an internet connection to ensure that your system remains up-to-date and running optimally.\r\n\r\nConfirm your internet connection and network are working properly, your registration information is valid, and you are connecting from the server where the licenses were originally activated.", new String[0], this._data);
						break;
					case EventLogEntryMessage.InvalidSystemFingerprint_LicensesInvalidated:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Inconsistent license data";
						// Assigned directly without FormatMessage, so this long text carries
						// neither the [SUMMARY] prefix nor the count sentence, even for summary
						// entries.
						this._longDescription = "An inconsistency in your license data was found.\r\n\r\nConfirm that your Sage client ID and registration name are correct. Contact Sage Customer Support for assistance.";
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClient:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "Entitlements updated for client";
						this._longDescription = this.FormatMessage("Entitlements updated by '{0}' on '{1}'\r\nClient ID: '{2}'\r\nRegistration name: '{3}'", new String[] { "<user>", "<computer>", "<clientid>", "<regname>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClientFailed_ConnectToServer:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Entitlement update for client failed: server connection";
						this._longDescription = this.FormatMessage("Entitlement update failed; unable to connect to server.\r\n\r\nConfirm your internet connection and network are working properly and try again.\r\n\r\nError: {0}", new String[] { "<message>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClientFailed_InvalidRegistrationInfo:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Entitlement update for client failed: registration information";
						this._longDescription = this.FormatMessage("The attempt to update entitlements was unsuccessful; registration information is invalid.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1} are correct.", new String[] { "<clientid>", "<regname>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClientFailed_WrongMachine:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Entitlement update for client failed: incorrect server";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on a different server.\r\n\r\nDeactivate licenses on the original server if available. If the original server is unavailable, contact Sage Customer Support for assistance.", new String[0], this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClientFailed_WrongRegistrationInfoForServer:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Entitlement update for client failed: incorrect server and registration information";
						this._longDescription = this.FormatMessage("The attempt to deauthorize the server was unsuccessful; licenses are activated on different server and registration.\r\n\r\nConfirm that your Sage client ID: '{0}' and registration name: '{1}' are correct. Contact Sage Customer Support for assistance.", new String[] { "<clientid>", "<regname>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClientFailed_NoUses:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Entitlement update for client failed: no available uses";
						this._longDescription = this.FormatMessage("The attempt to update from the internet was unsuccessful; there are no available uses for this server.\r\n\r\nUse multi-server licensing on another server, manually specify the number of uses, and try again.", new String[0], this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForClientFailed_Unknown:
						this._entryType = EventLogEntryType.Error;
						this._shortDescription = "Entitlement update for client failed: unknown problem";
						break;
					case EventLogEntryMessage.UpdateEntitlementsForCheckin:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "License use checked in";
						this._longDescription = this.FormatMessage("License use checked in from '{0}'.", new String[] { "<machine>" }, this._data);
						break;
					case EventLogEntryMessage.UpdateEntitlementsForCheckout:
						this._entryType = EventLogEntryType.Info;
						this._shortDescription = "License use checked out";
						this._longDescription = this.FormatMessage("License use checked out to '{0}' from '{1}'.", new String[] { "<machine>", "<server>" }, this._data);
						break;
					// Any message value not listed, including None, gets type None and a generic
					// text naming the enum value.
					case EventLogEntryMessage.None:
					default:
						this._entryType = EventLogEntryType.None;
						this._shortDescription = String.Format("Unknown event '{0}'", this._entryMessage);
						this._longDescription = this.FormatMessage(this._shortDescription + ".", new String[0], this._data);

						// For plain entries the raw data is appended; with data {"a", 5} the text
						// becomes "Unknown event '<message>'. data[0]: a, data[1]: 5" once the
						// trailing comma is trimmed.
						if (!this._isSummary)
						{
							for (Int32 x = 0; x < this._data.GetLength(0); x++)
							{
								this._longDescription += String.Format(" data[{0}]: {1},", x, this._data[x]);
							}

							this._longDescription = this._longDescription.TrimEnd(new Char[] { ',' });
						}
						break;
				}

				// Only the short text gets the prefix here; FormatMessage already added it to
				// formatted long texts of summary entries.
				if (this._isSummary)
				{
					this._shortDescription = "[SUMMARY] " + this._shortDescription;
				}
			}
		}
		/// <summary>
		/// Produces the long text. Summary entries format the template with the tag names and
		/// append a sentence with the count and dates from _data; plain entries format with data
		/// and, when that throws FormatException because a placeholder index exceeds the data, fall
		/// back to replacing {0}, {1}, ... one at a time.
		/// </summary>
		private String FormatMessage(String formatMessage, String[] summaryDataTags, params Object[] data)
		{
			String message = String.Empty;

			if (this._isSummary)
			{
				message += String.Format("[SUMMARY] ");
				// summaryDataTags is a String[] passed where params Object[] is expected; array
				// covariance makes it the argument array, so each tag fills the placeholder of the
				// same index.
				message += String.Format(formatMessage, summaryDataTags);
			}
			else
			{
				try
				{
					message += String.Format(formatMessage, data);
				}
				catch (FormatException)
				{
					// Each pass replaces every occurrence of {index} with data[index], or
					// "<unknown>" once data runs out, and stops at the first index whose tag no
					// longer appears. Example: "User '{0}' working at '{1}'" with data {"ann"}
					// gives "User 'ann' working at '<unknown>'"; the pass for {2} changes nothing
					// and breaks.
					Int32 formatTagIndex = formatMessage.IndexOf("{");
					Int32 index = 0;

					// IndexOf returns -1 when no brace is left, which still satisfies this test,
					// so the loop ends through the unchanged-text break rather than this
					// condition.
					while (formatTagIndex < formatMessage.Length)
					{
						String currentFormatTag = "{" + index + "}";

						String originalFormatMessage = formatMessage;

						if (index < data.Length)
						{
							formatMessage = formatMessage.Replace(currentFormatTag, data[index].ToString());
						}
						else
						{
							formatMessage = formatMessage.Replace(currentFormatTag, "<unknown>");
						}

						if (formatMessage == originalFormatMessage)
						{
							break;
						}

						index++;
						formatTagIndex = formatMessage.IndexOf("{");
					}

					message += formatMessage;
				}
			}

			if (this._isSummary)
			{
				// Reads the fixed summary layout: _data[0] count, _data[1] start, _data[2] end,
				// with dates in the current culture's short date format; count 3 gives "This type
				// of event has happened 3 times between <start> and <end>."
				message += String.Format("\r\n\r\nThis type of event has happened {0} times between {1} and {2}.", this._data[0], ((DateTime)this._data[1]).ToShortDateString(), ((DateTime)this._data[2]).ToShortDateString());
			}

			return message;
		}
	}
}
