using System;
using PelraRo.Licensing.Interfaces;
using PelraRo.Licensing.Proxy;
using PelraRo.HostingFramework.Proxy.Advanced;
using System.ServiceModel;
using Microsoft.Win32;
using ZalriRix.StringUtilities;

namespace ZalriRix.LicensingHelper
{
  /// <summary>
  /// Edition-dependent licensing values, all driven by the Country value read from the registry.
  /// </summary>
  public static class ProductProperties
  {
    /// <summary>
    /// Product to use for licensing
    /// </summary>
    public static Product GetProduct()
    {
      return GetProduct(GetProductEdition());
    }
    /// <summary>
    /// Product to use for licensing
    /// </summary>
    public static Product GetProduct(string productEdition)
    {
      // Only the exact string "Canada" selects the Canadian product; any other value, including
      // null or a differently cased string, falls back to the US product.
      if (productEdition == "Canada")
        return new Product("SMB_CA", new Version("1.0"));
      return new Product("SMB", new Version("1.0"));
    }
    /// <summary>
    /// Locale for product edition
    /// </summary>
    public static string GetProductLocale()
    {
      // Uses the same exact "Canada" match as GetProduct so that locale and product stay
      // consistent.
      if (GetProductEdition() == "Canada")
        return "en-CA";
      return "en-US";
    }
    /// <summary>
    /// Gets the product edition like US or Canada
    /// </summary>
    public static string GetProductEdition()
    {
      return RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.Country);
    }

    }
}
