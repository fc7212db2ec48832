/*
 * Builds a parameter report for one device configuration and either exports it or returns a
 * formatted report for preview. Create collects the parameter values of the device and of each of
 * its modules into a dictionary keyed by name. It wraps them, with the header and footer settings
 * of the report configuration, in PconfReportBData. Execute formats that data and exports it with
 * options derived from the same configuration. GetReportSource only formats it and keeps the
 * formatter in ReportFormatter.
 */
using System.Collections.Generic;
using System;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Reporting.PconfReportA;
using Siemens.Automation.PMC.Base.Datatypes.Common;
using Siemens.Automation.PMC.Base.Resources;
using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.CrystalReports;
using System.Reflection;

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportB
{
    public class PconfRTReportB :  IRTPrintPreviewProvider
    {

        protected PconfReportAConfig config;
        private IDeviceConfig devConfig;
        
        /// <summary>
        /// Set by GetReportSource; Execute works with a local formatter and leaves this field
        /// alone.
        /// </summary>
        protected IReportFormatter ReportFormatter = null;

        protected static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        public PconfRTReportB(PconfReportAConfig config, IDeviceConfig devConfig)
        {
            this.config = config; ;
            this.devConfig = devConfig;
        }
        /// <summary>
        /// Create report.
        /// </summary>
        public virtual void Execute()
        {

            logger.Info("Executing task: " + config.ToString());
            IReportFormatter rf = null;
            try
            {


                PconfReportBData data = Create();

                rf = Siemens.Automation.PMC.Base.Reporting.Common.FormatterFactory.CreatePconfReportBFormatter(data);

                rf.DoFormat();
                // Export options are built after formatting, and the current time fills the
                // placeholders of the output path.
                ReportExportOptions ro = ReportExportOptions.CreateOptions(config, DateTime.Now);
                rf.Export(ro);
                rf.DisposeReport();


            }
            catch (Exception e)
            {
                // The report is released before the exception is rethrown, and throw keeps the
                // original stack trace. If Create or the factory fails, rf is still null and
                // nothing is released.
                logger.Error("Problem executing a report: " + e);
                logger.Debug(e);
                if (rf != null)
                { //prevent memory leaks.
                    rf.DisposeReport();
                }
                throw;
            }
        }

        protected PconfReportBData Create()
        {

            Dictionary<string, List<PconfReportAData.ParamValue>> paramDict = new Dictionary<string, List<PconfReportAData.ParamValue>>();

           
            List<PconfReportAData.ParamValue> plist = new List<PconfReportAData.ParamValue>();
            PconfRTReportA.AddParameters(null, devConfig.ParameterProvider, ref plist);

            // Dictionary.Add throws ArgumentException when a module has the same name as the
            // device or as another module.
            paramDict.Add(devConfig.Name, plist); 
            if (devConfig.DeviceModules != null && devConfig.DeviceModules.Count > 0) {    
                
                foreach (IDeviceModuleConfig moduleConfig in devConfig.DeviceModules.Values)
                {
                    List<PconfReportAData.ParamValue> plistdev = new List<PconfReportAData.ParamValue>();
                    PconfRTReportA.AddParameters(null, moduleConfig.ParameterProvider, ref plistdev);
                    paramDict.Add(moduleConfig.Name, plistdev);
                
                }
            }


            List<String> footnotes = new List<string>();
            // The three footnotes come from the dictionary of the current UI culture, while the
            // title below calls GetDictionary without a culture.
            footnotes.Add(DOMDictionary.GetDictionary(System.Threading.Thread.CurrentThread.CurrentUICulture).Words[DOMDictionaryEnum.TASKEDITOR_BUTTONOK_OK]);
            footnotes.Add(DOMDictionary.GetDictionary(System.Threading.Thread.CurrentThread.CurrentUICulture).Words[DOMDictionaryEnum.TASKEDITOR_BUTTONOK_CANCEL]);
            footnotes.Add(DOMDictionary.GetDictionary(System.Threading.Thread.CurrentThread.CurrentUICulture).Words[DOMDictionaryEnum.VALIDATION_VALUE_EMPTY]);
            PconfReportBData result = new PconfReportBData(
                                       DOMDictionary.GetDictionary().Words[DOMDictionaryEnum.CLSDOM_DEVICE_CONFIG] + ": " + config.DeviceName,


                                   config.HeaderTitle,
                                          config.HeaderSmallText,
                                         config.HeaderLogo,

                                  config.FooterTextLeft,
                                  config.FooterTextRight,



                                    config.DoPrintPageNumbers,
                                     config.DoPrintDate,
                                     DateTime.Now,
                                    footnotes, 
                                    config.DeviceName
,paramDict);



            return result;
        }



        


        /// <summary>
        /// Each call builds new data and a new formatter and replaces whatever ReportFormatter
        /// held. The as cast returns null when the factory gives a formatter of another type.
        /// </summary>
        public virtual Siemens.Automation.PMC.Base.Reporting.CrystalReports.Base_ReportFormatter_CR GetReportSource()
        {
            ReportFormatter = Siemens.Automation.PMC.Base.Reporting.Common.FormatterFactory.CreatePconfReportBFormatter(Create());
            ReportFormatter.DoFormat();
            return ReportFormatter as Siemens.Automation.PMC.Base.Reporting.CrystalReports.Base_ReportFormatter_CR;
        }
    }
}
