using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Licensing.Tests")]
