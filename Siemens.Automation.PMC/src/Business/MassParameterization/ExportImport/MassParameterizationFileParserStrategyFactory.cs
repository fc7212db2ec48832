/*
 * Picks a mass-parameterization file parser from the file's version. A common header means version
 * 1.1; otherwise cell (0,0) is parsed as a version name. Unknown or unset versions fall back to
 * the 1.0 parser.
 */
using Siemens.Automation.PMC.Business.CsvExportImport;
using System;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
	class MassParameterizationFileParserStrategyFactory
	{
		/// <summary>
		/// The 1.1 parser is handed back through the 1.0 parser's type.
		/// </summary>
		internal static MassParameterizationFileParserStrategy_V10 Create(ICsvImporter reader)
		{
			switch (GetFileVersion(reader))
			{
				case MassParameterizationFileVersion.Version_1_0:
					return new MassParameterizationFileParserStrategy_V10(reader);
				case MassParameterizationFileVersion.Version_1_1:
					return new MassParameterizationFileParserStrategy_V11(reader);
				default:
					return new MassParameterizationFileParserStrategy_V10(reader);
			}
		}

		internal static MassParameterizationFileVersion GetFileVersion(ICsvImporter importer)
		{
			if (importer.CommonHeader != null)
				return MassParameterizationFileVersion.Version_1_1;

			MassParameterizationFileVersion version;
			// If cell (0,0) does not parse as a version name, the result is Unset, which Create
			// treats as 1.0.
			return Enum.TryParse(importer.GetCellValue(0, 0), out version)
				? version
				: MassParameterizationFileVersion.Unset;
		}
	}
}
