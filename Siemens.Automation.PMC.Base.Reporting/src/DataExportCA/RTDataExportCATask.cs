/*
 * Runs one scheduled cost-center export: it calculates results for the configured time frame and
 * writes them either as a semicolon-separated CSV file or as an XML file, then may start a
 * configured program with the written file name. Execute picks the writer by OutputFormat. Both
 * writers resolve the time range from dueAt, calculate only the first configured cost center and
 * walk its result tree recursively; tax rows appear only at the top level. The resolved path is
 * kept in fileOutput, which Execute passes to the follow-up process.
 */
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System;
using System.Globalization;
using System.IO;

using Siemens.Automation.PMC.Base.Runtime.Tasks;
using Siemens.Automation.PMC.Base.DOM.Tasks.DataExportCA;
using Siemens.Automation.PMC.Base.Datatypes.Common;

using Siemens.Automation.PMC.Base.DOM.Tasks;
using Siemens.Automation.PMC.Base.DOM.CostCenters;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Base.Reporting.ReportCA;
using Siemens.Automation.PMC.Base.Util.IO;
using Siemens.Automation.PMC.Base.Reporting.DataExportA;

namespace Siemens.Automation.PMC.Base.Reporting.DataExportCA
{
    public class RTDataExportCATask : RuntimeTask
    {
        private DataExportCATask config = null;
 
        IMeasuringPointRTDataSupplier dataSupplier = null;

        /// <summary>
        /// Starts empty and is assigned only by a writer that has a result to write.
        /// </summary>
        private string fileOutput = "";

        public RTDataExportCATask(DataExportCATask config, DueTask dueAt, IMeasuringPointRTDataSupplier dataSupplier)
            : base(dueAt)
        {
            this.config = config;
            this.dataSupplier = dataSupplier;
        }

        public override void Execute()
        {
            // Every format other than CSV, not just XML, goes to the XML writer.
            if (config.OutputFormat == OutputFormatEnum.CSV)
            {
                OutputCSV();

            }
            else
            {
                OutputXML();

            }
            // The follow-up program receives the resolved file name stored in fileOutput.
            if (config.ExecPath != null && config.ExecPath.Length > 0)
            {
                RTDataExportATask.StartProcessWithParameter(config.ExecPath, fileOutput); //Start additional process
            }

        }
        /// <summary>
        /// Appends one Costcenter element under inXml, then one Utility child per medium result
        /// and, recursively, one nested Costcenter per child cost center. The recursive calls pass
        /// a tax of 0, so only the top element gets Tax and TotalCostIncludingTax children. inLevel
        /// grows by one per depth level. Numbers are formatted with the current culture.
        /// </summary>
        private void AddXMLItems(int inLevel, CCCostcenterResult inCCRes, XmlElement inXml, XmlDocument inDoc, double inTax)
        {
            XmlElement xel = inDoc.CreateElement("Costcenter");
            xel.SetAttribute("Name", inCCRes.Name);
            xel.SetAttribute("Cost", inCCRes.GetCosts().ToString());
            xel.SetAttribute("TotalCost", inCCRes.GetSumCosts().ToString());
            inXml.AppendChild(xel);
            if (inTax != 0)
            {
                // Tax is a percentage of the summed cost, children included: a TotalCost of 200
                // with inTax 19 gives a Tax of 38 and an including-tax total of 238.
                double tax = inCCRes.GetSumCosts() * (inTax / 100.0);
                XmlElement xtax = inDoc.CreateElement("Tax");
                xtax.SetAttribute("TotalCost", tax.ToString());
                xel.AppendChild(xtax);

                tax += inCCRes.GetSumCosts();

                XmlElement xintax = inDoc.CreateElement("TotalCostIncludingTax");
                xintax.SetAttribute("TotalCost", tax.ToString());
                xel.AppendChild(xintax);
            }
            List<CCMediumResult> lcc = inCCRes.MediumResults;
            for (int i = 0; i < lcc.Count; i++)
            {
                XmlElement xel2 = inDoc.CreateElement("Utility");
                xel2.SetAttribute("Name", lcc[i].Medium.Name);
                // Consumption is written with default number formatting and the unit designation
                // after a space, whereas the CSV writer rounds it.
                xel2.SetAttribute("Consumption", lcc[i].GetConsumption() + " " + lcc[i].Unit.Designation);
                xel2.SetAttribute("TotalConsumption", lcc[i].GetSumConsumption() + " " + lcc[i].Unit.Designation);
                xel2.SetAttribute("Cost", lcc[i].GetCosts().ToString());
                xel2.SetAttribute("TotalCost", lcc[i].GetSumCosts().ToString());
                xel.AppendChild(xel2);
            }

            for (int i = 0; i < inCCRes.CostcenterResults.Count; i++)
            {
                AddXMLItems(inLevel + 1, inCCRes.CostcenterResults[i], xel, inDoc, 0);
            }
        }

