/*
 * Pairs readme HTML file names with display texts and image indexes for a device library tree. It
 * also wraps one localized settings text in SettingsTypes. GetOSSDevicesLibraryTree arranges the
 * static OSSTypes entries into a tree: powerconfig sits at the top, and the device entries are
 * grouped under localized headings for PAC devices, modules, communication, display and test
 * devices. The entries live in static fields, so their texts are taken when the type is first
 * used.
 */
using Siemens.Automation.PMC.Properties;

namespace Siemens.Automation.PMC.Business
{
	/// <summary>
	/// The constructor is private, so values come only from the static properties.
	/// </summary>
	public struct SettingsTypes
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SettingsTypes"/> struct.
		/// </summary>
		/// <param name="text">The text.</param>
		private SettingsTypes(string text) : this()
		{
			// The : this() call zeroes the struct first, which allows the auto-property setter to
			// run inside the constructor.
			Text = text;
		}

		/// <summary>
		/// A new value is built on each read, so Resource.TimeFormatOptions is looked up every
		/// time.
		/// </summary>
		public static SettingsTypes TimeFormat { get { return new SettingsTypes(Resource.TimeFormatOptions); } }

		public string Text { get; private set; }
	}

	public struct OSSTypes
	{
		public string FileName { get; private set; }
		public int ImageIndex { get; private set; }
		public string Text { get; private set; }
		/// <summary>
		/// The constructor chains to this() so the struct is fully assigned before its
		/// auto-property setters run.
		/// </summary>
		private OSSTypes(string fileName, string text, int index)
			: this()
		{
			FileName = fileName;
			Text = text;
			ImageIndex = index;
		}

		/// <summary>
		/// Each nested builder supplies the children of the heading text passed with it. Entries
		/// added directly, such as PowerConfig, sit at the top level.
		/// </summary>
		internal static LibraryTree GetOSSDevicesLibraryTree()
		{
			return new LibraryTreeBuilder()
				.Add(PowerConfig)
				.Add(Resource.PacDevices, new LibraryTreeBuilder()
					.Add(PAC1020)
					.Add(PAC2200)
					.Add(PAC3100)
					.Add(PAC3200)
					.Add(PAC3200T)
					.Add(PAC3x20)
					.Add(PAC4200))
				.Add(Resource.ModulesText, new LibraryTreeBuilder()
					.Add(SEO)
					.Add(COM060)
					.Add(NCONDUCTOR)
					.Add(COM35))
				.Add(Resource.CommDevices, new LibraryTreeBuilder()
					.Add(COMx00))
				.Add(Resource.DisplayDevices, new LibraryTreeBuilder()
					.Add(DSP800))
				.Add(Resource.TestDevices, new LibraryTreeBuilder()
					.Add(TD400)
					.Add(TD500))
				.Tree;
		}

		/// <summary>
		/// Static fields are set once, when the type is first used. GetDefaultText and the resource
		/// texts are therefore read at that moment, and later culture changes do not alter them.
		/// </summary>
		private static readonly OSSTypes PowerConfig = new OSSTypes("Readme_OSS_powerconfig.htm", "powerconfig", (int)ImageFileIndex.PowerConfig);
		private static readonly OSSTypes PAC1500 = new OSSTypes("Readme_OSS_PAC1500.htm", TypeId.PAC1500.GetDefaultText(), TypeId.PAC1500.GetDefaultImageIndex());
		private static readonly OSSTypes PAC2200 = new OSSTypes("Readme_OSS_PAC2200.htm", TypeId.PAC2200.GetDefaultText(), TypeId.PAC2200.GetDefaultImageIndex());
		private static readonly OSSTypes PAC3100 = new OSSTypes("Readme_OSS_PAC3100.htm", TypeId.PAC3100.GetDefaultText(), TypeId.PAC3100.GetDefaultImageIndex());
		/// <summary>
		/// Combined entries borrow one member's image: PAC3x20 uses the PAC3120 image, and COMx00
		/// uses the COM800 image.
		/// </summary>
		private static readonly OSSTypes PAC3x20 = new OSSTypes("Readme_OSS_PAC3x20.htm", "PAC3x20", TypeId.PAC3120.GetDefaultImageIndex());
		private static readonly OSSTypes PAC3200 = new OSSTypes("Readme_OSS_PAC3200.htm", TypeId.PAC3200.GetDefaultText(), TypeId.PAC3200.GetDefaultImageIndex());
		private static readonly OSSTypes PAC3200T = new OSSTypes("Readme_OSS_PAC3200T.htm", TypeId.PAC3200T.GetDefaultText(), TypeId.PAC3200T.GetDefaultImageIndex());
		private static readonly OSSTypes PAC4200 = new OSSTypes("Readme_OSS_PAC4200.htm", TypeId.PAC4200.GetDefaultText(), TypeId.PAC4200.GetDefaultImageIndex());
		private static readonly OSSTypes PAC5100 = new OSSTypes("Readme_OSS_PAC5100.htm", TypeId.PAC5100.GetDefaultText(), TypeId.PAC5100.GetDefaultImageIndex());
		private static readonly OSSTypes PAC5200 = new OSSTypes("Readme_OSS_PAC5200.htm", TypeId.PAC5200.GetDefaultText(), TypeId.PAC5200.GetDefaultImageIndex());
		/// <summary>
		/// Entries without a TypeId take their text from Resource and their image index directly
		/// from ImageFileIndex.
		/// </summary>
		private static readonly OSSTypes COM060 = new OSSTypes("Readme_OSS_COM060.htm", Resource.COM060DefaultText, (int)ImageFileIndex.COM060);
		private static readonly OSSTypes Sentron3VA = new OSSTypes("Readme_OSS_3VA.htm", TypeId.Sentron3VA.GetDefaultText(), TypeId.Sentron3VA.GetDefaultImageIndex());
		private static readonly OSSTypes COMx00 = new OSSTypes("Readme_OSS_COMx00.htm", "COM100/COM800", TypeId.COM800.GetDefaultImageIndex());
		private static readonly OSSTypes DSP800 = new OSSTypes("Readme_OSS_DSP800.htm", TypeId.DSP800.GetDefaultText(), TypeId.DSP800.GetDefaultImageIndex());
		private static readonly OSSTypes NCONDUCTOR = new OSSTypes("Readme_OSS_NConductor.htm", Resource.NConductorDefaultText, (int)ImageFileIndex.NConductor);
		private static readonly OSSTypes SEO = new OSSTypes("Readme_OSS_SEO.htm", Resource.SEODefaultText, (int)ImageFileIndex.SEO);
		private static readonly OSSTypes TD400 = new OSSTypes("Readme_OSS_TD400.htm", TypeId.TD400.GetDefaultText(), TypeId.TD400.GetDefaultImageIndex());
		private static readonly OSSTypes TD500 = new OSSTypes("Readme_OSS_TD500.htm", TypeId.TD500.GetDefaultText(), TypeId.TD500.GetDefaultImageIndex());
		private static readonly OSSTypes COM35 = new OSSTypes("Readme_OSS_COM35.htm", Resource.COM35, (int)ImageFileIndex.COM35);
		private static readonly OSSTypes PAC1020 = new OSSTypes("Readme_OSS_PAC1020.htm", TypeId.PAC1020.GetDefaultText(), TypeId.PAC1020.GetDefaultImageIndex());
	}
}
