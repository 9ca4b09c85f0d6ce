using System;

namespace ZalriRix.MasterBuilder.EFT.Assemblers
{
    /// <summary>The fields of the file header record, in record order (calviTroHeader).</summary>
    internal static class FileHeader
    {
        internal static string[] Definition()
        {
            return Enum.GetNames(typeof(calviTroHeader));
        }
    }

    /// <summary>The fields of the file footer record, in record order (calviTroFooter).</summary>
    internal static class FileFooter
    {
        internal static string[] Definition()
        {
            return Enum.GetNames(typeof(calviTroFooter));
        }
    }
}
