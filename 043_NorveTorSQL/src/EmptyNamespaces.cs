// Namespaces that this part's files name in a using line but that hold nothing.
namespace NorveTor.SQL.ScriptDom { }
namespace NorveTor.SD.BusinessRule { }
namespace NorveTor.SD.DataAccessLayer { }
namespace Sage.Foundation.Security { }
