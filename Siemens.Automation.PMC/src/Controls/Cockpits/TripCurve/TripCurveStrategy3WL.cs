/*
 * Trip curve strategy for 3WL devices. It reads the ETU property text on each call and matches it
 * against fixed lists for parameter set B and rotary switch support, and it never reports motor
 * protection.
 */
using Siemens.Automation.PMC.Business.Devices.Sentron3WL;
using Siemens.Automation.PMC.Business.Properties;

namespace Siemens.Automation.PMC.Controls.Cockpits.TripCurve
{
    public class TripCurveStrategy3WL : TripCurveStrategy
    {
        private readonly Sentron3WLDevice m_Device;

        public override bool HasParameterSetB
        {
            get
            {
                var etuValue = m_Device.ParameterSetProperties.Get<IProperty>("ETU").ToString();
                // Exact string comparison, so any ETU text not listed reports no parameter set B.
                return (etuValue == "ETU55B" || etuValue == "ETU755" || etuValue == "ETU76B" || etuValue == "ETU776" || etuValue == "ETU776G");
            }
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
                var etuValue = m_Device.ParameterSetProperties.Get<IProperty>("ETU").ToString();
                // Only these three exact ETU values count as rotary switch units.
                return etuValue == "ETU45B" || etuValue == "ETU745" || etuValue == "ETU748";
            }
        }

        public override float RefL { get { return 6; } }
        public override float RefS { get { return 12; } }

        public override float MinTimeL { get { return 0.5f; } }
        public override float MinTimeS { get { return 0.02f; } }
        public override float MinTimeI { get { return 0.02f; } }

        public override TripCurveProperty GetProperty(string compareId)
        {
            // The null check guards TripCurveProperty3WL, whose constructor needs the compare id
            // to resolve.
            var by = m_Device.ParameterSetProperties.GetByCompareId<IProperty>(compareId);
            return by != null ? new TripCurveProperty3WL(m_Device, compareId) : null;
        }

        public TripCurveStrategy3WL(Sentron3WLDevice sentron3WLDevice)
        {
            m_Device = sentron3WLDevice;
            IsMCCBDevice = false;
        }
    }
}
