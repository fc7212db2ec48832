using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("PowerConfig.Tests")]
