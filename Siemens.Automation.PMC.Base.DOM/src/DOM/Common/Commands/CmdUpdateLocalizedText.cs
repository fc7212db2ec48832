using System;
using System.Globalization;
using Siemens.Automation.PMC.Base.DOM.Framework;

namespace Siemens.Automation.PMC.Base.DOM.Common.Commands
{
	/// <summary>
	/// Helper class for updating localizedText in the Undo/Redo mechanism.
	/// </summary>
	public class CmdUpdateLocalizedText : CommandBase
	{
		#region Member

		/// <summary>
		/// One shared resource key for every instance; it names the command kind, not the
		/// individual edit.
		/// </summary>
		private static ResourceText typeName = new ResourceText("CmdUpdateLocalizedTextTypeName");

		private CultureInfo cultureInfo;
		private LocalizedText localizedText;
		private string newText = "";
		private string oldText = "";

		#endregion Member

		#region Constructor

		/// <summary>
		/// The caller must supply oldText, because the command never reads the current text itself;
		/// undo restores exactly this value, even if it differs from what was stored before
		/// execution.
		/// </summary>
		public CmdUpdateLocalizedText(LocalizedText localizedText, CultureInfo cultureInfo, string newText, string oldText, object navigationObject)
			: base(navigationObject)
		{
			if (cultureInfo == null)
			{
				throw new ArgumentNullException("cultureInfo");
			}
			if (localizedText == null)
			{
				throw new ArgumentNullException("localizedText");
			}
			// Empty strings are accepted for both texts; only null is rejected, since null would
			// later be passed to SetText.
			if (newText == null)
			{
				throw new ArgumentNullException("newText");
			}
			if (oldText == null)
			{
				throw new ArgumentNullException("oldText");
			}

			this.localizedText = localizedText;
			this.cultureInfo = cultureInfo;
			this.newText = newText;
			this.oldText = oldText;
		}

		#endregion Constructor

		#region Properties

		public override ResourceText TypeName
		{
			get { return typeName; }
		}

		#endregion Properties

		#region Methods

		protected override void Execute()
		{
			// Only the text for the given culture is overwritten; other cultures of the same
			// LocalizedText stay unchanged.
			localizedText.SetText(cultureInfo, newText);
		}

		protected override void UnExecute()
		{
			localizedText.SetText(cultureInfo, oldText);
		}

		public override string ToString()
		{
			// Shows the text as it is at call time, so after Execute it equals newText and after
			// UnExecute it equals oldText.
			return "Update text '" + localizedText.GetText(cultureInfo) + "' in '" + cultureInfo.ToString() + "' ['" + newText + "'-->'" + oldText + "']";
		}
		#endregion Methods

		#region Accessors

		/// <summary>
		/// Gets cultureInfo of the LocalizedText that should be updated.
		/// </summary>
		/// <value> Value of the update cultureInfo. </value>
		public CultureInfo CultureInfo
		{
			get { return cultureInfo; }
		}

		/// <summary>
		/// Gets the LocalizedText instance to be updated.
		/// </summary>
		/// <value> Value of the update LocalizedText instance. </value>
		public LocalizedText LocalizedText
		{
			get { return localizedText; }
		}

		/// <summary>
		/// Gets the new text to be written.
		/// </summary>
		/// <value> Value of the update new (target) text. </value>
		public string NewText
		{
			get { return newText; }
		}


		/// <summary>
		/// Gets the old text to be overwritten.
		/// </summary>
		/// <value> Value of the LocalizedText before update. </value>
		public string OldText
		{
			get { return oldText; }
		}

		#endregion Accessors
	}
}
