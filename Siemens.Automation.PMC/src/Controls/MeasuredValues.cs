using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// Flat list of tree rows; each row points to its parent by Id, with 0 meaning a top-level row.
    /// </summary>
    public class MeasuredValues
    {
        #region MEMBERS

        private readonly BindingList<MeasuredValue> m_MeasuredValuesList;

        /// <summary>
        /// Last Id handed out; Ids start at 1 so they never clash with the root parent value 0.
        /// </summary>
        private int m_Id;

        #endregion // #MEMBERS

        #region CONSTRUCTOR

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasuredValues"/> class.
        /// </summary>
        internal MeasuredValues()
        {
            m_MeasuredValuesList = new BindingList<MeasuredValue>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasuredValues"/> class.
        /// </summary>
        /// <param name="channels">The channels.</param>
        /// <param name="filterCollectionAtCreation">Whether [filter collection at creation].</param>
        internal MeasuredValues(IEnumerable<IParameterSetItem> channels, bool filterCollectionAtCreation = true)
        {
            m_MeasuredValuesList = new BindingList<MeasuredValue>();

            // When false, the list stays empty until FilterCollection is called, for example from
            // a derived class.
            if (filterCollectionAtCreation)
            {
                FilterCollection(channels, 0);
            }
        }

        #endregion // #CONSTRUCTOR

        #region ACCESSORS

        /// <summary>
        /// Gets the <see cref="MeasuredValue"/> with the specified index.
        /// </summary>
        /// <returns></returns>
        internal MeasuredValue this[int index]
        {
            get { return m_MeasuredValuesList[index]; }
        }

        /// <summary>
        /// Gets the <see cref="MeasuredValue" /> with the specified name.
        /// </summary>
        /// <returns></returns>
        internal MeasuredValue this[string name]
        {
            // Returns the first match when names repeat, or null when none match.
            get { return m_MeasuredValuesList.FirstOrDefault(x => x.Name == name); }
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        /// <returns></returns>
        public BindingList<MeasuredValue> GetDataSource()
        {
            return m_MeasuredValuesList;
        }

        #endregion // #ACCESSORS

        #region PUBLIC METHODS

        /// <summary>
        /// Determines whether the specified item is visible.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private static bool IsVisible(IParameterSetItem item)
        {
            // A channel is a leaf, so only its own filter state counts.
            if (item is IChannel)
            {
                return !item.Filtered();
            }

            // A group with no children is hidden even when it is not filtered itself.
            if (!item.GetChildren().Any())
            {
                return false;
            }

            if (item.Filtered())
            {
                return false;
            }

            // if you have at least one non-filtered channel, show it
            if (item.GetChildren().OfType<IChannel>().Any(x => !x.Filtered()))
            {
                return true;
            }

            // if (sub-)child is a channel, show it
            if (item.GetChildren().Where(
                x => x.IsOfType<Category>() || x.IsOfType<ChannelGroup>() || x.IsOfType<CompoundStatus>()).Any(IsVisible))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Filters the collection.
        /// </summary>
        /// <param name="originalList">The original list.</param>
        /// <param name="parent">The parent.</param>
        protected void FilterCollection(IEnumerable<IParameterSetItem> originalList, int parent)
        {
            // The Where is lazy, so IsVisible is evaluated while the loop runs.
            var list = originalList.Where(IsVisible);
            foreach (var item in list)
            {
                // Grouping types get image 1 and are not end nodes; everything else gets image 0.
                var imageIndex = item.IsOfType<Category>()
                                 || item.IsOfType<ChannelGroup>()
                                 || item.IsOfType<CompoundStatus>() ? 1 : 0;

                var measuredValue = new MeasuredValue
                                        {
                                            Name = item.Name, 
                                            Text = item.Text, 
                                            Id = ++m_Id, 
                                            Parent = parent, 
                                            ImageIndex = imageIndex, 
                                            Description = item.Description, 
                                            Item = item, 
                                            IsMeasuringPoint = false, 
                                            Unit = item.GetUnit(), 
                                            IsEndNode = imageIndex == 0,
                                        };

                // Handle offline mode
                var runtimeInfo = item as IRuntimeInfo;
                if (runtimeInfo != null)
                {
                    // Items with runtime info that are not channels keep Scale and so are always
                    // chartable.
                    var displayFormat = DisplayFormatType.Scale;
                    var channel = item as IChannel;

                    if (channel != null)
                    {
                        displayFormat = channel.DisplayFormat;
                    }

                    // Only scale formats and plain numeric formats count as chartable.
                    measuredValue.IsAbleForCharting = displayFormat == DisplayFormatType.Scale
                                                      || displayFormat == DisplayFormatType.ScaleMinToX
                                                      || displayFormat == DisplayFormatType.ScaleMinToX_X
                                                      || displayFormat == DisplayFormatType.ScaleMinToX_XX
                                                      || displayFormat == DisplayFormatType.ScaleMinToX_XXX
                                                      || displayFormat == DisplayFormatType.X
                                                      || displayFormat == DisplayFormatType.X_X
                                                      || displayFormat == DisplayFormatType.X_XX
                                                      || displayFormat == DisplayFormatType.X_XXX
                                                      || displayFormat == DisplayFormatType.X_XXkUnit
                                                      || displayFormat == DisplayFormatType.X_Div_10;
                    SetOfflineValue(measuredValue, runtimeInfo);
                }
                else
                {
                    measuredValue.IsAbleForCharting = false;
                    // Items without runtime info get an empty content string rather than null.
                    measuredValue.Content = string.Empty;
                }

                measuredValue.IsMeasuringPoint = item is IChannel;
                // The row is added before recursing, so each parent always comes before its
                // children in the list.
                m_MeasuredValuesList.Add(measuredValue);

                // If filtered we don't have to search all children: There is no possibility for a chanel to appear inside it.
                if (!item.Filtered())
                {
                    // Recurse only when at least one child is Visible; the children are still
                    // filtered again by IsVisible.
                    if (item.GetChildren().Any(x => x.Visible))
                    {
                        // m_Id still holds this row's Id here because no other Id has been handed
                        // out since it was set.
                        FilterCollection(item.GetChildren(), m_Id);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the offline value.
        /// </summary>
        /// <param name="val">The value.</param>
        protected virtual void SetOfflineValue(MeasuredValue val, IRuntimeInfo runtimeInfo)
        {
            // Derived classes may override this to fill Content in another way.
            val.Content = runtimeInfo.ToOfflineValue();
        }

        #endregion // #PUBLIC METHODS
    }
}
