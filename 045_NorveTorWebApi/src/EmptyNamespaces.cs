// Namespaces that this part's files name in a using line but that hold nothing.
namespace NorveTor.WebApi.BusinessLogic.Exceptions { }
namespace NorveTor.WebApi.Data { }
namespace NorveTor.WebApi.Models.Attributes { }
