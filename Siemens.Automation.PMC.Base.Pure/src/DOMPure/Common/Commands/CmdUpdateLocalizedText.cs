/*
 * Wraps changing one culture's entry of a localized text as a reversible command. Execute writes
 * the new string for that culture, and UnExecute writes the old one back. Both strings are fixed
 * at construction, so undo restores the oldText the caller passed, not whatever the entry held
 * when Execute ran.
 */
using System;
using System.Globalization;

using Siemens.Automation.PMC.Base.DOMPure.Framework;
using Siemens.Automation.PMC.Base.DOMPure.Common.Entities;

namespace Siemens.Automation.PMC.Base.DOMPure.Common.Commands
{
	public class CmdUpdateLocalizedText : CommandBase
	{
		static private ResourceText typeName = new ResourceText("CmdUpdateLocalizedTextTypeName");		

		private CultureInfo cultureInfo;
		Framework.LocalizedText localizedText = null;
		string newText = "";
		string oldText = "";

		public CmdUpdateLocalizedText(LocalizedText localizedText, CultureInfo cultureInfo, string newText, string oldText, 
										object navigationObject) : base (navigationObject)
		{
			// All four arguments must be non-null; empty strings pass these checks.
			if (cultureInfo == null) 
				throw new ArgumentNullException("cultureInfo");
			if (localizedText == null) 
				throw new ArgumentNullException("localizedText");
			if (newText == null) 
				throw new ArgumentNullException("newText");
			if (oldText == null) 
				throw new ArgumentNullException("oldText");

			this.localizedText = localizedText;
			this.cultureInfo = cultureInfo;
			this.newText = newText;
			this.oldText = oldText;
		}

		/// <summary>
		/// Gets name of type
		/// </summary>
		/// <returns>name of type</returns>
		public override ResourceText TypeName
		{
			get { return typeName; }
		}

		/// <summary>
		/// forward execution of command
		/// </summary>
		protected override void Execute()
		{
			this.localizedText.SetText(this.cultureInfo, this.newText);
		}

		/// <summary>
		/// backward execution of command
		/// </summary>
		protected override void UnExecute()
		{
			this.localizedText.SetText(this.cultureInfo, this.oldText);
		}

		public override string ToString()
		{
			// The first quoted part is the text's value for the culture at the moment ToString is
			// called, and the bracket lists the new text before the old one; for example, after
			// Execute with newText A and oldText B it reads 'A' and then ['A'-->'B'].
			return "Update text '" + localizedText.GetText(this.cultureInfo) 
				+ "' in '" + this.cultureInfo.ToString() +  "' ['" + this.newText + "'-->'" + this.oldText + "']";
		}

		public CultureInfo CultureInfo
		{
			get { return this.cultureInfo; }
		}
		public Framework.LocalizedText LocalizedText
		{
			get { return this.localizedText; }
		}
		public string NewText
		{
			get { return this.newText; }
		}
		public string OldText
		{
			get { return this.oldText; }
		}
	}
}
