// Namespaces that this part's files name in a using line but that hold nothing.
namespace NorveTor.Foundation { }
namespace ZalriRix.DatabaseUtilities { }
namespace ZalriRix.SS.Foundation.FoundationHelpers { }
