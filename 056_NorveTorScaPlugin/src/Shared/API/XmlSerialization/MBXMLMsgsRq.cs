/*
 * Message block of the MBXML request: two attributes plus the list of actions. Each action is
 * written as an action element whose xsi:type names its subclass.
 */
namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization
{
	using System;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Xml;
	using NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities;
	using System.Collections.Generic;

	/// <remarks/>
	[Serializable()]
	public class MBXMLMsgsRq
	{
		private string _messageSetID;
		private string _onError;
        private List<SmbXmlEntityAction> _actions = new List<SmbXmlEntityAction>();

		/// <remarks/>
		[XmlAttribute]
		public string messageSetID
		{
			get { return _messageSetID; }
			set { _messageSetID = value; }
		}

		/// <remarks/>
		[XmlAttribute]
		public string onError
		{
			get { return _onError; }
            set { _onError = value; }
        }

        [XmlElement]
        public SmbXmlEntityAction[] action
        {
            // The getter hands out a copy, so changing the returned array leaves the list
            // untouched. The setter copies its value and throws on null.
            get { return _actions.ToArray(); }
            set { _actions = new List<SmbXmlEntityAction>(value); }
        }
	}
}
