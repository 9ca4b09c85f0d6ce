// Namespaces that this part's files name in a using line but that hold nothing.
namespace NorveTor.SharedWithWebApi.SqlHelpers.SqlParameters { }
namespace NorveTor.WebApi.Infrastructure.Entities { }
