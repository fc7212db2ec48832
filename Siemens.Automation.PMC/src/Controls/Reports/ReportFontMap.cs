namespace Siemens.Automation.PMC.Controls.Reports
{
	/// <summary>
	/// The global resource class which is responsible for the language specific and invariant fonts used in reports.
	/// </summary>
	public static class ReportFontMap
	{
		/// <summary>
		/// The font map.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<Siemens.Automation.PMC.Business.Language, System.Collections.Generic.List<string>> m_FontMap;
		/// <summary>
		/// The default font.
		/// </summary>
		private const string m_DefaultFont = "Tahoma";
		/// <summary>
		/// Initializes the <see cref="ReportFontMap">static global resource class.</see>
		/// </summary>
		static ReportFontMap()
		{
			// Only Chinese (simplified) has an entry. Every other language finds no entry and gets
			// the default font.
			ReportFontMap.m_FontMap = new System.Collections.Generic.Dictionary<Siemens.Automation.PMC.Business.Language, System.Collections.Generic.List<string>>();
			// Order is preference: the first installed name wins. The last entry is the system
			// default font, so the lookup ends on a font the machine has.
			ReportFontMap.m_FontMap.Add(Siemens.Automation.PMC.Business.Language.ZH_HANS, new System.Collections.Generic.List<string>
			{
				"SimSun",
				"NSimSun",
				"SimHei",
				"FangSong",
				"Microsoft JengHei",
				"Microsoft YaHei",
				"PMingLiU",
				"MingLiU",
				"Arial Unicode MS",
				System.Drawing.SystemFonts.DefaultFont.Name
			});
		}
		/// <summary>
		/// According to language set, returns the appropriate font. <br />
		/// For example, as the Chinese characters are only valid with Chinese fonts,
		/// with parameter Language.ZH_HANS, the method returns the first installed Chinese font.
		/// </summary>
		/// <param name="lang">The language enumeration</param>
		/// <returns>Target font name</returns>
		public static string GetLanguageAppropriateFont(Siemens.Automation.PMC.Business.Language lang)
		{
			if (Siemens.Automation.PMC.Controls.Reports.ReportFontMap.m_FontMap.ContainsKey(lang))
			{
				foreach (string current in Siemens.Automation.PMC.Controls.Reports.ReportFontMap.m_FontMap[lang])
				{
					// System.Drawing substitutes another family when the requested one is not
					// installed, so constructing the font doubles as an install check.
					using (System.Drawing.Font font = new System.Drawing.Font(current, 8f, System.Drawing.FontStyle.Regular))
					{
						// A name match means the requested family is installed and not substituted.
						if (font.Name == current)
						{
							return current;
						}
					}
				}
			}
			// Reached for languages with no entry and when no listed font matched. This literal
			// repeats m_DefaultFont, so both must change together.
			return "Tahoma";
		}
	}
}
