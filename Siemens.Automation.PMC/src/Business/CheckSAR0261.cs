/*
 * Flags Sentron 3VA breakers whose energy impulse settings, weighed against rated current and
 * pulse width, exceed a pulse limit. A breaker is tested only when its own firmware and any
 * gateway firmware are at least 3.1, "Configuration/xfb" is 1, and one of the four EFB_OUT outputs
 * is set to 19. Check is an iterator, so all of this runs only as the result is enumerated.
 */
using System;
using System.Collections.Generic;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business.Devices.MCCB;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Utils;
using System.Linq;

namespace Siemens.Automation.PMC.Business
{
    [UsedImplicitly]
    class CheckSAR0261 : CheckMessage
    {
        /// <summary>
        /// See <see cref="CheckMessage.Message"/>
        /// </summary>
        public override string Message
        {
            get
            {
                return Siemens.Automation.PMC.Properties.Resource.ErrorMsgIncompatibilityCheckSAR0261_CAT_MESSAGE;
            }
        }

        CheckSAR0261(IProjectItemHandle handle)
        {
            SetHandles(handle);
        }

        [UsedImplicitly]
        internal static IEnumerable<CheckMessage> Check(IEnumerable<IProjectItemHandle> handles)
        {
            // Filter handles that are Sentron 3VA
            foreach (var handle in handles.Where(x => x.TypeId == TypeId.Sentron3VA))
            {
                // Starts as compatible and is narrowed with &=, so any failed step keeps it false
                // for the rest of this handle.
                var compatibleFW = true;

                // The breaker firmware string must parse as a Version; an empty or malformed
                // string counts as incompatible. Firmware below 3.1 ends the check
                // with no message.
                Version breakerFW;
                compatibleFW &= Version.TryParse(handle.Communication.Firmware, out breakerFW) && breakerFW >= new Version(3, 1);

                // If the breaker is attached to a gateway, the gateway has its own version that also must match criteria
                if (compatibleFW)
                {
                    var gateHndl = handle.GetGatewayParent();
                    // A breaker with no gateway skips this step. An empty gateway firmware counts
                    // as incompatible, while a non-empty one goes to the Version constructor,
                    // which throws if the string is not a valid version.
                    if (gateHndl.IsNotNull())
                        if (gateHndl.Communication.Firmware != "")
                            compatibleFW &= (new Version(gateHndl.Communication.Firmware) >= new Version(3, 1));
                        else
                            compatibleFW = false;
                }

                if (compatibleFW)
                {
                    var raw = handle.GetRawBody<MCCBDevice>();
                    if (raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("Configuration/xfb").Value.ToInt() == 1)
                    {
                        if (raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("EFB_OUT_0").Value.ToInt() == 19 ||
                            raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("EFB_OUT_1").Value.ToInt() == 19 ||
                            raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("EFB_OUT_2").Value.ToInt() == 19 ||
                            raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("EFB_OUT_3").Value.ToInt() == 19)
                        {
                            uint energyImpulseValue = raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("ENERGY_IMPULSE_VALUE").Value.ToUInt();
                            // consumeValue is ten to the power of ENERGY_IMPULSES_PER_UNIT; for
                            // example, 3 gives 1000.
                            double consumeValue = Math.Pow(10, raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("ENERGY_IMPULSES_PER_UNIT").Value.ToUInt());
                            float pw = raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("ENERGY_IMPULSE_PULSEWIDTH").Value.ToFloat();
                            uint brakIn = raw.ParameterSetProperties.Get<Siemens.Automation.PMC.Business.Properties.IProperty>("In").Value.ToUInt();
                            // A zero impulse value or zero pulse width skips the comparison, so
                            // neither divisor below is zero.
                            if (energyImpulseValue > 0 && pw > 0)
                            {
                                uint Pmax = 3 * brakIn * 690;
                                float LimitPulseKVAh = (3600 / (pw * 2 / 1000)); //pw a HDP impulse width time property wich needs to be multiplied by 2 (pwait and impulse) and as ms converted in seconds

                                // Worked case: In 100 gives Pmax 207000, and a pulse width of 100
                                // gives a limit of 3600/0.2 = 18000. An impulse value of 1 with
                                // consumeValue 1000 gives a divisor of 1, so 207000 > 18000 and a
                                // message is yielded. With consumeValue 1 the divisor is 1000, the
                                // ratio is 207, and no message is yielded.
                                if (Pmax / (energyImpulseValue * 1000 / consumeValue) > LimitPulseKVAh)
                                {
                                    yield return new CheckSAR0261(handle);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
