using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums.Messages
{
	/// <summary>
	/// Must be same as in PMC - Library - AIS4_Messages.cs enum MessageEntryFlag
	/// </summary>
    [Flags]
    public enum MessageFlags : uint
    {
        /// <summary>
        /// None is 0x1, not 0, so it is a bit of its own. An empty mask of 0 differs from None.
        /// </summary>
        None                            = 0x00000001,
        CameInAcknowledgementRequired   = 0x00000002,
		FlashingOn						= 0x00000004,
        SingleAcknowledgementRequired   = 0x00000010,
        WithoutWentOut                  = 0x00000020 
    }

}
