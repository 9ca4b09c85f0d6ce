/*
 * Empty data contract with no members and a parameterless constructor.
 */
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
	[DataContract]
	public sealed class InvalidLicenseStateFault
	{
		public InvalidLicenseStateFault()
		{
		}
	}
}
