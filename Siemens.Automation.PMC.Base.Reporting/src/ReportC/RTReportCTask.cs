using System;
using System.Threading;
using System.Collections.Generic;

using log4net;

using Siemens.Automation.PMC.Base.Util;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.ReportA;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;

using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Datatypes;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;
using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.Runtime.Archiving;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;

using Siemens.Automation.PMC.Base.Math.Statistics;
using Siemens.Automation.PMC.Base.Datatypes.Math;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;


namespace Siemens.Automation.PMC.Base.Reporting.ReportC
{
	/// <summary>
	/// Execution unit for Reporti Overlaid
	/// </summary>
	
	// This task does not implement the IBeginEndArchiveTask as the Archive Data Collector is used to 
	// trigger the execution. This was done that in case of "late collection", the data still comes into the report

	public	class RTReportCTask : RuntimeTask
	{
		private ReportCTask config;
		
		private IMeasurementsArchive archive;
		
		/// <summary>
		/// The "live" datasupplier
		/// </summary>
		private IMeasuringPointRTDataSupplier RTDataSupplier;

		/// <summary>
		/// constructor which takes a ReportC-Configuration, the archive (certain amount of data is needed to 
		/// begin report formatting) and underlying DueTask which schedules
		/// this execution unit
		/// </summary>
		/// <param name="inConfig"></param>
		/// <param name="dt"></param>
		/// <param name="inArchive"></param>
		public RTReportCTask(ReportCTask inConfig, DueTask dt, IMeasurementsArchive inArchive, IMeasuringPointRTDataSupplier RTDataSupplier)
			:base(dt)
		{
			config = inConfig;
			archive = inArchive;
			this.RTDataSupplier = RTDataSupplier;
		}

		/// <summary>
		/// This is set only when more than one metering point is configured. It stays set for later
		/// runs on this instance.
		/// </summary>
		private string footerMsg = "";

		/// <summary>
		/// Execute does the following:
		/// -Create a ReportC
		/// -Export via ReportExportOptions.CreateOptions()
		/// -Start another executable with generated report's full path
		/// </summary>
		public override void Execute()
		{	
			logger.Info("Executing task: " + config);
			IReportFormatter rf = null;	// the variable for the export interface on the report


			// The report is disposed on both the success path and the failure path. The exception
			// is rethrown so the scheduler sees the failure, and the program is not started after
			// a failed export.
			try
			{
				// first create report
				config.ActualCultureInfo = Thread.CurrentThread.CurrentCulture;
				rf = FormatterFactory.CreateReportCFormatter(this.Create());
				rf.DoFormat();
				// then export it
				rf.Export(ReportExportOptions.CreateOptions(config, dueAt.ToLocalTime()));
				rf.DisposeReport();
			}
			catch(Exception e)
			{
				logger.Error("Problem executing a report: " + e);
				logger.Debug(e);
				
				if(rf != null)
					rf.DisposeReport();
				
				throw;
			}
			
			// if another executable path is defined execute the task
			if (config.ExecPath != null && config.ExecPath.Length > 0)
				RTDataExportATask.StartProcessWithParameter(config.ExecPath, RTReportATask.GetReportFileName(config.OutputFilePath, dueAt));

			logger.Info("Executing task with name: " + config + " successful.");
		}

		/// <summary>
		/// Fills the metadata/style/and real data (from archive) in the ReportCData structure
		/// </summary>
		/// <returns>the corresponding report data structure</returns>
		private ReportCData Create()
		{
            System.DateTime localStart;
            System.DateTime localEnd;

            // The period is computed in local time so that it aligns with local calendar
            // boundaries, then converted to UTC for the archive query.
            TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame, out localStart, out localEnd);

			DateTime start = localStart.ToUniversalTime();
			DateTime end = localEnd.ToUniversalTime();
				
