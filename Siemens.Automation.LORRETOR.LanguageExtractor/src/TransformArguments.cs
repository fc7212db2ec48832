using Siemens.Automation.PMC.Business;
using Siemens.Automation.LORRETOR.Utils;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// Options for the Transform command; the language defaults to FAKE when none is given.
    /// </summary>
    internal class TransformArguments
    {
        internal Language Language { get; private set; }
        internal string LanguageXml { get; private set; }
        internal string Output { get; private set; }

        internal TransformArguments()
        {
            Language = Language.FAKE;
        }

        internal TransformArguments Parse(string[] args)
        {
            // Starts at 1 since args[0] is the command. Unknown switches are skipped, and a switch
            // given as the last argument leaves no value to read, so it is rejected.
            for (int i = 1; i < args.Length; i++)
            {
                if (i + 1 >= args.Length && (args[i] == "-language" || args[i] == "-languageXml" || args[i] == "-output"))
                {
                    throw new System.ArgumentException("Missing value for " + args[i] + ".");
                }

                switch (args[i])
                {
                    case "-language":
                        Language = Languages.Instance.GetLanguage(args[++i]);
                        break;

                    case "-languageXml":
                        LanguageXml = args[++i];
                        break;

                    case "-output":
                        Output = args[++i];
                        break;
                }
            }

            return this;
        }
    }
}
