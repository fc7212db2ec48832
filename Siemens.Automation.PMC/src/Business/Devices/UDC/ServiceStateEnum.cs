/*
 * Service stop and start codes. Each pair uses consecutive numbers with stop first, and the
 * numbers match UdcCommandID as text; for example, GatewayStart is 2014 and
 * UdcCommandID.GatewayStart is "2014".
 */
namespace Siemens.Automation.PMC.Business.Devices.UDC
{
    public enum ServiceStateEnum
    {
        IdentificationStop = 2009,
        IdentificationStart = 2010,
        DeviceMonitoringStop = 2011,
        DeviceMonitoringStart = 2012,
        GatewayStop = 2013,
        GatewayStart = 2014,
        MindsphereStop = 2018,
        MindsphereStart = 2019,
        ArchiveStop = 2021,
        ArchiveStart = 2022,
        StopMqttService = 2032,
        StartMqttService = 2033
    }
}
