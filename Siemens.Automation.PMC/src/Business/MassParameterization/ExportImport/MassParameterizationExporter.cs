/*
 * Exports the parameters of project items of a single type to a CSV table. Column 0 holds the
 * parameter ID, column 1 its path, and each device gets one value column. Export narrows the
 * handles to one type, asking the user through DeviceTypeChooser when several remain, and then
 * runs collection and writing under a progress token. WriteToFile takes its row layout from the
 * first device's communication and device parameters. It then fills the other devices' columns by
 * matching IDs and appends rows for IDs the first device lacks.
 */
using Siemens.Automation.PMC.Business.CsvExportImport.CsvExport;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.MassParameterization.Data;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Business.MassParameterization.ExportImport
{
	/// <summary>
	/// First column contains the ID of the parameter, the other columns are assigned to a device
	///
	/// Header contains one row of infos and devices
	/// After the header the communication parameters and the device parameter are in lines in this order
	/// </summary>
	internal class MassParameterizationExporter
	{
		const MassParameterizationFileVersion Version = MassParameterizationFileVersion.Version_1_0;

		internal const int c_HeaderColumns = 3;
		/// <summary>
		/// With three header columns this is 2, so device value columns start right after the ID
		/// and path columns.
		/// </summary>
		internal const int c_FirstDataColumn = c_HeaderColumns - 1;
		internal const int c_IdColumn = 0;
		internal const int c_ParameterPathColumn = 1;

		internal const int c_DeviceNameRow = 0;
		internal const int c_CommunicationParameterRowStart = 1;
		/// <summary>
		/// Used to size the table: with 100 parameters, 15 + 100 = 115 rows are requested from the
		/// factory.
		/// </summary>
		internal const int c_PropertiesRowStart = 15;

		readonly ICsvTableExporterFactory m_CsvTableExporterFactory;
		readonly string m_FileName;
        protected ICsvTableExporter CsvTableExporter;
        readonly string m_Separator;
		readonly bool m_Append;

		internal MassParameterizationExporter(ICsvTableExporterFactory csvTableExporterFactory, string fileName, string separator = null, bool append = false)
		{
			m_Append = append;
			m_Separator = separator;
			m_FileName = fileName;
			m_CsvTableExporterFactory = csvTableExporterFactory;
		}

		internal void Export(IEnumerable<IProjectItemHandle> handlesToExport, string projectName)
		{
			TypeId choosenType;
			// Folder, project and empty type IDs are dropped; if no other type remains, nothing is
			// exported.
			var types = handlesToExport.Select(x => x.TypeId).Distinct().ToList();
			types.Remove(TypeId.Folder);
			types.Remove(TypeId.Project);
			types.Remove(TypeId.Empty);

			if (!types.Any())
			{
				return;
			}

			if (types.Count == 1)
			{
				choosenType = types.First();
			}
			else
			{
				using (var deviceTypes = new DeviceTypeChooser(types))
				{
					deviceTypes.ShowDialog();
					// Closing the chooser without OK aborts the whole export.
					if (deviceTypes.DialogResult != DialogResult.OK)
					{
						return;
					}

					choosenType = deviceTypes.SelectedTypeId;
				}
			}

			var selectedHandles = handlesToExport.Where(x => (x.TypeId == choosenType)).ToArray();
			
			var progressToken = FeedbackHandler.CreateProgress(PMC.Properties.Resource.MassParameterExportAction, true);
			// The step count is twice the number of handles plus one; for 3 handles that is 7.
			// Progress is reported through Collect's callback, once by WriteToFile, and once at
			// the end.
			progressToken.Start(selectedHandles.Length * 2 + 1, 0, () =>
			{
				var parameterCollector = new ParameterCollector();

				var collections = parameterCollector.Collect(selectedHandles, projectName, () => progressToken.Progress(1));
				WriteToFile(collections, Thread.CurrentThread.CurrentCulture, () => progressToken.Progress(1));

				progressToken.Progress(1);
			});
		}
            
		protected void WriteToFile(MassParameterCollection collections, CultureInfo exportCulture, System.Action progressAction = null)
		{
			// The column count is never below c_HeaderColumns. One device gives 2 + 1 = 3, and
			// four devices give 2 + 4 = 6.
			using (CsvTableExporter = m_CsvTableExporterFactory.Create(c_PropertiesRowStart + collections.ParameterCount, 
				c_FirstDataColumn + collections.Count() > c_HeaderColumns 
					? c_FirstDataColumn + collections.Count() 
					: c_HeaderColumns, m_FileName, m_Separator, Version.ToString(), m_Append))
			{
				var row = 0;
				// Write header
				CsvTableExporter.WriteCell(row, c_IdColumn, "#ID");
				CsvTableExporter.WriteCell(row, c_ParameterPathColumn, PMC.Properties.Resource.MassParameterColumnCatAndParamName);
				for (var i = 0; i < collections.Count(); i++)
				{
					CsvTableExporter.WriteCell(row, c_FirstDataColumn + i, collections[i].DeviceName);
				}

				// The first collection sets the row layout. If it is empty, only the header row is
				// written and progressAction is not invoked.
				var firstCollection = collections[0];
				if (firstCollection.IsEmpty)
				{
					return;
				}

				// Write communication parameter
				foreach (var commParameter in firstCollection.CommunicationParameters.Enumerate())
				{
					// "C_" is an identifier to identify this as communication parameter
					row++;
					// Row starts at 0 and is incremented before each write, so communication rows
					// begin at row 1. Only the first device's value column is filled here.
					CsvTableExporter.WriteCell(row, c_IdColumn, ("C_") + commParameter.Id); 
					CsvTableExporter.WriteCell(row, c_ParameterPathColumn, commParameter.Name);
					CsvTableExporter.WriteCell(row, c_FirstDataColumn, commParameter.Value);
				}

				// Write parameter
				foreach (var parameter in firstCollection)
				{
					row++;
					CsvTableExporter.WriteCell(row, c_IdColumn, parameter.StorageId.ToIdString());
					CsvTableExporter.WriteCell(row, c_ParameterPathColumn, parameter.Path);
					CsvTableExporter.WriteCell(row, c_FirstDataColumn, parameter.Value);
				}

                // Starts at 1 because the first device's column was written along with the rows.
                for (var i = 1; i < collections.Count(); i++)
				{
					var currentCollection = collections[i];

					foreach (var commParameter in currentCollection.CommunicationParameters.Enumerate())
					{
						// Communication parameters are matched by their "C_"-prefixed ID. The
						// EditRow result is ignored here, so an unmatched ID is not appended.
						CsvTableExporter.EditRow(c_IdColumn, ("C_") + commParameter.Id, c_FirstDataColumn + i, commParameter.Value);
					}

					foreach (var parameter in currentCollection)
					{
						if (!CsvTableExporter.EditRow(c_IdColumn, parameter.StorageId.ToIdString(), c_FirstDataColumn + i, parameter.Value))
						{
						    // Properties could not be mapped in master parameters but are
						    // still present in slave devices.
						    // Append at end of table and don't drop it
							var emptyRow = CsvTableExporter.AppendRow();
							CsvTableExporter.WriteCell(emptyRow, c_IdColumn, parameter.StorageId.ToIdString());
							CsvTableExporter.WriteCell(emptyRow, c_ParameterPathColumn, parameter.Path);
							CsvTableExporter.WriteCell(emptyRow, c_FirstDataColumn + i, parameter.Value);
						}
					}
				}

				// Reached only after every device column has been written.
				progressAction?.Invoke();
			}
		}
	}
}
