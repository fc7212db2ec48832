using System;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    /// <summary>
    /// The first argument names the command; the rest are read by that command's arguments.
    /// </summary>
    internal class CommandLine
    {
        internal CommandType Command { get; private set; }
        internal ExtractArguments Extract { get; private set; }
        internal GenerateArguments Generate { get; private set; }
        internal TransformArguments Transform { get; private set; }

        internal void Parse(string[] args)
        {
            CommandType command;

            // No or an unknown command leaves Help.
            Command = args.Length > 0 && Enum.TryParse(args[0], true, out command) ? command : CommandType.Help;

            switch (Command)
            {
                case CommandType.Extract:
                    Extract = new ExtractArguments().Parse(args);
                    break;

                case CommandType.Generate:
                    Generate = new GenerateArguments().Parse(args);
                    break;

                case CommandType.Transform:
                    Transform = new TransformArguments().Parse(args);
                    break;
            }
        }

        internal void ShowHelp()
        {
            Console.WriteLine("Usage: LanguageExtractor.exe <command> [options]");
            Console.WriteLine("  Extract -language <culture> [-assembly <file>]... [-parameterSet <name>]... [-setupWix <file.wxl>] -output <language.xml> [-outputCopa <language.xml>]");
            Console.WriteLine("  Generate -languageXml <language.xml> [-languageXmlCopa <language.xml>] -outputPath <directory>");
            Console.WriteLine("  Transform [-language <culture>] -languageXml <language.xml> -output <language.xml>");
        }
    }
}
