namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// Options for the Generate command.
    /// </summary>
    internal class GenerateArguments
    {
        internal string LanguageXml { get; private set; }
        internal string LanguageXmlCopa { get; private set; }
        internal string OutputPath { get; private set; }

        internal GenerateArguments Parse(string[] args)
        {
            for (int i = 1; i < args.Length; i++)
            {
                if (i + 1 >= args.Length && (args[i] == "-languageXml" || args[i] == "-languageXmlCopa" || args[i] == "-outputPath"))
                {
                    throw new System.ArgumentException("Missing value for " + args[i] + ".");
                }

                switch (args[i])
                {
                    case "-languageXml":
                        LanguageXml = args[++i];
                        break;

                    case "-languageXmlCopa":
                        LanguageXmlCopa = args[++i];
                        break;

                    case "-outputPath":
                        OutputPath = args[++i];
                        break;
                }
            }

            return this;
        }
    }
}
