using System.ComponentModel;
using Siemens.Automation.PMC.Business.Devices;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Protocols;
using Siemens.Automation.PMC.Runtime;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// One row of a measured values tree (MeasuredValues): a channel or group with its current
    /// value. Id and Parent give the tree structure (Parent 0 is the root). Content follows the
    /// polled value once the row's channel is checked in.
    /// </summary>
    public class MeasuredValue : INotifyPropertyChanged
    {
        private string m_Content;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }

        public int Parent { get; set; }

        public string Name { get; set; }

        public string Text { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public int ImageIndex { get; set; }

        public IParameterSetItem Item { get; set; }

        public bool IsMeasuringPoint { get; set; }

        public bool IsEndNode { get; set; }

        public bool IsAbleForCharting { get; set; }

        public bool Checked { get; set; }

        /// <summary>
        /// The last polled value (a double), null before the first one and after the runtime stopped.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The value the chart shows.
        /// </summary>
        public object ChartValue
        {
            get { return Value; }
        }

        /// <summary>
        /// Whether the last polled value came in valid.
        /// </summary>
        public bool Valid { get; private set; }

        public string Content
        {
            get { return m_Content; }
            set
            {
                if (m_Content != value)
                {
                    m_Content = value;
                    PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("Content"));
                }
            }
        }

        /// <summary>
        /// The Modbus register of the row's item, empty for items without one.
        /// </summary>
        public string RegisterAddress
        {
            get
            {
                var registerAddress = Item as IRegisterAddress;
                return registerAddress != null ? registerAddress.RegisterAddress.ToString() : string.Empty;
            }
        }

        /// <summary>
        /// Takes the new value of the row's channel as its content.
        /// </summary>
        public void OnChannelAfterValueUpdated(object sender, ChannelValueEventArgs e)
        {
            var runtimeInfo = Item as IRuntimeInfo;
            if (runtimeInfo != null)
            {
                Valid = e.DataTransfer == DataTransfer.ValidData;
                Value = e.Value;
                Content = runtimeInfo.ToOnlineValue(e);
            }
        }
    }
}
