/*
 * Exposes one project item handle as a row for a lookup list, with its object Guid, its name and
 * its trimmed communication identifiers. A null handle gives the placeholder row: an empty Guid,
 * the name "---" and empty strings elsewhere.
 */
using System;
using Siemens.Automation.PMC.Annotations;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Cockpits
{
    public class DeviceMapping
    {
        [UsedImplicitly]
        public Guid Id { get { return Handle==null?Guid.Empty:Handle.ObjectId.ToGuid(); } }

        [UsedImplicitly]
        public String Name { get { return Handle==null?"---":Handle.Name; } }

        [UsedImplicitly]
        public String OrderNumber { get { return Handle==null?"":Handle.Communication.OrderNumber.Trim(); } }

        [UsedImplicitly]
        public String SerialNumber { get { return Handle==null?"":Handle.Communication.SerialNumber.Trim(); } }

        [UsedImplicitly]
        public String PlantIdentifier { get { return Handle==null?"":Handle.Communication.PlantIdentifier.Trim(); } }

        [UsedImplicitly]
        public String LocationIdentifier { get { return Handle==null?"":Handle.Communication.LocationIdentifier.Trim(); } }

        internal IProjectItemHandle Handle { get; private set; }

        public DeviceMapping(IProjectItemHandle deviceHandle) { Handle=deviceHandle; }
    }
}