        /// <summary>
        /// Writes one cost center as rows of seven fields that match the header in OutputCSV: a row
        /// of type C, the optional tax rows, one U row per medium, then the rows of each child cost
        /// center with this cost center's name as parent. Only the top call receives a non-zero
        /// tax.
        /// </summary>
        private void AddCVSItems(string inParent, CCCostcenterResult inCCRes, System.IO.StreamWriter inSW, double tax)
        {
            string sep = ";";

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append(inParent);
            sb.Append(sep);
            sb.Append(inCCRes.Name);
            sb.Append(sep);
            sb.Append("C");
            sb.Append(sep);
            // Cost-center rows leave both consumption columns empty, so Cost and TotalCost fall in
            // the sixth and seventh fields.
            sb.Append(""); sb.Append(sep);
            sb.Append(""); sb.Append(sep);
            sb.Append(inCCRes.GetCosts());
            sb.Append(sep);
            sb.Append(inCCRes.GetSumCosts());
            inSW.WriteLine(sb.ToString());

            if (tax != 0)
            {
                System.Text.StringBuilder sb2 = new System.Text.StringBuilder();

                // Tax rows leave Cost empty and put their amount in the TotalCost column. Their
                // first field is inParent, not this cost center's name.
                double tax_ = inCCRes.GetSumCosts() * (tax / 100.0);
                sb2.Append(inParent);
                sb2.Append(sep);
                sb2.Append("Tax");
                sb2.Append(sep);
                sb2.Append("C");
                sb2.Append(sep);
                sb2.Append(""); sb2.Append(sep);
                sb2.Append(""); sb2.Append(sep);
                sb2.Append(""); sb2.Append(sep);
                sb2.Append(tax_.ToString());
                inSW.WriteLine(sb2.ToString());

                System.Text.StringBuilder sbtx = new System.Text.StringBuilder();

                tax_ = tax_ + inCCRes.GetSumCosts();

                sbtx.Append(inParent);
                sbtx.Append(sep);
                sbtx.Append("Total cost including tax");
                sbtx.Append(sep);
                sbtx.Append("C");
                sbtx.Append(sep);
                sbtx.Append(""); sbtx.Append(sep);
                sbtx.Append(""); sbtx.Append(sep);
                sbtx.Append(""); sbtx.Append(sep);
                sbtx.Append(tax_.ToString());
                inSW.WriteLine(sbtx.ToString());
            }

            string parent = inCCRes.Name;
            List<CCMediumResult> lcc = inCCRes.MediumResults;
            for (int i = 0; i < lcc.Count; i++)
            {
                System.Text.StringBuilder sbu = new System.Text.StringBuilder();
                sbu.Append(parent);
                sbu.Append(sep); ;
                sbu.Append(lcc[i].Medium.Name);
                sbu.Append(sep);
                sbu.Append("U");
                sbu.Append(sep);
                // The #0 format rounds to a whole number, so a consumption of 12.6 is written as
                // 13 followed by the unit.
                sbu.Append(lcc[i].GetConsumption().ToString("#0") + " " + lcc[i].Unit.Designation);
                sbu.Append(sep);
                sbu.Append(lcc[i].GetSumConsumption().ToString("#0") + " " + lcc[i].Unit.Designation);
                sbu.Append(sep);
                sbu.Append(lcc[i].GetCosts().ToString());
                sbu.Append(sep);
                sbu.Append(lcc[i].GetSumCosts().ToString());
                inSW.WriteLine(sbu.ToString());
            }

            for (int i = 0; i < inCCRes.CostcenterResults.Count; i++)
            {
                AddCVSItems(parent, inCCRes.CostcenterResults[i], inSW, 0);
            }
        }

        private void OutputCSV()
        {

            // The time frame is resolved around the local due time and then converted to UTC for
            // the calculation, keeping the range kind.
            TimeRange ti = TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame);
            TimeRange ti2 = new TimeRange(ti.Start.ToUniversalTime(), ti.End.ToUniversalTime(), ti.Kind);
            //Generate Model

