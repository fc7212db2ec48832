namespace Siemens.Automation.PMC.Controls.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using DevExpress.XtraTreeList.Nodes;

    using Siemens.Automation.PMC.Business.Properties;
    using Siemens.Automation.PMC.Controls.TreeExplorer;
    using Siemens.Automation.PMC.Properties;
    using Siemens.Automation.PMC.Utils;

    using MeasuredValue = Siemens.Automation.PMC.Controls.MeasuredValue;

    /// <summary>
    /// Report data for parameter set list reporting
    /// </summary>
    public class CockpitPropertiesReportData
    {
        /// <summary>
        /// Gets or sets Header column 0
        /// </summary>
        public string Header0 { get; set; }

        /// <summary>
        /// Gets or sets Header column 1
        /// </summary>
        public string Header1 { get; set; }

        /// <summary>
        /// Gets or sets Header column 2
        /// </summary>
        public string Header2 { get; set; }

        /// <summary>
        /// Gets or sets Header column 3
        /// </summary>
        public string Header3 { get; set; }

        /// <summary>
        /// Gets or sets Header column 4
        /// </summary>
        public string Header4 { get; set; }

        /// <summary>
        /// Gets or sets Header column 5
        /// </summary>
        public string Header5 { get; set; }

        /// <summary>
        /// Gets or sets Data
        /// </summary>
        public List<LineData> Data { get; set; }

        /// <summary>
        /// Gets or sets ValueColumnCount
        /// </summary>
        public int ValueColumnCount { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CockpitPropertiesReportData"/> class.
        /// </summary>
        /// <param name="treelist">
        /// The item Node Container.
        /// </param>
        public CockpitPropertiesReportData(IEnumerable<TreeListNode> treelist) 
        {
            this.Data = new List<LineData>();
            this.Header0 = string.Empty;
            this.Header1 = "Value";

            // A node can match more than one item type, so each check is independent and one node
            // may add several rows.
            foreach (var node in treelist)
            {
                var measuredValueNode = node.GetItem<MeasuredValue>();
                if (measuredValueNode != null)
                {
                    this.AddMeasuredValueLine(measuredValueNode, node);
                }

                var cloudNode = node.GetItem<CloudDataGroupElement>();
                if (cloudNode != null)
                {
                    this.AddCloudValueLine(cloudNode, node);
                }

                var featureValue = node.GetItem<Controls.Cockpits.Features.FeatureValue>();

                if (featureValue != null)
                {
                    AddFeatureValueLine(featureValue, node);
                }
            }
        }

        private void AddCloudValueLine(
                CloudDataGroupElement cloudNode,
                TreeListNode node)
        {
            // Group rows combine name and content and are always marked expanded. Element rows use
            // the content alone.
            LineData line = new LineData
            {
                Name = (cloudNode.IsGroup
                ? cloudNode.Name + " " + cloudNode.Content
                : cloudNode.Content).RemoveSubSuperscriptTags(),
                Level = node.Level,
                HasChildren = node.HasChildren,
                IsExpanded = cloudNode.IsGroup,
                Description = string.Empty
            };

            // Only groups become bookmarks. A group shows its sampling period in the value column,
            // while an element shows its directory.
            if (cloudNode.IsGroup)
            {
                line.Bookmark = line.Name;
                line.Value1 = cloudNode.SamplingPeriod;
            }
            else
            {
                line.Value1 = cloudNode.Directory;
            }

            this.Data.Add(line);
        }

        private void AddFeatureValueLine(Controls.Cockpits.Features.FeatureValue featureNode, TreeListNode node)
        {
            LineData line = new LineData
            {
                Name = featureNode.Text.RemoveSubSuperscriptTags(),
                Level = node.Level,
                HasChildren = node.HasChildren,
                Value1 = featureNode.ContentText
            };

            this.Data.Add(line);
        }


        private void AddMeasuredValueLine(MeasuredValue measuringNode, TreeListNode node)
        {
            LineData line = new LineData
            {
                Name = measuringNode.Text.RemoveSubSuperscriptTags(),
                Description = measuringNode.Description,
                Level = node.Level,
                HasChildren = node.HasChildren,
                IsExpanded = node.Expanded
            };

            // Top-level measured value rows act as bookmarked section headers and carry no value.
            if (node.Level == 0)
            {
                line.Bookmark = line.Name;
            }
            else
            {
                // When the feature toggle is active, the register address replaces the measured
                // content in the value column.
                if (FeatureToggle.MeasuredValuesShowRegisterAddresses.IsActive)
                {
                    line.Value1 = measuringNode.RegisterAddress;
                }
                else
                {
                    // Trailing whitespace is trimmed so padded content does not widen the report
                    // column.
                    line.Value1 = measuringNode.Content.TrimEnd();
                }
            }

            this.Data.Add(line);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CockpitPropertiesReportData"/> class.
        /// </summary>
        /// <param name="devicesProperties">
        /// The Device properties Node Container.
        /// </param>
        public CockpitPropertiesReportData(List<ReportDataList> devicesProperties)
        {
            this.Data = new List<LineData>();
            this.Header0 = string.Empty;
            this.Header1 = "Value";
            int i = 0;
            // Each device list gets its own sort number, starting at 1 and incremented before use,
            // so all rows built from one list share that number and the lists keep their input
            // order.
            foreach (ReportDataList devicesProperty in devicesProperties)
            {
                CreateProppertiesList(devicesProperty.Properties, devicesProperty.Name, ++i);
            }
        }

        /// <summary>
        /// Flattens the property tree depth first, so each parent row is followed directly by its
        /// children. Every row in one call carries the same bookmark and sort number.
        /// </summary>
        private void CreateProppertiesList(IEnumerable<AllPropertiesReportData> propertiesTree, string bookMark, int sort)
        {
            foreach (AllPropertiesReportData item in propertiesTree)
            {
                LineData lineData = new LineData();

                lineData.Name = item.Name.RemoveSubSuperscriptTags();
                lineData.Level = item.Level;
                lineData.IsExpanded = true;
                // Calling ToString here requires a non-null Value on every property item.
                lineData.Value1 = item.Value.ToString();
                lineData.Bookmark = bookMark;
                lineData.Sorting = sort;
                
                this.Data.Add(lineData);

                // Recursion is skipped for a null or empty child list, so leaves need no children
                // collection.
                if (item.Children != null && item.Children.Any())
                {
                    CreateProppertiesList(item.Children, bookMark, sort);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CockpitPropertiesReportData"/> class.
        /// </summary>
        /// <param name="itemNodeContainer">
        /// The item Node Container.
        /// </param>
        public CockpitPropertiesReportData(ItemNodeContainer itemNodeContainer)
        {
            this.Data = new List<LineData>();
            this.Header0 = string.Empty;
            // One header per value column, taken from the device name at the same index as
            // GetValue uses.
            this.Header1 = itemNodeContainer.GetDeviceName(0);
            this.Header2 = itemNodeContainer.GetDeviceName(1);
            this.Header3 = itemNodeContainer.GetDeviceName(2);
            this.Header4 = itemNodeContainer.GetDeviceName(3);
            this.Header5 = itemNodeContainer.GetDeviceName(4);

            // Level 0 lines become bookmarked section headers with no values. Deeper lines fill
            // all five value columns, and columns beyond the loaded sets come out empty.
            foreach (var node in itemNodeContainer.GetPotentialVisibleLines())
            {
                LineData line = new LineData
                {
                    Name = node.Text.RemoveSubSuperscriptTags(),
                    Description = GetDescription(node),
                    Level = node.Level,
                    HasChildren = node.Children.Any(),
                    IsExpanded = node.Expanded
                };

                if (node.Level == 0)
                {
                    line.Bookmark = line.Name;
                }
                else
                {
                    line.Value1 = GetValue(node, 0);
                    line.Value2 = GetValue(node, 1);
                    line.Value3 = GetValue(node, 2);
                    line.Value4 = GetValue(node, 3);
                    line.Value5 = GetValue(node, 4);
                }

                this.Data.Add(line);
            }

            // Only non-null parameter set trees are counted. For example, three loaded trees out
            // of five slots give 3, so the report can hide the unused value columns.
            this.ValueColumnCount = itemNodeContainer.ParameterSetItemTrees.Count(x => x != null);
        }

        /// <summary>
        /// Returns the cell text for one parameter set column. An empty column gives an empty
        /// string. Otherwise the result has a two-character prefix, "¶N" for not supported or "¶D"
        /// for a differing value, that the report layout can detect and strip. Not supported is
        /// checked first, so a column that is both not supported and different is shown only as not
        /// supported.
        /// </summary>
        private static string GetValue(ItemNodeLine node, int index)
        {
            if (node[index] == null)
            {
                return string.Empty;
            }

            if (node[index].NotSupported)
            {
                const string notSupportedPrefix = "¶N";

                return notSupportedPrefix + Resource.DataTransferNotSupported.TrimEnd();
            }

            if (node.GetCompareResult(index) == ItemNodeLine.MatchType.Different)
            {
                const string mismatchPrefix = "¶D";

                return mismatchPrefix + node[index].Content.TrimEnd();
            }

            return node[index].Content.TrimEnd();
        }

        /// <summary>
        /// Takes the description from the first parameter set column only. A description starting
        /// with "[" is treated as a message and replaced with an empty string.
        /// </summary>
        private static string GetDescription(ItemNodeLine nodeLevel0)
        {
            // This assumes column 0 is filled on every line, since it is dereferenced without a
            // null check.
            var desc = nodeLevel0[0].ParameterSetItem.Description;
            bool descIsMsg = desc.StartsWith("[");

            if (descIsMsg)
            {
                return "";
            }

            return desc;
        }

        /// <summary>
        /// Line data of the report.
        /// </summary>
        public class LineData
        {
            /// <summary>
            /// Gets or sets the name.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Gets or sets the description
            /// </summary>
            public string Description { get; set; }

            /// <summary>
            /// Gets or sets the first value column content.
            /// </summary>
            public string Value1 { get; set; }

            /// <summary>
            /// Gets or sets the second value column content.
            /// </summary>
            public string Value2 { get; set; }

            /// <summary>
            /// Gets or sets the third value column content.
            /// </summary>
            public string Value3 { get; set; }

            /// <summary>
            /// Gets or sets the fourth value column content.
            /// </summary>
            public string Value4 { get; set; }

            /// <summary>
            /// Gets or sets the fifth value column content.
            /// </summary>
            public string Value5 { get; set; }

            /// <summary>
            /// Gets or sets the bookmark.
            /// </summary>
            public string Bookmark { get; set; }
            /// <summary>
            /// Gets or sets the level.
            /// </summary>
            public int Level { get; set; }
            /// <summary>
            /// Gets or sets the Sorting.
            /// </summary>
            public int Sorting { get; set; }
            /// <summary>
            /// Gets or sets the HasChildren.
            /// </summary>
            public bool HasChildren { get; set; }
            /// <summary>
            /// Gets or sets the IsExpanded.
            /// </summary>
            public bool IsExpanded { get; set; }
        }
    }
}
