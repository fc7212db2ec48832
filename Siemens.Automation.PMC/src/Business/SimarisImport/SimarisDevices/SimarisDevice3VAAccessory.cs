/*
 * Flags a 3VA project item as having an RCD when this device's order number reports IsRcd.
 * IsAccessoryOf and AssignSimarisParameters test the same two conditions, so the device counts as
 * an accessory of exactly the handles it writes to.
 */
using log4net;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.Business.Properties;
using Siemens.Automation.PMC.Business.SimarisImport.ValueParsers;

namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
    internal class SimarisDevice3VAAccessory : SimarisDevice
    {
        public bool IsRcd
        {
            get
            {
                Sentron3VAOrderNumber orderNumber;
                // The && short-circuits, so IsRcd is read only when TryGet succeeds. A missing
                // order number yields false.
                return Parameters.TryGet(SimarisParameterNames.OrderNumber, out orderNumber) && orderNumber.IsRcd;
            }
        }
        

        public SimarisDevice3VAAccessory(SimarisParameters parameters, ParseFeedbackCollection feedbackCollection)
            : base(parameters, feedbackCollection)
        {
           
        }

        public override void AssignSimarisParameters(IProjectItemHandle targetHandle)
        {
            if ( targetHandle.TypeId != TypeId.Sentron3VA || !IsRcd)
                return;
            // Only the value 1 is ever written. An item that fails either condition is left as it
            // was.
            targetHandle.GetRawBody().ParameterSetProperties.GetByCompareId<IProperty>("Configuration/Rcd").SetValueRaw(1);
        }


        internal override bool IsAccessoryOf(IProjectItemHandle targetHandle)
        {

            if ( targetHandle.TypeId != TypeId.Sentron3VA)
                return false;

            return IsRcd;
        }
    }
}
