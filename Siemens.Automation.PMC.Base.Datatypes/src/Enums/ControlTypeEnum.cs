using System;

namespace Siemens.Automation.PMC.Base.Datatypes.Enums {
	/// <summary>
	/// Own type for conntrols because the base control does not allow for comboBoxes 
	/// with KeyValue and we do not need to support all types.
	/// </summary>
	public enum ControlTypeEnum {
		/// <summary>
		/// undefined
		/// </summary>
		None,
		/// <summary>
		/// TextBox
		/// </summary>
		TextBox,

		/// <summary>
		/// Memo
		/// </summary>
		Memo,

		/// <summary>
		/// ComboBox
		/// </summary>
		ComboBox,

		/// <summary>
		/// Image
		/// </summary>
		PictureBox,

		/// <summary>
		/// numerical text box
		/// </summary>
		NumericalTextBox,

		/// <summary>
		/// File with editor
		/// </summary>
		FileEditor,

		/// <summary>
		/// directory with picker
		/// </summary>
		DirectoryEditor,

		/// <summary>
		/// Font picker
		/// </summary>
		FontEditor,

		/// <summary>
		/// Color picker
		/// </summary>
		ColorEditor,

		/// <summary>
		/// calendar control
		/// </summary>
		DateTime,
		PropertyWinStringBox,
}
}
