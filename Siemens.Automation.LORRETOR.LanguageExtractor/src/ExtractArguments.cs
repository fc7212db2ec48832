using System.Collections.Generic;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// Options for the Extract command; assemblies and parameter sets may be given several times.
    /// </summary>
    internal class ExtractArguments
    {
        internal Language Language { get; private set; }
        internal List<string> Assemblies { get; private set; }
        internal List<string> ParameterSets { get; private set; }
        internal string SetupWix { get; private set; }
        internal string Output { get; private set; }
        internal string OutputCopa { get; private set; }

        internal ExtractArguments()
        {
            Language = Language.EN;
            Assemblies = new List<string>();
            ParameterSets = new List<string>();
        }

        internal ExtractArguments Parse(string[] args)
        {
            for (int i = 1; i < args.Length; i++)
            {
                if (i + 1 >= args.Length && (args[i] == "-language" || args[i] == "-assembly" || args[i] == "-parameterSet" || args[i] == "-setupWix" || args[i] == "-output" || args[i] == "-outputCopa"))
                {
                    throw new System.ArgumentException("Missing value for " + args[i] + ".");
                }

                switch (args[i])
                {
                    case "-language":
                        Language = Languages.Instance.GetLanguage(args[++i]);
                        break;

                    case "-assembly":
                        Assemblies.Add(args[++i]);
                        break;

                    case "-parameterSet":
                        ParameterSets.Add(args[++i]);
                        break;

                    case "-setupWix":
                        SetupWix = args[++i];
                        break;

                    case "-output":
                        Output = args[++i];
                        break;

                    case "-outputCopa":
                        OutputCopa = args[++i];
                        break;
                }
            }

            return this;
        }
    }
}
