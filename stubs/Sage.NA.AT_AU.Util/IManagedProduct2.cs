// Stand-in for the contract between the auto-update host and a product's update plug-in. The host,
// which reads these members to match a product with its update manifest, is not here. Only the
// members the plug-in (039 UpdatePlugin) implements are declared.
namespace Sage.NA.AT_AU.Util
{
    /// <summary>A name/value pair a product adds to its update request.</summary>
    public class Attribute
    {
    }

    public interface IManagedProduct2
    {
        string ProductId { get; }
        string ProductLineName { get; }
        string VersionId { get; }
        string SerialNumber { get; }
        string ClientId { get; }
        string Locale { get; }
        string DisplayName { get; }
        long ExpiryGap { get; }
        bool IsInstalled { get; }
        bool IsNotifyOnly { get; }
        string[] Executables { get; }
        string CloseProduct();
        string PreInstallActions();
        string PostInstallActions();
        Attribute[] Attributes { get; }
    }
}
