using System;

namespace Siemens.Automation.PMC.Driver.SEA
{
	/// <summary>
	/// Defines the Datatypes of PMC Data
	/// </summary>
	public enum DDIBaseDataTypes : ushort
	{
        /// <summary>
        /// Signed Character
        /// </summary>
		Char = 0,
        /// <summary>
        /// Unsigned Character
        /// </summary>
		UChar = 1,
        /// <summary>
        /// Short Intger
        /// </summary>
		Short = 2,
        /// <summary>
        /// Unsigned Short Integer
        /// </summary>
		UShort = 3,
        /// <summary>
        /// Integer
        /// </summary>
		Int = 4,
        /// <summary>
        /// Unsigned Integer
        /// </summary>
		UInt = 5,
        /// <summary>
        /// String
        /// </summary>
		String = 6,
        /// <summary>
        /// Unsigned String
        /// </summary>
		UString = 7,
        /// <summary>
        /// Discrete type
        /// </summary>
		TDiscrete = 8,
        /// <summary>
        /// Filter type
        /// </summary>
		TFilter = 9,
        /// <summary>
        /// Float
        /// </summary>
		Float = 10,
        /// <summary>
        /// Double
        /// </summary>
		Double = 11,
        /// <summary>
        /// Datatype for binary fields
        /// </summary>
		TBitField = 12,
        /// <summary>
        /// Time data type
        /// </summary>
		TimeType = 13,
        /// <summary>
        /// Default Data Type
        /// </summary>
		Other = 14,
	}

	/// <summary>
	/// Defines the type of call back from the device
	/// </summary>
	public delegate void DDICallback(object RegisterClass, EventArgs e);


	/// <summary>
	/// Write Status
	/// </summary>
	public enum WriteStatuses : byte
	{
        /// <summary>
        /// Not Set Yet
        /// </summary>
		Write_NotSetYet = 0,
        /// <summary>
        /// Write Status Success
        /// </summary>
		Write_Success,
        /// <summary>
        /// Write Status Failure;
        /// </summary>
		Write_Failure,
	}

    /// <summary>
    /// this enum is used in the rule region definition of a register. It defines the register category to be used
    /// </summary>
    public enum RegCategories
    {
        /// <summary>
        /// Undefined Reg
        /// </summary>
        REG_UNDEF,
        /// <summary>
        /// Real Time Reg
        /// </summary>
        REG_REALTIME,
        /// <summary>
        /// Demanded Reg
        /// </summary>
        REG_DEMAND,
        /// <summary>
        /// Harmonic Reg
        /// </summary>
        REG_HARMONIC,
        /// <summary>
        /// Status Reg
        /// </summary>
        REG_STATUS,
        /// <summary>
        /// Binary Status Reg
        /// </summary>
        REG_BINARY_STAT,
        /// <summary>
        /// Command Reg 
        /// </summary>
        REG_COMMAND,
        /// <summary>
        /// Output Reg
        /// </summary>
        REG_OUTPUT,
        /// <summary>
        /// Analog Out Reg
        /// </summary>
        REG_ANALOG_OUT,
        /// <summary>
        /// Digital Out Reg
        /// </summary>
        REG_DIGITAL_OUT,
        /// <summary>
        /// Clear Reg
        /// </summary>
        REG_CLEAR,
        /// <summary>
        /// Config Reg
        /// </summary>
        REG_CONFIG,
        /// <summary>
        /// Protset Reg
        /// </summary>
        REG_PROT_SET,
        /// <summary>
        /// Log Reg
        /// </summary>
        REG_LOG,
        /// <summary>
        /// Event Log Reg
        /// </summary>
        REG_EVENT_LOG,
		/// <summary>
		/// SS Reg
		/// </summary>
		REG_SS_LOG,
        /// <summary>
        /// MinMax Reg
        /// </summary>
        REG_MINMAX,
        /// <summary>
        /// WaveForm Reg
        /// </summary>
        REG_WAVEFORM,
		/// <summary>
		/// Not Applicable Reg
		/// </summary>
		REG_NA,
    }

	/// <summary>
	/// this enum is used in the rule region definition of a register. It defines the register type to be used
	/// </summary>		
	public enum RegTypes
	{
        /// <summary>
        /// double
        /// </summary>
		Double = 0,
        /// <summary>
        /// string
        /// </summary>
		String = 1,
        /// <summary>
        /// byte sizes of double, integer and real items
        /// </summary>
		RTINT = 2, RTREAL = 4, RTDOUBLE = 8,
	}

    /// <summary>
    /// Delegate for the Callback from the Device, e.g used for synmchronous or unsolicted telegrams. This delegate 
    /// calls a standard DDI call back which calls the methods defined in the register. In this way a defined callback
    /// method can be filled in the RegisterClass.
    /// </summary>
    public delegate void DDICB(int DevID, int RegNum);

}
