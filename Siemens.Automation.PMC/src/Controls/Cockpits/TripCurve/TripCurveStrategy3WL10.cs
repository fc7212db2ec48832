/*
 * Trip curve strategy for 3WL10 devices that reads EtuType text and configuration bitfields from
 * the device's parameter set properties on each call. Unlike the other strategies, it looks up
 * properties by name rather than compare id. Maintenance mode is read separately for parameter
 * sets A and B.
 */
using Siemens.Automation.PMC.Business.Devices.Sentron3WL10;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Copacabana;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class TripCurveStrategy3WL10 : TripCurveStrategy
    {
        private readonly Sentron3WL10Device m_Device;

        public override bool HasParameterSetB
        {
            get
            {
                var etuValue = m_Device.ParameterSetProperties.Get<IProperty>("EtuType").ToString();
                return etuValue == "ETU650" || etuValue == "ETU660";
            }
        }

        public override bool HasDualSettings
        {
            // Dual settings are on exactly when the dual setting bit reads 1.
            get { return m_Device.ParameterSetProperties.Get<IProperty>("UNIT_CONFIGURATION_3/UNIT_CONFIGURATION_3_BITFIELD_UNIT_CONFIGURATION_3_DUAL_SETTING").Value.ToInt() == 1; }
        }

        public override bool IsMotorProtectionEtu
        {
            get
            {
                return false;
            }
        }

        public override bool IsRotarySwitchEtu
        {
            get
            {
                var etuValue = m_Device.ParameterSetProperties.Get<IProperty>("EtuType").ToString();
                // Exact matches only: ETU320, ETU350 and ETU360 are rotary switch units.
                return etuValue == "ETU320" || etuValue == "ETU350" || etuValue == "ETU360";
            }
        }

        public override float RefL { get { return 6; } }
        public override float RefS { get { return 10; } }

        public override float MinTimeL { get { return 0.5f; } }
        public override float MinTimeS { get { return 0.025f; } }
        public override float MinTimeI { get { return 0.025f; } }

        public override bool HasmaintenanceMode(TripCurveParameterSet prParameterSet = TripCurveParameterSet.A)
        {
            // Set A reads the set A bitfield, and any other value reads set B. Only the value 1
            // counts as enabled.
            if (prParameterSet == TripCurveParameterSet.A)
                return m_Device.ParameterSetProperties.Get<IProperty>("SECOND_CONFIGURATION_A/SECOND_CONFIGURATION_BITFIELD_SECOND_CONFIGURATION_PROTECTION_ENABLED").Value.ToInt() == 1;
            return m_Device.ParameterSetProperties.Get<IProperty>("SECOND_CONFIGURATION_B/SECOND_CONFIGURATION_BITFIELD_SECOND_CONFIGURATION_PROTECTION_ENABLED").Value.ToInt() == 1;
        }

        public override TripCurveProperty GetProperty(string name)
        {
            // Looks up by plain name with Get and passes the same name on to
            // TripCurveProperty3WL10. Returns null when the name is unknown.
            var by = m_Device.ParameterSetProperties.Get<IProperty>(name);
            return by != null ? new TripCurveProperty3WL10(m_Device, name) : null;
        }

        public TripCurveStrategy3WL10(Sentron3WL10Device sentron3WL10Device)
        {
            m_Device = sentron3WL10Device;
            IsMCCBDevice = true;
        }
    }
}
