/*
 * Produces a parameter report for one device. Execute builds the data through Create, gets a
 * formatter for it from FormatterFactory, then formats, exports and disposes it, and rethrows any
 * failure after disposal. Create gathers parameters from the device's own provider and then from
 * each module's provider through AddParameters, which skips inactive ones and prefixes entries
 * with the device or module name. The list is wrapped, with header, footer and print settings from
 * the config, into a PconfReportAData with three column headers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime;
using System.Reflection;

using log4net;

using Siemens.Automation.PMC.Base.Reporting.Common;
using Siemens.Automation.PMC.Base.Reporting.ReportC;
using Siemens.Automation.PMC.Base.DOM.Tasks.ReportC;
using Siemens.Automation.PMC.Base.Reporting.Datatypes;
using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Datatypes.RuntimeData;

namespace Siemens.Automation.PMC.Base.Reporting.PconfReportA
{
   public class PconfRTReportA
   {
       PconfReportAConfig config;
       IDeviceConfig devConfig;

       public PconfRTReportA(PconfReportAConfig config, IDeviceConfig devConfig)
       {
           this.config = config;
           this.devConfig = devConfig;
       }

       /// <summary>
       /// Builds the parameter data, formats it and exports it; on failure the report is disposed
       /// and the exception rethrown.
       /// </summary>
       public void Execute()
       {
           logger.Info("Executing task: " + config.ToString());

           // Starts as null so the catch can tell whether there is a formatter to dispose; if
           // Create or the factory throws, nothing is disposed.
           IReportFormatter formatter = null;
           try
           {
               formatter = FormatterFactory.CreatePconfReportAFormatter(Create());
               formatter.DoFormat();
               formatter.Export(ReportExportOptions.CreateOptions(config, DateTime.Now));
               // Disposing here on success and in the catch on failure releases the report on both
               // paths.
               formatter.DisposeReport();

           }
           catch (Exception e)
           {
               logger.Error("Problem executing a report: " + e);
               logger.Debug(e);
               if (formatter != null)
                   formatter.DisposeReport();
               // A bare throw keeps the original stack trace for the caller.
               throw;
           }

       }

       /// <summary>
       /// Appends every non-hidden parameter of the provider; a null enumerator adds nothing. A
       /// non-empty name prefixes category and name as "name.".
       /// </summary>
       public static void AddParameters(string name, IDeviceParameterProvider provider, ref List<PconfReportAData.ParamValue> parameters)
       {
           IEnumerator<IDeviceParameter> paramEnum = provider.GetParameters();
           if (paramEnum != null)
           {
               while (paramEnum.MoveNext())
               {
                   IDeviceParameter param = paramEnum.Current;

                   // Parameters in the Inactive state are left out of the report.
                   if (param.StateProvider.State == Siemens.Automation.PMC.Base.Datatypes.Drivers.ParameterState.Inactive)
                       continue;

                   // Example: name "Drive1", category "Motor" and parameter name "Speed" give
                   // category "Drive1.Motor" and name "Drive1.Speed"; with an empty or null name
                   // both are used unchanged.
                   if (string.IsNullOrEmpty(name))
                       parameters.Add(new PconfReportAData.ParamValue(param.LocalizedCategory, param.LocalizedName, param.ValueString));
                   else
                       parameters.Add(new PconfReportAData.ParamValue(name+"."+param.LocalizedCategory, name + "." + param.LocalizedName, param.ValueString));
               }
           }
       }

       private PconfReportAData Create()
       { 
           List<PconfReportAData.ParamValue> parameters=new List<PconfReportAData.ParamValue>();

           // The device's own parameters come first, before any module parameters, and use the
           // device name as prefix.
           AddParameters(devConfig.Name, devConfig.ParameterProvider, ref parameters);

           // The device config must also implement IDeviceModuleConfigProvider, otherwise the cast
           // throws.
           IDictionary<uint, IDeviceModuleConfig> modules=devConfig.DeviceModules;
           // Module entries follow in the order the dictionary enumerates its values, each
           // prefixed with that module's name.
           foreach (IDeviceModuleConfig module in modules.Values)
           {
               AddParameters(module.Name, module.ParameterProvider, ref parameters);
           }
               
           // Three headers, in the same order as the category, name and value fields of each
           // ParamValue.
           List<string> headers=new List<string>();
           headers.Add("Category");
           headers.Add("Name");
           headers.Add("Value");
           // The title is "Device: " plus the configured device name, and the report date is taken
           // here, so it can differ slightly from the time passed to the export in Execute.
           return new PconfReportAData(
                          "Device: " + config.DeviceName,
                          config.HeaderTitle,
                          config.HeaderSmallText, config.HeaderLogo,
                          config.FooterTextLeft, config.FooterTextRight,
                          config.DoPrintPageNumbers, config.DoPrintDate, DateTime.Now,
                          headers,
                          config.DeviceName,
                          parameters);
        }//create

       private readonly static ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }//class
}//namespace
