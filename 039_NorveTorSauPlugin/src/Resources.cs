namespace NorveTor.SauPlugin
{
    /// <summary>
    /// The names the update manifest knows this product line by. The id is the product line's
    /// licensing code (ProductProperties gives "SMB", and "SMB_CA" for the Canadian edition).
    /// </summary>
    internal static class Resources
    {
        internal static string ProductID
        {
            get { return "SMB"; }
        }

        internal static string ProductName
        {
            get { return "Sage 100 Contractor"; }
        }
    }
}
