/*
 * Reads the device-wide product fields once and hands out fresh copies. The first Clone reads
 * order number, hardware revision, serial number and firmware revision from the device's parameter
 * set through the crumb reader and keeps them; later calls reuse those values without touching the
 * device.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Properties;
    using System;

    internal class ProductPrototype
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly ICrumbReader m_CrumbReader;

        private Product m_Product;

        public ProductPrototype(DeviceAction deviceAction, ICrumbReader crumbReader)
        {
            m_DeviceAction = deviceAction;
            m_CrumbReader = crumbReader;
        }

        public Product Clone()
        {
            if (m_Product == null)
            {
                GetProductPrototype();
            }

            // The copy leaves Firmware unset, so callers can attach per-reader firmware without
            // changing the cached prototype.
            return new Product().WithMLFB(m_Product.MLFB)
                                .WithRevision(m_Product.Revision)
                                .WithSerialNumber(m_Product.SerialNumber)
                                .WithVersion(m_Product.Version);
        }

        private void GetProductPrototype()
        {
            var parameterSetInstances = m_DeviceAction.Device.ParameterSetProperties;
            var crumbReader = m_CrumbReader;
            // A failed read yields empty text, or 0 for the revision, and that value is still kept
            // for all later clones.
            m_Product = new Product().WithMLFB(crumbReader.GetCrumbAsText(parameterSetInstances.GetByCompareId<Siemens.Automation.PMC.Business.Properties.ICompoundElement>("OrderNumber")))
                .WithRevision(crumbReader.GetCrumbAsUshort(parameterSetInstances.GetByCompareId<Siemens.Automation.PMC.Business.Properties.ICompoundElement>("HardwareRevision")))
                .WithSerialNumber(crumbReader.GetCrumbAsText(parameterSetInstances.GetByCompareId<Siemens.Automation.PMC.Business.Properties.ICompoundElement>("SerialNumber")))
                .WithVersion(crumbReader.GetCrumbAsText(parameterSetInstances.GetByCompareId<Siemens.Automation.PMC.Business.Properties.ICompoundElement>("FirmwareRevision")));
        }
    }
}
