/*
 * Plain data holder pairing a Service string with a GUID string, without logic.
 */
namespace NorveTor.SpsWrapper.VaultOperation
{
    public class Vault_Storage
    {
        public string Service { get; set; }
        public string GUID { get; set; }
    }
}