            CCCostcenterResult crtpl = null;
            Costcenter cc = null;
            // Only the first cost center in the list is calculated. An empty list leaves crtpl
            // null, and then no file is written.
            if (config.CCList.Count > 0)
            {
                IEnumerator<Costcenter> enumer = config.CCList.GetEnumerator();
                enumer.MoveNext();
                cc = enumer.Current;
                crtpl = ReportCACalcHelper.Calc(cc, ti2, dataSupplier);
            }
            if (config.CCList.Count > 1)
            {
                logger.Warn("Multiple ccs per repors not supported at the moment.");
            }
            if (crtpl != null)
            { //if there are valids results.
                CultureInfo ciEn = new CultureInfo("en-US");

                fileOutput = FileName.CreateFromPlaceHoldersExpressionAddExtension(config.OutputFilePath, dueAt, ".csv");
                // Any file already at the resolved path is deleted before the new one is created.
                if (File.Exists(fileOutput))
                {
                    logger.Info("File " + fileOutput + " exists. removing it.");
                    File.Delete(fileOutput);
                }

                string sep = ";";
                System.IO.StreamWriter sw = File.CreateText(fileOutput);
                try
                {
                    sw.WriteLine("Parent Name" + sep + "Name" + sep + "Costcenter/Utility" + sep + "Consumption" + sep + "TotalConsumption" + sep + "Cost" + sep + "TotalCost");
                    double tax = 0;
                    // cc is always set when crtpl is. The tax is the root element's percentage,
                    // and it applies only when AddTax is on.
                    if (cc.Project.CostcenterRootElement.AddTax)
                    {
                        tax = cc.Project.CostcenterRootElement.Tax;
                    }
                    AddCVSItems("", crtpl, sw, tax);
                    sw.Flush();
                }
                finally
                {
                    // Disposing closes the file even when writing a row throws; the exception
                    // still propagates.
                    if (sw != null)
                    {
                        sw.Dispose();
                    }
                }
            }

        }

        private void OutputXML()
        {
            TimeRange ti = TimeFrameInfo.GetTimespan(dueAt.ToLocalTime(), config.TimeFrame);
            TimeRange ti2 = new TimeRange(ti.Start.ToUniversalTime(), ti.End.ToUniversalTime(), ti.Kind);
            //Generate Model

            CCCostcenterResult crtpl = null;
            Costcenter cc = null;
            if (config.CCList.Count > 0)
            {
                IEnumerator<Costcenter> enumer = config.CCList.GetEnumerator();
                enumer.MoveNext();
                cc = enumer.Current;
                crtpl = ReportCACalcHelper.Calc(cc, ti2, dataSupplier);
            }
            if (config.CCList.Count > 1)
            {
                logger.Warn("Multiple ccs per repors not supported at the moment.");
            }
            if (crtpl != null)
            { //if there are valids results.


                CultureInfo ciEn = new CultureInfo("en-US");

                // The whole document is built in memory before the old file is deleted, so a
                // failure while building leaves any existing file in place.
                XmlDocument xmld = new XmlDocument();
                XmlDeclaration xdec = xmld.CreateXmlDeclaration("1.0", null, null);
                xdec.Encoding = "UTF-8";
                xdec.Standalone = "yes";

                XmlElement el = xmld.CreateElement("Timestamp");
                // The root Timestamp element holds dueAt formatted with the en-US culture,
                // whatever the machine's settings. The declaration is inserted before the root
                // only after the root has become the document element.
                el.SetAttribute("Value", dueAt.ToString(ciEn));

                xmld.AppendChild(el);

                xmld.InsertBefore(xdec, el);

                double tax = 0;
                if (cc.Project.CostcenterRootElement.AddTax)
                {
                    tax = cc.Project.CostcenterRootElement.Tax;
                }

                AddXMLItems(0, crtpl, el, xmld, tax);

                fileOutput = FileName.CreateFromPlaceHoldersExpressionAddExtension(config.OutputFilePath, dueAt, ".xml");
                if (System.IO.File.Exists(fileOutput))
                {
                    logger.Info("File " + fileOutput + " exists. removing it.");
                    File.Delete(fileOutput);
                }

                System.Xml.XmlWriter xw = XmlWriter.Create(fileOutput);
                try
                {
                    xmld.WriteTo(xw);
                    xw.Flush();
                }
                finally
                {
                    if (xw != null)
                    {
                        ((IDisposable)xw).Dispose();
                    }
                }
            }
        }
    }
}
