using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

// Allgemeine Informationen über eine Assembly werden über den folgenden 
// Satz von Attributen gesteuert. Ändern Sie diese Attributwerte um die Informationen zu ändern,
// die einer Assembly zugeordnet sind.
[assembly: AssemblyTitle("Siemens.Automation.PMC.Base.Communication")]
[assembly: AssemblyDescription("")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("")]
[assembly: AssemblyProduct("Siemens.Automation.PMC.Base.Communication")]
[assembly: AssemblyCopyright("Copyright ©  2009")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]

[assembly: ComVisible(false)]

// Die folgende GUID betrifft die ID der Typelibrary, wenn dieses Projekt für COM
// verfügbar gemacht wird.
[assembly: Guid("A7AC1FFC-FE58-4236-8F94-09B46D5C21C2")]

[assembly: AssemblyVersion("1.0.*")]
[assembly: AssemblyFileVersion("1.0.1.0")]
