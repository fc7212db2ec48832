namespace CommunicationSettings.CPUtils.S7Interfaces
{
	public class ModemInfo
	{
	}
}
