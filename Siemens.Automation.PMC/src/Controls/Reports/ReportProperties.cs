/*
 * Keeps a project's report layout settings as a bindable list with a fixed set of entries keyed by
 * ID. Create first rebuilds the project's stored list against the default set, writes it back to
 * the project, and then binds each entry to its control on the given report, filling captions from
 * resources and, for text entries, the text from the report's data. Stored entries survive only if
 * their ID is in the default set, and cloning copies each entry so edits to a copy leave the
 * original list untouched.
 */
using DevExpress.XtraReports.UI;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Siemens.Automation.PMC.Controls.Reports
{
    public class ReportProperties : BindingList<ReportProperty>, ICloneable
    {
        public static ReportProperties Create(Project project, CockpitReport report)
        {
            // FillDefaults must run before Connect so every default ID is present to bind; its
            // result is a new list of clones, so Connect writes to the list now stored on the
            // project, not to the objects it held before.
            project.ReportProperties = FillDefaults(project.ReportProperties);

            Connect(project.ReportProperties, report);

            return project.ReportProperties;
        }

        public static ReportProperties CreateDefault()
        {
            // Returns fresh instances on every call, ten entries in display order: seven text
            // entries, then page number, timestamp and logo; FillDefaults takes its output order
            // from this list and needs the IDs to be distinct.
            ReportProperties reportProperties = new ReportProperties()
                                             {
                                                 new ReportPropertyText(){ID = "ViewName", Placement = ReportPropertyPlacement.TopMiddle, Visible = true},
                                                 new ReportPropertyText(){ID = "DeviceName", Placement = ReportPropertyPlacement.TopLeft, Visible = true},
                                                 new ReportPropertyText(){ID = "ProjectName", Caption = "Project Name", Visible = false},
                                                 new ReportPropertyText(){ID = "ProjectFileName", Placement = ReportPropertyPlacement.BottomLeft, Visible = true},
                                                 new ReportPropertyText(){ID = "ProjectFolder", Visible = false},
                                                 new ReportPropertyText(){ID = "ProjectDescription", Visible = false},
                                                 new ReportPropertyText(){ID = "ProjectVersion", Visible = false},
                                                 new ReportPropertyPageInfo(){ID = "PageInfo", Placement = ReportPropertyPlacement.BottomMiddle, Visible = true},
                                                 new ReportPropertyDateInfo(){ID = "Timestamp", Placement = ReportPropertyPlacement.TopRight, Visible = true},
                                                 new ReportPropertyImage(){ID = "Logo", Placement = ReportPropertyPlacement.BottomRight, Visible = true, Image = Resource.SIEMENS},
                                             };

            return reportProperties;
        }

        public T Get<T>(string id) where T : class
        {
            // First throws InvalidOperationException when no entry has the ID, while a match of
            // another type gives null through the as cast.
            return this.First(x => x.ID == id) as T;
        }

        private static void Connect(ReportProperties reportProperties, CockpitReport report)
        {
            {
                // Entries are matched by runtime type and ID together; an entry whose ID has no
                // case in its type's switch keeps its current caption and control.
                foreach (var reportProperty in reportProperties.OfType<ReportPropertyText>())
                {
                    switch (reportProperty.ID)
                    {
                        case "ViewName":
                            reportProperty.Caption = Resource.ReportViewName;
                            reportProperty.Control = report.xrLabelCockpitName;
                            // Text flows from the report's data into the property, so the property
                            // reflects the report's current data rather than a stored value.
                            reportProperty.Text = report.Data.CockpitName;
                            break;
                        case "DeviceName":
                            reportProperty.Caption = Resource.ReportDeviceName;
                            reportProperty.Control = report.xrLabelDeviceName;
                            reportProperty.Text = report.Data.DeviceName;
                            break;
                        case "ProjectName":
                            reportProperty.Caption = Resource.ReportProjectName;
                            reportProperty.Control = report.xrLabelProjectName;
                            reportProperty.Text = report.Data.ProjectName;
                            break;
                        case "ProjectFileName":
                            reportProperty.Caption = Resource.ReportProjectFileName;
                            reportProperty.Control = report.xrLabelProjectFileName;
                            reportProperty.Text = report.Data.ProjectFileName;
                            break;
                        case "ProjectFolder":
                            reportProperty.Caption = Resource.ReportProjectFolder;
                            reportProperty.Control = report.xrLabelProjectFileNameFolder;
                            reportProperty.Text = report.Data.ProjectFileNameFolder;
                            break;
                        case "ProjectDescription":
                            reportProperty.Caption = Resource.ReportProjectDescription;
                            reportProperty.Control = report.xrLabelProjectDescription;
                            reportProperty.Text = report.Data.ProjectDescription;
                            break;
                        case "ProjectVersion":
                            reportProperty.Caption = Resource.ReportProjectVersion;
                            reportProperty.Control = report.xrLabelProjectVersion;
                            reportProperty.Text = report.Data.ProjectVersion;
                            break;
                    }
                }

                {
                    foreach (var reportProperty in reportProperties.OfType<ReportPropertyPageInfo>())
                    {
                        switch (reportProperty.ID)
                        {
                            case "PageInfo":
                                // Page and date entries receive only a caption and a control, no
                                // text from the report data.
                                reportProperty.Caption = Resource.ReportPageInfo;
                                reportProperty.Control = report.xrPageInfo;
                                break;
                        }
                    }

                    foreach (var reportProperty in reportProperties.OfType<ReportPropertyDateInfo>())
                    {
                        switch (reportProperty.ID)
                        {
                            case "Timestamp":
                                reportProperty.Caption = Resource.ReportTimestamp;
                                reportProperty.Control = report.xrPageInfoDateTime;
                                break;
                        }
                    }

                    foreach (var reportProperty in reportProperties.OfType<ReportPropertyImage>())
                    {
                        switch (reportProperty.ID)
                        {
                            case "Logo":
                                // Unlike the text entries, the logo flows the other way: the
                                // property's image is copied into the report's picture box, so a
                                // logo stored in the project replaces the one in the report
                                // layout.
                                report.xrPictureBoxLogo.Image = reportProperty.Image;
                                reportProperty.Caption = Resource.ReportLogo;
                                reportProperty.Control = report.xrPictureBoxLogo;
                                break;
                        }
                    }
                }
            }
        }

        private static ReportProperties FillDefaults(ReportProperties reportProperties)
        {
            ReportProperties reportPropertiesOut = new ReportProperties();

            // A null stored list counts as empty; ToDictionary throws on duplicate IDs, so the
            // stored list must keep its IDs unique.
            Dictionary<string, ReportProperty> current = (reportProperties ?? new ReportProperties()).ToDictionary(x => x.ID, x => x);

            // The output follows the default order and contents: a stored entry with a default ID
            // is cloned in, a missing one is filled with the default, and stored IDs outside the
            // defaults are dropped; for a stored list holding ViewName and one extra ID, the
            // result has ten entries, ViewName cloned and nine defaults.
            foreach (ReportProperty reportPropertyDefault in CreateDefault())
            {
                ReportProperty reportPropertyCurrent;

                if (current.TryGetValue(reportPropertyDefault.ID, out reportPropertyCurrent))
                {
                    reportPropertiesOut.Add((ReportProperty)reportPropertyCurrent.Clone());
                }
                else
                {
                    reportPropertiesOut.Add(reportPropertyDefault);
                }
            }

            return reportPropertiesOut;
        }

        public object Clone()
        {
            // Each entry is cloned through its own Clone in the same order, so the copy shares no
            // entry objects with this list.
            ReportProperties clone = new ReportProperties();

            foreach (ReportProperty reportProperty in this)
            {
                clone.Add((ReportProperty)reportProperty.Clone());
            }

            return clone;
        }
    }
}
