namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Xml;
	using System.Xml.Serialization;

	/// <summary>
	/// Static class to perform transformations in the XML Object
	/// </summary>
	public class APIXMLManager
	{
		/// <summary>
		/// Performs transformations on the XmlRoot accordingly with Web ES API parameters.
		/// </summary>
		/// <param name="xmlString">xmlRoot string from API transformation</param>
		/// <param name="isDailyPayroll">Indicates format to modify for DailyPayroll.</param>
		/// <returns>A string containing the xml representation of the command</returns>
		public static string FormatXmlRootForApi( string xmlString, bool isDailyPayroll )
		{
			//Add API namespace to status header
			int xmlRootStartIndex = xmlString.IndexOf( "<MBXML", StringComparison.Ordinal );	//Get the index of the first occurrence of the string "<MBXML..."
			// Input without an MBXML root comes back unchanged, with its XML declaration and
			// action tags left as they were.
			if( xmlRootStartIndex < 0 ) return xmlString;	//Not found, nothing to do

			//Get the end of this xml tag
			int xmlRootEndIndex = xmlString.IndexOf( ">", xmlRootStartIndex + 1, StringComparison.Ordinal );	//Get the index of the first occurrence of tagClosingTag from rootElementStartIndex
			// The root tag ends at the first '>' after "<MBXML", so a '>' inside an attribute
			// value of the root would cut the tag short.
			if( xmlRootEndIndex < 0 || xmlRootEndIndex <= xmlRootStartIndex ) return xmlString;	//Not found, nothing to do

			//Remove xmlroot tag from the string
			string xmlApiString = xmlString.Remove( xmlRootStartIndex, xmlRootEndIndex - xmlRootStartIndex + 1 );	//Remove characters starting at xmlRootStartIndex up to the end of the root tag

			//Insert xmlroot with API namespace at previously removed position
			string newXmlRoot = $"<api:MBXML xmlns:api=\"http://contractorsuite.example/api\">";
			// The new root goes in at the old start index, so whatever came before the root, such
			// as the XML declaration, stays in place until RemoveXmlHeader runs.
			xmlApiString = xmlApiString.Insert( xmlRootStartIndex, newXmlRoot );

			//Replace closing root tag with namespace-modification
			xmlApiString = xmlApiString.Replace( "</MBXML>", "</api:MBXML>" );

			//Remove XML headers(from the BEGIN to '?>')
			xmlApiString = RemoveXmlHeader( xmlApiString );

			//Format <action/> tags to distinguish between typed and non-typed entities
			xmlApiString = FormatActionElement( xmlApiString );

			//Do additional work on XML if modifying DailyPayroll
			if( isDailyPayroll )
				xmlApiString = FormatDailyPayrollAddObjectRef( xmlApiString );

			// The steps run in a fixed order: root namespace, then declaration, then action tag,
			// then the DailyPayroll trim. The trim looks for the first "<ObjectRef>", which has to
			// belong to the renamed action.
			return xmlApiString;
		}

		/// <summary>
		/// Removes XML headers (xml version="" encoding="")
		/// </summary>
		/// <param name="xmlString"></param>
		/// <returns></returns>
		private static string RemoveXmlHeader( string xmlString )
		{
			//Locate beginning of xmlheader
			int xmlStartIndex = xmlString.IndexOf( "<?", StringComparison.Ordinal );
			// Only the first "<?" is removed, so a second processing instruction stays in the
			// output.
			if( xmlStartIndex < 0 ) return xmlString;

			//Locate end of xmlheader (index of first occurrence closing index starting at length of xmlheader)
			int xmlEndIndex = xmlString.IndexOf( ">", xmlStartIndex + 1, StringComparison.Ordinal );
			if( xmlEndIndex < 0 || xmlEndIndex <= xmlStartIndex ) return xmlString;

			//Remove entire xmlheader tag
			string newString = xmlString.Remove( xmlStartIndex, xmlEndIndex - xmlStartIndex + 1 );

			// Trim drops the line break the serializer leaves after the declaration, so the output
			// starts directly at the root.
			return newString.Trim();
		}

		/// <summary>
		/// Identify typed <action/> entities and restructure
		/// </summary>
		/// <param name="xmlString"></param>
		/// <returns></returns>
		private static string FormatActionElement( string xmlString )
		{
			//Get the index of the first occurrence of the string "<action xsi:type=\"...\""
			int xmlActionRootStartIndex = xmlString.IndexOf( "<action xsi:type=\"", StringComparison.Ordinal );
			// Typed actions are rewritten one at a time, in document order, until none is left.
			if( xmlActionRootStartIndex < 0 ) return xmlString;	//Not found, nothing to do

			//Get the end of this xml tag
			int xmlActionRootEndIndex = xmlString.IndexOf( "\">", xmlActionRootStartIndex + 1, StringComparison.Ordinal );	//Get the index of the first occurrence of tagClosingTag from rootElementStartIndex
			// The tag end is found as the first "\">" after the start, which assumes xsi:type is
			// the last attribute on the action tag.
			if( xmlActionRootEndIndex < 0 || xmlActionRootEndIndex <= xmlActionRootStartIndex ) return xmlString;	//Not found, nothing to do

			//Identify expected 'actionName' value
			string actionDesc = xmlString.Substring( xmlActionRootStartIndex, xmlActionRootEndIndex - xmlActionRootStartIndex + 2 );
			int desc_startIndex = actionDesc.IndexOf( '"' );
			int desc_endIndex = actionDesc.LastIndexOf( '"' );
			// The quotes taken are the first and last in the tag, so the name comes out right only
			// while xsi:type is the only quoted attribute. For example, <action
			// xsi:type="DailyPayrollAddRq"> gives DailyPayrollAddRq.
			actionDesc = actionDesc.Substring( desc_startIndex + 1, desc_endIndex - (desc_startIndex + 1) );

			//Modify if Canadian Action
			string actionName = actionDesc;
			// Seven characters is the length of "_Canada", so "DailyPayrollAddRq_Canada" becomes
			// the element name "DailyPayrollAddRq" for both editions.
			if( actionDesc.EndsWith( "_Canada" ) )
				actionName = actionDesc.Substring( 0, actionDesc.Length - 7 );

			//Modify the <action> to start with the action rather then generic <action>
			string actionElementTag = $"<action xsi:type=\"{actionDesc}\">";
			// requestID is always "1".
			string newActionTag = $"<{actionName} requestID=\"1\">";
			// The replacement rebuilds the exact tag text and swaps it in at the tag's position.
			string newString = xmlString.Remove( xmlActionRootStartIndex, actionElementTag.Length ).Insert( xmlActionRootStartIndex, newActionTag );

			//Replace closing tag
			int closingTagIndex = newString.IndexOf( "</action>", xmlActionRootStartIndex + newActionTag.Length, StringComparison.Ordinal ) + 1;
			if( closingTagIndex > 0 )
				newString = newString.Remove( closingTagIndex, "/action".Length ).Insert( closingTagIndex, $"/{actionName}" );

			// The first closing </action> tag after the rewritten tag is renamed; text in element
			// content can't hold one, since '<' is escaped there. Then the next typed action is handled.
			return FormatActionElement( newString );
		}

        /// <summary>
        /// Identify DailyPayroll ObjectRef and drop the elements that precede its WorkDate element
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        private static string FormatDailyPayrollAddObjectRef(string xmlString)
        {
            //Get the index of the first occurrence of the string "<ObjectRef>"
            int objectRefStartIndex = xmlString.IndexOf("<ObjectRef>", StringComparison.Ordinal);
            // Only the first ObjectRef is trimmed, so with several actions only the first one is
            // changed.
            if (objectRefStartIndex < 0) return xmlString;  //Not found, nothing to do

            //Get the start of the WorkDate xml tag
            int objectRefSequenceStartIndex = xmlString.IndexOf("<WorkDate>", objectRefStartIndex + 1, StringComparison.Ordinal); //Get the index of the first occurrence of "<WorkDate>" after objectRefStartIndex
            // "<WorkDate>" is searched from the ObjectRef onward, so a WorkDate elsewhere in the
            // document further on would be taken instead.
            if (objectRefSequenceStartIndex < 0 || objectRefSequenceStartIndex <= objectRefStartIndex) return xmlString;   //Not found, nothing to do

            //Get the pre-WorkDate Xml String
            string contentBefore = xmlString.Substring(0, objectRefStartIndex + 11);  //Grab string from starting position to the end of the "<ObjectRef>" tag
            // The suffix starts at <WorkDate>, so the serialized ObjectID is what gets dropped
            // from inside ObjectRef.
            string contentAfter = xmlString.Substring(objectRefSequenceStartIndex);   //Grab string from start of the WorkDate element

            //Construct a new Xml String containing the required elements
            string newString = contentBefore + contentAfter;

            return newString;
        }

        /// <summary>
        /// Determines if response was successful and parses status code and message
        /// </summary>
        public static bool ParseInsertResponse( string xmlResponse, string responseType, out string statusID, out string statusMessage, out string entityID )
		{
			//Ordered from more-specific to less-specific

			if( !TryParseInsertResponseInternal( xmlResponse, "MBXMLSessionRs", out bool validXmlFormat, out statusID, out statusMessage, out entityID ) )	//If invalid APIXML, try other methods
			{
				// responseType is the action's Rs tag, for example DailyPayrollAddRs from
				// GetApiResponseType.
				if( !TryParseInsertResponseInternal( xmlResponse, responseType, out validXmlFormat, out statusID, out statusMessage, out entityID ) )	//If not valid, fallback to Rs type (may be duplicated for some actions)
				{
					// The result of this last attempt is ignored. LoadXml throws on XML that is
					// not well formed, and with an empty root attribute the status outputs stay
					// empty.
					TryParseInsertResponseInternal( xmlResponse, string.Empty, out validXmlFormat, out statusID, out statusMessage, out entityID );	//If not valid, fallback to <action/> attributes (here for backwards compatibility)
				}
			}

			// validXmlFormat is true only when the matched element's statusCode is "0". The
			// root-attribute fallback never sets it, so that path always returns false.
			return validXmlFormat;
		}

		/// <summary>
		/// Parses an insert response to return status and entity id when available
		/// </summary>
		/// <param name="xmlResponse"></param>
		/// <param name="responseType">The response tag for the action (Ex: BonusAddRs, LaborTicketAddRs, etc.)</param>
		/// <param name="successful">Response was valid and <i>statusCode</i> was <c>0</c>.</param>
		/// <param name="statusCode">The response code.</param>
		/// <param name="statusMessage">The response message.</param>
		/// <param name="entityID">The ID number of the inserted object. Every type of object assigns this value; however, it often contains a nonnumeric value.</param>
		/// <returns>Returns <c>false</c> when valid entity was not found.</returns>
		private static bool TryParseInsertResponseInternal( string xmlResponse, string responseType, out bool successful, out string statusCode, out string statusMessage, out string entityID )
		{
			bool entityFound = false;
			successful = false;
			statusCode = string.Empty;
			statusMessage = string.Empty;
			entityID = string.Empty;

			// An empty responseType selects the fallback that reads the status attributes from the
			// document root.
			if( responseType.Length > 0 )
			{
				using( StringReader stringReader = new StringReader( xmlResponse ) )
				using( XmlReader xmlReader = XmlReader.Create( stringReader ) )
				{
					// ReadToFollowing matches the element name, so the first element with that
					// name anywhere in the response wins.
					if( xmlReader.ReadToFollowing( responseType ) )
					{
						entityFound = true;

						// The MoveToAttribute result is not checked. If the attribute is missing,
						// the reader stays on the element, and Value holds the element's value
						// (empty for an element) rather than the attribute's.
						xmlReader.MoveToAttribute( "statusCode" );
						statusCode = xmlReader.Value;

						xmlReader.MoveToAttribute( "statusMessage" );
						statusMessage = xmlReader.Value;

						// Success is decided only by the string "0", compared exactly.
						if( statusCode == "0" )
							successful = true;
					}
				}
			}
			else
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, DTDs and external entities in the response are not fetched
				// while it loads.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml( xmlResponse );
				XmlElement root = xmlDoc.DocumentElement;

				statusCode = root.GetAttribute( "statusCode" );
				statusMessage = root.GetAttribute( "statusMessage" );
			}

			// The root-attribute fallback always returns false here, even when it reads a status.
			return entityFound;
		}
	}
}
