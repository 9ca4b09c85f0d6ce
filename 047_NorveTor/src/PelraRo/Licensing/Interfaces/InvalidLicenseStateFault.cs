/*
 * Empty data contract type; its instances carry no member data, only their type.
 */
using System.Runtime.Serialization;

namespace PelraRo.Licensing.Interfaces
{
    [DataContract]
    public sealed class InvalidLicenseStateFault
    {
    }
}
