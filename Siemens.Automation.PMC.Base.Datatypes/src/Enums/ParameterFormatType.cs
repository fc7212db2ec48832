namespace Siemens.Automation.PMC.Base.Datatypes.Enums
{
	public enum ParameterFormatType
	{
		/// <summary>
		/// Undefined is 0 and is the value of an uninitialized field.
		/// </summary>
		Undefined,
		Password,  // set the password for a password parameter
		ProposedValues,
		LocalizedStrings
	}
}
