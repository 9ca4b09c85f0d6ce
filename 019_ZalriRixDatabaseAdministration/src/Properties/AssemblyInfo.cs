using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Admin.Tests")]
