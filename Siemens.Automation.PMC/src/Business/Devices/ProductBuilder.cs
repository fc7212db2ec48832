/*
 * Builds the Product for one reader by copying the device-wide fields from a cached prototype and
 * adding firmware entries read from that reader's crumbs. The shared crumb reader's bootloader
 * mode is set from the reader first, so every read for it, including a first prototype read, uses
 * that mode.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Properties.TypeConverters;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class ProductBuilder
    {
        private readonly ICrumbReader m_CrumbReader;
        private readonly ProductPrototype m_ProductPrototype;

        /// <summary>
        /// Substrings searched in crumb names to classify firmware entries, tested in this order
        /// for each crumb.
        /// </summary>
        private readonly List<string> m_FirmwareTypes = new List<string>
                                                              {
                                                                  @"APP",
                                                                  @"DPS", 
                                                                  @"BL"
                                                              };

        public ProductBuilder(DeviceAction deviceAction, ICrumbReader crumbReader)
        {
            m_CrumbReader = crumbReader;
            this.m_ProductPrototype = new ProductPrototype(deviceAction, crumbReader);
        }
        public Product ConstructProduct(IReader reader)
        {
            m_CrumbReader.SetBootloaderMode(reader.BootLoaderMode);
            return this.GetVaryingData(this.m_ProductPrototype.Clone(), reader);
        }

        protected Product GetVaryingData(Product product, IReader reader)
        {
            List<Product.VersionType> firmwares = new List<Product.VersionType>();
            foreach (var crumb in reader.PropertiesToBeRead)
            {
                // Matching is a case-sensitive substring test, so a crumb name holding both APP
                // and BL adds two entries, while a name containing only DPS adds one entry of kind
                // DPS with that crumb's text.
                m_FirmwareTypes.ForEach(x =>
                    {
                        if(crumb.Name.Contains(x))
                            firmwares.Add(new Product.VersionType(reader.DeviceId.ToByte(), x, m_CrumbReader.GetCrumbAsText(crumb)));
                    });
            }
                     
            return product.WithFirmware(firmwares);
        }
    }
}
