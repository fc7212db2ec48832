/*
 * Edits a custom trigger register value for a digital output. The value packs a source channel
 * byte (TransformedAddress times 256), an 8-bit mask and an operator in bit 15 (times 32768).
 * CustomTriggerLogic builds a low-byte and a high-byte source channel for each listed status
 * register, decodes the property's current value into a source and a mask, and recombines them in
 * Value. CustomTriggerMask holds eight fields, each don't-care, yes or no, and enforces the
 * editing rules in ChangeValue. It reports changes back through the logic's events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Properties;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business.Devices.Sentron3WL10.CustomTrigger
{
    public class CustomTriggerLogic 
    {
        #region Fields

        /// <summary>
        /// Each listed channel yields two sources, low byte then high byte, in this order in
        /// FlagsetList.
        /// </summary>
        private static readonly string[] m_BitCrumbList =
        {
            "STATUS_GLOBAL_1_DLOG",
            "STATUS_FLAGS_1_DLOG",
            "STATUS_FLAGS_2_DLOG",
            "STATUS_TIMING_1_DLOG", 
            "STATUS_TIMING_2_DLOG",
            "STATUS_TRIPS_1_DLOG",
            "STATUS_TRIPS_2_DLOG",
            "STATUS_TRIPS_3_DLOG",
            "STATUS_WARNINGS_ALARMS_1_DLOG",
            "STATUS_WARNINGS_ALARMS_2_DLOG",
            "STATUS_WARNINGS_ALARMS_3_DLOG",
            "STATUS_WARNINGS_ALARMS_4_DLOG",
            "STATUS_WARNINGS_ALARMS_5_DLOG",
        };

        private CustomTriggerSourceChannel m_TriggerSource;
        private readonly CustomTriggerMask m_TriggerMask;
        private readonly List<CustomTriggerSourceChannel> m_FlagsetList;
        private readonly Device m_Device;
        private readonly IProperty m_Property;

        #endregion

        #region Events

        public event EventHandler MaskOperatorChanged;
        public event EventHandler MaskValueChanged;

        #endregion

        #region Properties

        public CustomTriggerMask TriggerMask => m_TriggerMask;

        public CustomTriggerSourceChannel TriggerSource => m_TriggerSource;

        public List<CustomTriggerSourceChannel> FlagsetList => m_FlagsetList;

        /// <summary>
        /// Example: source TransformedAddress 5 (1280) with yes on bits 0 and 2 (5) gives 1285,
        /// plus 32768 times the operator's numeric value.
        /// </summary>
        public int Value => m_TriggerSource.RegisterValue + m_TriggerMask.Value;

        public string DigitalOutputName => m_Property.Parent.Text;

        #endregion

        #region Construction

        public CustomTriggerLogic(IProperty property)
        {
            m_Device = property.Device;
            m_Property = property;
            m_FlagsetList = new List<CustomTriggerSourceChannel>();
            InitializeBitCrumbList();
            var currentRegisterValue = property.Value.ToInt();
            // A value below 256 has no source byte and is treated as 0, which also clears the
            // mask.
            currentRegisterValue = currentRegisterValue < 256 ? 0 : currentRegisterValue;
            // The source must be set before the mask is built, because the CustomTriggerMask
            // constructor reads TriggerSource.Bits.
            m_TriggerSource = GetTriggerByRegisterValue(currentRegisterValue) ?? m_FlagsetList.FirstOrDefault();
            m_TriggerMask = new CustomTriggerMask(this, currentRegisterValue);
        }

        #endregion

        #region Public methods

        public void SetBitCrumb(int transformedAddress)
        {
            // Switching the source rebuilds the eight fields for the new half, then clears the
            // mask and operator by decoding 0 before notifying listeners.
            m_TriggerSource = m_FlagsetList.FirstOrDefault(fs=> fs.TransformedAddress == transformedAddress);
            m_TriggerMask.CreateTriggerMaskElementsFromBitCrumb(m_TriggerSource.Bits, m_TriggerSource.High);
            m_TriggerMask.SetMaskAndOperatorByTransformedRegisterValue(0);
            OnMaskValueChanged();
        }

        #endregion

        #region Private methods

        private void InitializeBitCrumbList()
        {
            foreach (var bitCrumbName in m_BitCrumbList)
            {
                var source = (DeviceProperty)m_Device.ParameterSet.DictionaryChannels[bitCrumbName];
                // Visible, non-internal BitCrumb items whose name lies under the channel's path;
                // the parent is cast to ParameterSetItem.
                var bits = m_Device.ParameterSet.DictionaryChannels.Select(y=> y.Value as ParameterSetItem).Where(x => x is BitCrumb && x.Name.StartsWith(bitCrumbName+"/") && !x.Hidden && !((ParameterSetItem)x.Parent).Internal && !x.Internal).Distinct().ToList();
                // Both halves get the same bit list; the mask later picks offsets 0–7 or 8–15 from
                // it.
                m_FlagsetList?.Add(new CustomTriggerSourceChannel(source, false, bits));
                m_FlagsetList?.Add(new CustomTriggerSourceChannel(source, true, bits));
            }
        }

        private CustomTriggerSourceChannel GetTriggerByRegisterValue(int address)
        {
            // % 32768 drops the operator bit and / 256 keeps the source byte, e.g. 33029 → 261 →
            // 1.
            return m_FlagsetList.FirstOrDefault(fs => fs.TransformedAddress == (address % 32768 / 256));
        }

        public void OnMaskOperatorChanged()
        {
            MaskOperatorChanged?.Invoke(this, EventArgs.Empty);
        }

        public void OnMaskValueChanged()
        {
            MaskValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }

    public class CustomTriggerSourceChannel
    {
        public CustomTriggerSourceChannel(DeviceProperty source, bool high, IEnumerable<ParameterSetItem> bits)
        {
            Name = source.Text;
            // Example: register 43 gives 6 for the high half and 5 for the low half, so a
            // register's two halves are adjacent numbers.
            TransformedAddress = ((source.RegisterAddress-40)*2) - (high ? 0 : 1);
            High = high;
            Bits = bits;
        }

        public string Name { get; }
        public int TransformedAddress { get; }
        public int RegisterValue => TransformedAddress * 256;
        public bool High { get; }

        public IEnumerable<ParameterSetItem> Bits { get; }

        /// <summary>
        /// True if any visible bit falls in this half's offset range, 8–15 for high or 0–7 for low.
        /// </summary>
        public bool IsDefined => Bits.Any(bit =>
        {
            var offset = ((BitCrumb) bit).BitOffset;
            return !bit.Hidden && offset < (High ? 16 : 8) && offset >= (High ? 8 : 0);
        });

        public override string ToString() => string.Format(High ? Resource.Sentron3WL10CustomTriggerEditor_High : Resource.Sentron3WL10CustomTriggerEditor_Low, Name);
    }

    public class CustomTriggerMask
    {
        private const int c_MaskValuesCapacity = 8;
        private List<CustomTriggerMaskField> m_MaskValues;
        private CustomTriggerOperator m_Operator;
        private bool m_OperatorNeeded;
        private CustomTriggerLogic m_Trigger;

        public CustomTriggerOperator Operator => m_Operator;

        public bool OperatorNeeded => m_OperatorNeeded;

        public List<CustomTriggerMaskField> MaskValues => m_MaskValues;

        /// <summary>
        /// Both yes and no fields set their bit; a single set bit with the Or operator is how a no
        /// condition is encoded.
        /// </summary>
        public int Value => m_MaskValues.Select(t => t.RegisterValue).Sum() + ((int)Operator * 32768);

        public CustomTriggerMask(CustomTriggerLogic trigger, int transformedRegisterValue = 0)
        {
            m_Trigger = trigger;
            m_MaskValues = new List<CustomTriggerMaskField>(c_MaskValuesCapacity);
            CreateTriggerMaskElementsFromBitCrumb(m_Trigger.TriggerSource.Bits, m_Trigger.TriggerSource.High);
            SetMaskAndOperatorByTransformedRegisterValue(transformedRegisterValue);
        }

        public void SetMaskAndOperatorByTransformedRegisterValue(int value)
        {
            var transformedValue = value % 256;
            for (var i = 0; i < m_MaskValues.Count; ++i)
            {
                // Bit i of the low byte is tested by OR-ing in 2^i; e.g. 5 marks fields 0 and 2 as
                // yes.
                m_MaskValues[i].StatusValue = (transformedValue | (int)Math.Pow(2, i)) == transformedValue ? CustomTriggerMaskFieldValue.Yes_1 : CustomTriggerMaskFieldValue.DontCare_X;
            }

            var yesChoosen = m_MaskValues.Where(x => x.StatusValue == CustomTriggerMaskFieldValue.Yes_1);
            m_Operator = (CustomTriggerOperator)(value / 32768);
            m_OperatorNeeded = yesChoosen.Count() > 1;
            // A lone set bit with Or decodes to a no field, which stays the only enabled field.
            if (yesChoosen.Count() == 1 && Operator == CustomTriggerOperator.Or)
            {
                m_MaskValues.ForEach(x=>x.Enabled= false);
                var maskValue = yesChoosen.First();
                maskValue.StatusValue = CustomTriggerMaskFieldValue.No_0;
                maskValue.Enabled = true;
            }
        }

        public void ChangeOperator(CustomTriggerOperator logicOperator)
        {
            // Operator changes are ignored, with no event, unless at least two fields are yes.
            if (m_MaskValues.Count(maskVal => maskVal.StatusValue == CustomTriggerMaskFieldValue.Yes_1) > 1)
            {
                m_Operator = logicOperator;
                m_OperatorNeeded = true;
                m_Trigger.OnMaskOperatorChanged();
            }
        }

        public void ChangeValue(int index)
        {
            // Clicks on undefined or disabled fields are ignored without raising an event.
            if (m_MaskValues[index].Undefined || !m_MaskValues[index].Enabled)
            {
                return;
            }

            if (m_MaskValues.Any(maskVal => maskVal.StatusValue != CustomTriggerMaskFieldValue.DontCare_X))
            {
                // While a no field exists, only that field reacts: clicking it returns it to
                // don't-care and re-enables every field.
                var maskValue = m_MaskValues.FirstOrDefault(x=>x.StatusValue == CustomTriggerMaskFieldValue.No_0);
                if (maskValue != null)
                {
                    if (index != maskValue.Index)
                    {
                        return;
                    }

                    maskValue.StatusValue = CustomTriggerMaskFieldValue.DontCare_X;
                    m_MaskValues.ForEach((x,i)=> m_MaskValues[i].Enabled = true);
                    m_Operator = CustomTriggerOperator.And;
                    m_OperatorNeeded = false;
                }
                else
                {
                    // Counts the yes fields other than the clicked one.
                    var yesChoosen = m_MaskValues.Count(x => x.Index != index && x.StatusValue == CustomTriggerMaskFieldValue.Yes_1);

                    if (m_MaskValues[index].StatusValue == CustomTriggerMaskFieldValue.DontCare_X)
                    {
                        m_MaskValues[index].StatusValue = CustomTriggerMaskFieldValue.Yes_1;
                        // An operator is required as soon as a second yes exists.
                        m_OperatorNeeded = yesChoosen > 0;
                    }
                    else if (yesChoosen > 0)
                    {
                        m_MaskValues[index].StatusValue = CustomTriggerMaskFieldValue.DontCare_X;
                        // Exactly one yes remains, so the operator falls back to And and is no
                        // longer needed.
                        if (yesChoosen == 1)
                        {
                            m_Operator = CustomTriggerOperator.And;
                            m_OperatorNeeded = false;
                        }
                    }
                    else
                    {
                        // A lone yes clicked again becomes no, so a single field cycles don't-care
                        // → yes → no → don't-care.
                        m_MaskValues[index].StatusValue = CustomTriggerMaskFieldValue.No_0;
                        m_MaskValues.ForEach((x,i)=> {if (i != index) m_MaskValues[i].Enabled= false;});
                        m_Operator = CustomTriggerOperator.Or;
                        m_OperatorNeeded = false;
                    }
                }
            }
            else
            {
                m_MaskValues[index].StatusValue = CustomTriggerMaskFieldValue.Yes_1;
                m_Operator = CustomTriggerOperator.And;
                m_OperatorNeeded = false;
            }

            // Raised for every accepted click; the early returns above skip it.
            m_Trigger.OnMaskValueChanged();
        }

        /// <summary>
        /// offset selects the high half, mapping field i to bit offset i + 8. Fields with no
        /// matching bit are disabled, marked undefined and given empty text.
        /// </summary>
        internal void CreateTriggerMaskElementsFromBitCrumb(IEnumerable<ParameterSetItem> bits, bool offset)
        {
            m_MaskValues.Clear();
            m_MaskValues.Capacity = 8;
            for (var index = 0; index < 8; ++index)
            {
                ParameterSetItem bit = bits.FirstOrDefault(bc => ((BitCrumb)bc).BitOffset == index + (offset ? 8 : 0));
                var mask = new CustomTriggerMaskField(index)
                {
                    StatusValue = CustomTriggerMaskFieldValue.DontCare_X,
                    Enabled = bit != null,
                    Undefined = bit == null,
                    Text = bit?.Text ?? string.Empty
                };

                m_MaskValues.Add(mask);
            }
        }
    }

    public class CustomTriggerMaskField 
    {
        /// <summary>
        /// Read-only when disabled or undefined.
        /// </summary>
        public bool ReadOnly => !Enabled || Undefined;

        public bool Enabled { get; set; }

        public int Index { get; set; }

        public bool Undefined { get; set; }

        public CustomTriggerMaskFieldValue StatusValue { get; set; }

        public string Text { get; set; }

        public int RegisterValue
        {
            get
            {
                // Undefined fields add nothing even if their status is set.
                if (StatusValue != CustomTriggerMaskFieldValue.DontCare_X && !Undefined)
                {
                    return (int)Math.Pow(2, Index);
                }

                return 0;
            }
        }

        public CustomTriggerMaskField(int index)
        {
            // Keeps the index in 0–7, e.g. 9 becomes 1.
            Index = index % 8;
            Enabled = true;
            Undefined = false;
            StatusValue = CustomTriggerMaskFieldValue.DontCare_X;
        }
    }
}
