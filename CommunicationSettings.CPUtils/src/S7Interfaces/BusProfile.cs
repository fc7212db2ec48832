namespace CommunicationSettings.CPUtils.S7Interfaces
{
	public enum BusProfile
	{
		Current,
		DP,
		Standard,
		Universal,
		User
	}
}
