/*
 * Command-line entry point that parses the arguments and runs extract, generate or transform,
 * falling back to help. Extraction feeds assemblies and parameter sets into one shared Extractor
 * from parallel loops and adds the WiX source afterwards. It then writes the language XML files
 * and an XSD. Generate and Transform only pass their parsed arguments on to Generator and
 * Transformer. Any unhandled exception is printed and ends the process with exit code -1.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Siemens.Automation.LORRETOR.Utils;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    public class Program
    {
        public static void Main(string[] args)
        {
            /* auto-debug if "autodebug" file exists */
            if (File.Exists(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath + ".autodebug"))
            {
                // The flag file sits next to the executable, with .autodebug appended to its full
                // file name.
                System.Diagnostics.Debugger.Launch();
            }


            // Registered before parsing, so argument errors thrown by the parser are reported the
            // same way.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            var commandLine = new CommandLine();
            commandLine.Parse(args);

            switch (commandLine.Command)
            {
                case CommandType.Extract:
                    Extract(commandLine);
                    break;

                case CommandType.Generate:
                    Generate(commandLine);
                    break;

                case CommandType.Transform:
                    Transform(commandLine);
                    break;

                // Help and any other command value both show help.
                default:
                    Help(commandLine);
                    break;
            }
        }

        private static void Extract(CommandLine commandLine)
        {
            Console.WriteLine("Extracting...");

            var extractor = new Extractor(commandLine.Extract.Language);

            // Both loops call the same extractor from several threads at once, so its Extract
            // methods must tolerate concurrent calls. The second loop starts only after the first
            // has finished.
            Parallel.ForEach(commandLine.Extract.Assemblies, assembly =>
                        {
                            Console.WriteLine("Extracting from assembly {0}...", assembly);
                            extractor.ExtractAssembly(assembly);
                        });

            Parallel.ForEach(commandLine.Extract.ParameterSets, parameterSetName =>
                        {
                            // Default applies to parameter sets that are not SnG.
                            var extractFilter = ExtractFilter.Default;

                            // An SnG parameter set is extracted twice when a copa output is given,
                            // first CopacabanaOnly and then PowerConfigOnly; without a copa output
                            // only the PowerConfigOnly pass runs.
                            if (Extractor.IsSnGParameterSet(parameterSetName))
                            {
                                if (commandLine.Extract.OutputCopa.IsNotNullOrEmpty())
                                {
                                    extractFilter = ExtractFilter.CopacabanaOnly;
                                    Console.WriteLine("Extracting from parameter set {0} with filter {1}...", parameterSetName, extractFilter);
                                    extractor.ExtractParameterSet(parameterSetName, extractFilter);
                                }

                                extractFilter = ExtractFilter.PowerConfigOnly;
                            }

                            Console.WriteLine("Extracting from parameter set {0} with filter {1}...", parameterSetName, extractFilter);
                            extractor.ExtractParameterSet(parameterSetName, extractFilter);
                        });

            // WiX extraction runs after both parallel loops, and only when a WiX file was given.
            if (commandLine.Extract.SetupWix.IsNotNullOrEmpty())
            {
                Console.WriteLine("Extracting from wix {0}...", commandLine.Extract.SetupWix);
                extractor.ExtractSetupWix(commandLine.Extract.SetupWix);
            }

            Console.WriteLine("Writing to powerconfig resource to \"{0}\", copacabana resources to \"{1}\"...", commandLine.Extract.Output, commandLine.Extract.OutputCopa);
            extractor.WriteXmlTo(commandLine.Extract.Output, commandLine.Extract.OutputCopa);

            // The XSD goes to the folder of Output, or of OutputCopa when Output is empty, e.g.
            // out/lang.xml gives out.
            var dir = commandLine.Extract.Output.IsNotNullOrEmpty() ? commandLine.Extract.Output : commandLine.Extract.OutputCopa;
            extractor.WriteXsdTo(Path.GetDirectoryName(dir));
        }

        private static void Generate(CommandLine commandLine)
        {
            Console.WriteLine("Generating...");

            var generator = new Generator();

            Console.WriteLine("Generating from {0} and copa {1}, OutputPath={2}...", commandLine.Generate.LanguageXml, commandLine.Generate.LanguageXmlCopa, commandLine.Generate.OutputPath);
            generator.BuildAssemblies(commandLine.Generate.LanguageXml, commandLine.Generate.LanguageXmlCopa, commandLine.Generate.OutputPath);
        }

        private static void Transform(CommandLine commandLine)
        {
            Console.WriteLine("Transforming...");

            var transformer = new Transformer();

            Console.WriteLine("Transforming xml file {0} to language {1}...", commandLine.Transform.LanguageXml, commandLine.Transform.Language);
            transformer.Transform(commandLine.Transform.LanguageXml, commandLine.Transform.Language, commandLine.Transform.Output);
        }

        private static void Help(CommandLine commandLine)
        {
            commandLine.ShowHelp();
        }

        private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject need not be an Exception, so other objects are printed with their
            // type.
            var ex = e.ExceptionObject as Exception;

            if (ex != null)
            {
                Console.WriteLine("Caught exception = " + ex.Message + Environment.NewLine + ex);
            }
            else
            {
                Console.WriteLine("Caught unhandled exception = " + e.ExceptionObject.GetType() + " FullText = " + e.ExceptionObject);
            }

            Environment.Exit(-1);
        }

    }
}
