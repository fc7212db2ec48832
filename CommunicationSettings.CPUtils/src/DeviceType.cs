namespace CommunicationSettings.CPUtils
{
	/// <summary>
	/// The numeric values may be exchanged with other components, so existing members should keep
	/// their numbers and UNKNOWN should stay last.
	/// </summary>
	public enum DeviceType
	{
		CP1613 = 0,                //  CP 1613
		CP1613A2 = 1,              //  CP 1613A2 (2-ports), only HNCP
		CP1623 = 2,                //  CP 1623
		CP1628 = 3,                //  CP 1628
		CP1612 = 4,                //  CP 1612
		CP1616 = 5,                //  CP 1616
		CP1512 = 6,                //  CP 1512
		CP1515 = 7,                //  CP 1515
		CP7515 = 8,                //  CP 7515
		SNTIE = 9,                 //  SN TIE DLL
		MSTCP = 10,                //  Microsoft TCP
		CP5613 = 11,               //  CP 5613
		CP5613A2 = 12,             //  CP 5613A2
		CP5614A2 = 13,             //  CP 5614A2
		CP5613A3 = 14,             //  CP 5613A3
		CP5614A3 = 15,             //  CP 5614A3
		CP5623 = 16,               //  CP 5623, only HNCP
		CP5624 = 17,               //  CP 5624, only HNCP
		CP5611_OR_5621 = 18,       //  CP 5611, CP 5621 (depends on the SyncModule - only HNCP)
		CP5612 = 19,               //  CP 5612
		CP5622 = 20,               //  CP 5622, only HNCP
		CP5511 = 21,               //  CP 5511
		CP5512 = 22,               //  CP 5512
		CP5711 = 23,               //  CP 5711
		PCAdapter = 24,		   //  PC-Adapter	 //PROFIBUS
		TSAdapter = 25,	           //  TS-Adapter
		TSAdapterIE = 26,	   //  TS-AdapterIE	
		USB = 27,		   //  USB		//PROFIBUS   	     
		PCAdapterUsbA2 = 28,	   //  PCAdapterUsbA2
		PcInternal = 29,	   //  PC(Prommer)Internal.
        UNKNOWN = 30	   //  UNKNOWN
	}
}
