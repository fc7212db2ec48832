/*
 * All is 0 and therefore the default, and DIP, Swell and VInter follow as 1 to 3.
 */
namespace Siemens.Automation.PMC.Business.Devices.PAC5100
{
    public enum MessageEventType { All = 0, DIP, Swell, VInter }
}
