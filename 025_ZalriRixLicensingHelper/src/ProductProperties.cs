/*
 * Maps the product edition from the registry to the licensing Product and a locale string. The
 * class keeps no cache, so each call asks RegistryIO for the edition again.
 */
using System;
using ZalriRix.StringUtilities;
using PelraRo.Licensing.Interfaces;

namespace ZalriRix.LicensingHelper
{
    public static class ProductProperties
    {
        public static Product GetProduct()
        {
            return GetProduct(GetProductEdition());
        }

        public static Product GetProduct(string productEdition)
        {
            // Ordinal, case-sensitive match: "canada", "Canada " or null all fall through to the
            // SMB product with version 1.0.
            if (productEdition == "Canada")
            {
                return new Product("SMB_CA", new Version("1.0"));
            }
            else
            {
                return new Product("SMB", new Version("1.0"));
            }
        }

        public static string GetProductLocale()
        {
            if (GetProductEdition() == "Canada")
            {
                return "en-CA";
            }
            else
            {
                return "en-US";
            }
        }

        public static string GetProductEdition()
        {
            return RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductEdition);
        }
    }
}
