/*
 * Trip curve strategy for MCCB devices that derives most flags from the text of the EtuType
 * property and recomputes them on every read. Reference values and minimum times follow from those
 * flags, with the Elisa case checked before motor protection.
 */
using System;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class TripCurveStrategy3VA : TripCurveStrategy
    {
        private readonly MCCBDevice m_Device;

        public override bool IsElisaEtu
        {
            get
            {
                // Substring test: an EtuType containing ETU340 counts as Elisa, also counts as a
                // rotary switch ETU because it contains ETU3, and has Tr disabled.
                var isElisa = m_Device.ParameterSetProperties.Get<IProperty>("EtuType").ToString().Contains("ETU340");
                return isElisa;
            }
        }

        public override bool IsMotorProtectionEtu
        {
            get
            {
                var isMP = m_Device.ParameterSetProperties.Get<IProperty>("EtuType").ToString().EndsWith("M");

                return isMP;
            }
        }

        /// <summary>
        /// Elisa gives 1.5 with a minimum L time of 0.03 s. Otherwise motor protection gives 7.2
        /// and 0.03 s, and any other ETU gives 6 and 0.5 s.
        /// </summary>
        public override float RefL { get { return IsElisaEtu ? 1.5f : IsMotorProtectionEtu ? 7.2f : 6; } }
        public override float RefS { get { return 8; } }

        public override float MinTimeL { get { return IsElisaEtu ? 0.03f : IsMotorProtectionEtu ? 0.03f : 0.5f; } }
        public override float MinTimeS { get { return 0.02f; } }
        public override float MinTimeI { get { return 0.02f; } }
        public override bool IsMotorProtectionTcSelected
        {
            get
            {
                // The data point check comes before the property read, so MP_TcTp_SELECTOR is read
                // only when the variant defines it.
                return IsMotorProtectionEtu &&
                       m_Device.Variant.GetDataPointVariant("MP_TcTp_SELECTOR") != null &&
                       m_Device.ParameterSetProperties.Get<IProperty>("MP_TcTp_SELECTOR").Value.ToInt() == 1;
            }
        }

        public override bool IsRotarySwitchEtu
        {
            get { return m_Device.ParameterSetProperties.Get<IProperty>("EtuType").ToString().Contains("ETU3"); }
        }

        public override bool IsTrEnabled
        {
            get { return !m_Device.ParameterSetProperties.Get<IProperty>("EtuType").ToString().Contains("ETU340"); }
        }

        public TripCurveStrategy3VA(MCCBDevice mccbDevice)
        {
            m_Device = mccbDevice;
            IsMCCBDevice = true;
        }

        /// <summary>
        /// The parameter set argument is ignored; the answer is whether Configuration/xfb holds 2.
        /// </summary>
        public override bool HasmaintenanceMode(TripCurveParameterSet parameterSet = TripCurveParameterSet.A)
        {
            var xfoffProperty = m_Device.ParameterSetProperties.Get<IProperty>("Configuration/xfb");
            return xfoffProperty.Value.ToInt() == 2;
        }
        public override TripCurveProperty GetProperty(string compareId)
        {
            // Returns null for unknown compare ids, so TripCurveProperty3VA is built only for
            // existing properties.
            var by =       m_Device.ParameterSetProperties.GetByCompareId<IProperty>(compareId);
            return by != null ? new TripCurveProperty3VA(m_Device, compareId) : null;
        }
    }
}
