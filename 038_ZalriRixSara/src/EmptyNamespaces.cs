namespace ZalriRix.Fax { }
namespace ZalriRix.Media { }
namespace ZalriRix.SystemOutput { }
