// Namespaces that this part's files name in a using line but that hold nothing here.
namespace ZalriRixService.SharedWithWebApi { }
namespace ZalriRix.SharedWithWebApi { }
namespace ZalriRix.Foundation { }
namespace ZalriRix.BusinessObjects.Application { }
namespace ZalriRix.BusinessObjects.Tax { }
namespace Sage.Common.Syscfg { }
