using System.Reflection;

// The pipe addresses of the Com32 host and of the IPC server carry this version, so both ends of a pipe agree on it.
[assembly: AssemblyInformationalVersion("1.0.0")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("PowerConfig.Tests")]
