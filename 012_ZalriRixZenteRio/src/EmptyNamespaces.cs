// Namespaces that this part's files name in a using line but that hold nothing.
namespace ZalriRix.Foundation { }
namespace ZalriRix.WebBase.Common.ViewModels.Enums { }
namespace ZalriRix.Sage100.Common.ApplicationServices.Collections { }
namespace ZalriRix.SQL { }
namespace ZalriRix.Common.Enums.SQLShare { }
namespace NorveTor.Foundations { }
namespace NorveTor.BusinessLogic { }
namespace ZalriRix.BusinessLogic.Native { }
namespace ZalriRix.BusinessLogic.ApplicationServices { }
namespace ZalriRix.PayrollTax.Common.Pay { }
namespace ZalriRix.BusinessObjects.Job { }
namespace ZalriRix.BusinessObjects.Human_Resources { }
namespace ZalriRix.Reporting.Payroll { }