			IDictionary<int, MedianMeasurement[]> measurements = RTReportATask.GetAllMeasurements(start, end, this.config, this.archive, this.RTDataSupplier);
			// Only one metering point is plotted. The footer message tells the reader that the
			// extra points were ignored.
			if(measurements.Count > 1)
			{
				logger.Warn("While creating overlaid report: The list of MPs is > 1! Only the first MP will be used!");
				this.footerMsg = "Number of measuring point is greater than 1, only one of them will be used.";
			}
			
			IDictionary<int, MeasuringPointBase> dict = RTReportATask.CreateDictWithAllIDsAsKeys(this.config);
			MeasuringPointBase mp = null;
			// These defaults, 15 giving 0.25 hours, apply only until the first metering point's
			// medium overrides them.
			int intRaster = 15;
			double raster = intRaster / 60.0;
			foreach(int id in dict.Keys)
			{
				mp = dict[id];
				intRaster = mp.Medium.RasterValue;
				raster = mp.Medium.RasterDivider;
				break;
			}
			MedianMeasurement[] mpAllValues = measurements.ContainsKey(mp.ID) ? measurements[mp.ID] : new MedianMeasurement[0];

			// calculate the coordinates to plot using default 50 steps from min to max
			int calcSteps = 50;
			double min = 0.0;
			double max = 0.0;
			foreach(MedianMeasurement val in mpAllValues)
			{
				if(val.Value > max)
					max = val.Value;
			}
			// The bins run from min to max in 49 equal widths, so the 50th boundary equals max.
			// Example: max 98 gives a step of 2. If every value is 0 or below, the step is 0 and
			// the division below yields infinity or NaN.
			double step = (max - min) / (calcSteps-1); // need only 49 division lines
			int[] counter = new int[calcSteps];
			for(int i = 0; i < calcSteps; i++){
				counter[i] = 0;
			}
			
			// Each reading counts toward every boundary at or below its value, so counter[i] is
			// the number of readings reaching at least min + i*step. That makes the curve fall
			// from left to right, as a load-duration curve should.
			foreach(MedianMeasurement val in mpAllValues)
			{
				int hit = 0;
				// The value equal to max lands exactly on index 49. A negative value gives a
				// negative hit, and then the loop adds nothing.
				hit = (int)((val.Value - min) / step);
				for(int j = 0; j <= hit; j++)
				{
					counter[j] += 1;
				}
			}
			Point2D[] coordinates = new Point2D[calcSteps];
			for(int i = 0; i < calcSteps; i++)
			{
				// The x value is the count times the raster fraction, giving the duration the load
				// was at or above that level. The y value is truncated to an integer. Example: 8
				// hits with raster 0.25 give x = 2.0.
				coordinates[i] = new Point2D(counter[i]*raster, (int)(min + (step*i)));
			}
			Curve2D curve = new Curve2D(coordinates);
			
			BaseStatisticsValues sv = BaseStatistics.CalcStatistics(mpAllValues, raster);
			
			return new ReportCData(config.Title, 
			                       config.PrintablePageSettings.HeaderTitle, 
			                       config.PrintablePageSettings.HeaderSmallText, 
			                       config.PrintablePageSettings.HeaderLogo, 
			                       config.PrintablePageSettings.FooterTextLeft, 
			                       config.PrintablePageSettings.FooterTextRight, 
			                       config.PrintablePageSettings.DoPrintPageNumbers, 
			                       config.PrintablePageSettings.DoPrintDate, 
			                       dueAt, 
			                       false,
			                       false,
			                       footerMsg, 
			                       config.ChartTitle, 
			                       RTReportATask.GetUnitString(config.MPList), 
			                       config.ChartXDataTitle, 
			                       RTReportATask.GetTotalWorkString(DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.Work], null), 
			                       "#,##0", 
			                       "dd/MM/yy HH:mm:ss", 
			                       curve, 
			                       (sv.WorkValue),
			                       start, 
			                       end, 
			                       null);
		}
	}
}
