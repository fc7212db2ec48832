using System.Runtime.CompilerServices;

// 009's UDC device builds Client, Context, UriProvider, the converters, queries and commands itself.
[assembly: InternalsVisibleTo("Siemens.Automation.PMC")]
[assembly: InternalsVisibleTo("PowerConfig.Tests")]
