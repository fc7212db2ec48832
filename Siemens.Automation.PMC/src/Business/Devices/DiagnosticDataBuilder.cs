/*
 * Turns a list of reader and raw byte pairs into one DiagnosticData for the current device. Pairs
 * are first filtered by reading their crumbs, then each remaining pair becomes both a component,
 * whose product comes from ProductBuilder, and a data chunk. The crumb reader is shared with that
 * builder, so device reads are cached across validation, product building and the plant and
 * location lookups.
 */
namespace Siemens.Automation.PMC.Business.Devices
{
    using Properties;
    using Siemens.Automation.PMC.Protocols;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    internal class DiagnosticDataBuilder
    {
        private readonly DeviceAction m_DeviceAction;
        private readonly ProductBuilder m_ProductBuilder;
        protected ICrumbReader m_CrumbReader;

        public DiagnosticDataBuilder(DeviceAction deviceAction)
        {
            m_DeviceAction = deviceAction;
            m_CrumbReader = new CrumbReader(deviceAction);
            m_ProductBuilder = new ProductBuilder(this.m_DeviceAction, this.m_CrumbReader);
        }

        public DiagnosticData ConstructDiagnosticData(List<Tuple<IReader, Byte[]>> hkiPairList)
        {
            // Validation reads crumbs before ConstructProduct sets the bootloader mode for that
            // reader, so these reads use whatever mode the shared reader was left in.
            var validHkiList = hkiPairList.Where(hkiPair => this.IsValidComponentInfo(hkiPair.Item1)).ToList();
            var address = this.GetAddressFromHandle();

            // Log numbers and chunk names both count from 1 in the filtered order, so two valid
            // pairs give logs HKI 1 and HKI 2 and chunks named "1" and "2", linking each component
            // to its data.
            var deviceEntity = new DeviceEntity(this.m_DeviceAction.Device.Handle.Name)
                .WithAddress(address)
                .WithComponents(validHkiList.Select((x, count) => new Component(this.GetComponentName(x.Item1))
                                                    .WithProduct(this.m_ProductBuilder.ConstructProduct(x.Item1))
                                                    .WithLogs(new List<Component.Log> { new Component.Log("HKI", count + 1) })).ToList())
                 .WithPlantIdentifier(this.m_CrumbReader.GetCrumbAsText(m_DeviceAction.Device.ParameterSetProperties.GetByCompareId<ICompoundElement>("PlantIdentifier")))
                 .WithLocationIdentifier(this.m_CrumbReader.GetCrumbAsText(m_DeviceAction.Device.ParameterSetProperties.GetByCompareId<ICompoundElement>("LocationIdentifier")));

            // The bytes are stored unchanged; "base64" is only the label, and this Select is lazy,
            // running when the chunks are enumerated.
            var diagnosticData = validHkiList.Select((x, count) => new DiagnosticData.Chunk((count + 1).ToString(), "base64", x.Item2));

            return new DiagnosticData()
            .WithEntities(new List<DeviceEntity> { deviceEntity })
            .WithData(diagnosticData);
        }

        /// <summary>
        /// TypeId.Sentron3VA or RS-485 devices report their Modbus address, then TCP the host
        /// address, then Profibus its address; any other link gives an empty string.
        /// </summary>
        private string GetAddressFromHandle()
        {
            var address = string.Empty;
            if (this.m_DeviceAction.Device.Handle.TypeId == TypeId.Sentron3VA
                || this.m_DeviceAction.Device.Handle.Communication.IsRs485)
            {
                address = this.m_DeviceAction.Device.Handle.Communication.ModbusAddress.ToString();
            }
            else if (this.m_DeviceAction.Device.Handle.Communication.IsTcp)
            {
                address = this.m_DeviceAction.Device.Handle.Communication.Tcp.HostAddress.ToDisplayString();
            }
            else if (this.m_DeviceAction.Device.Handle.Communication.IsProfibus)
            {
                address = this.m_DeviceAction.Device.Handle.Communication.Profibus.Address.ToString();
            }

            return address;
        }

        protected bool IsValidComponentInfo(IReader reader)
        {
            if (!reader.Valid) return false;

            return reader.PropertiesToBeRead.Select(x => this.m_CrumbReader.GetCrumbAsText(x)).Any(crumbText => crumbText.Trim().Any() && !crumbText.Equals(" 0.0.0.0-0.0.0.0"));
        }

        /// <summary>
        /// Only TypeId.Sentron3VA gets a name: type text, the ETU type text or the Unknown resource
        /// when EtuType has no dropdown item, and the reader's short name, joined by spaces.
        /// </summary>
        private string GetComponentName(IReader reader)
        {
            if (TypeId.Sentron3VA != this.m_DeviceAction.Device.Handle.TypeId)
                return string.Empty;

            var name = new StringBuilder();
            name.Append(this.m_DeviceAction.Device.Handle.TypeId.GetDefaultText());

            var etuTypeItem = this.m_DeviceAction.Device.GetParameterSet().GetDropDownCollection("ETU_TYPE").FindItemByValueMember(this.m_DeviceAction.Device.ParameterSetProperties.Get<IProperty>("EtuType").Value.ToString());
            var etuType = etuTypeItem == null ? Siemens.Automation.PMC.Properties.Resource.Unknown : etuTypeItem.Text;

            name.Append(" ").Append(etuType).Append(" ").Append(reader.ShortName);

            return name.ToString();
        }
    }
}
