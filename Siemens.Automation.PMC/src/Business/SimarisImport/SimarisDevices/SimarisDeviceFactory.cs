/*
 * Builds the device object for one parsed import record, choosing its kind from the record's order
 * number and falling back to a folder.
 */
using log4net;

namespace Siemens.Automation.PMC.Business.SimarisImport.SimarisDevices
{
    internal class SimarisDeviceFactory
    {
        internal SimarisDevice Create(SimarisParameters simarisParameters, ParseFeedbackCollection feedbackCollection)
        {
            OrderNumber orderNumber;
            // Records without an order number become folders.
            if (!simarisParameters.TryGet(SimarisParameterNames.OrderNumber, out orderNumber))
                return new SimarisDeviceFolder(simarisParameters, feedbackCollection);
            // The checks run in order, and the first matching type id decides the device kind.
            if (orderNumber.TypeId == TypeId.Sentron3VA)
                return new SimarisDevice3VA(simarisParameters, feedbackCollection);
            if (orderNumber.TypeId == TypeId.Sentron3VL)
                return new SimarisDevice3VL(simarisParameters, feedbackCollection);
            if (orderNumber.TypeId == TypeId.Sentron3WL)
                return new SimarisDevice3WL(simarisParameters, feedbackCollection);
            if (orderNumber.TypeId == TypeId.Sentron3WL10)
                return new SimarisDeviceSentron3WL10(simarisParameters, feedbackCollection);
            // This is reached only when the type id matched none of the four checks above; an RCD
            // order number then yields an accessory device.
            var rcdOrderNumber = orderNumber as Sentron3VAOrderNumber;
            if (rcdOrderNumber != null && rcdOrderNumber.IsRcd)
                return new SimarisDevice3VAAccessory(simarisParameters, feedbackCollection);
            // Any other order number, including one that is not an RCD, also becomes a folder.
            return new SimarisDeviceFolder(simarisParameters, feedbackCollection);
        }

    }
}
