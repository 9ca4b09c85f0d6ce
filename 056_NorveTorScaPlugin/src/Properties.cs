[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Api.Tests")]
