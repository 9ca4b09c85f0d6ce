/*
 * Abstract base for API actions. XmlInclude lets XmlSerializer write each listed subclass with its
 * xsi:type.
 */
namespace NorveTor.ScaPlugin.Shared.API.XmlSerialization.SMBEntities
{
	using System;
	using System.Xml.Serialization;

	[Serializable()]
    [XmlInclude(typeof(DailyPayrollAddRq))]
    [XmlInclude(typeof(DailyPayrollAddRq_Canada))]
	public abstract class SmbXmlEntityAction
	{
        public abstract string GetApiResponseType();
	}
}
