/*
 * Turns one attribute of the entry assembly into text for %Assembly symbols in configuration
 * strings. ConfigOptionParser creates one instance per symbol, sets Option from the text between
 * the braces, and later calls ToString during composite formatting. The Option setter picks the
 * attribute by enum name and falls back to Title. ToString then reads that attribute from the
 * entry assembly and returns an empty string when the attribute is absent.
 */
using System;
using System.Reflection;

namespace Siemens.Automation.PMC.Utils.Logging.Log4NetExt {
	/// <summary>
	/// %Assembly{Title|Company|Description|InformationalVersion|Trademark|FileVersion|Copyright|Version|Product|Culture}
	/// Using any of the other available symbols, the value of the specified assembly attribute is substituted in the config file.
	/// </summary>
	class AssemblySymbolProcessor : ISymbolProcessor {
		internal static string Symbol = "Assembly";

		/// <summary>
		/// The declared order fixes the numeric values, so Enum.Parse in the setter also maps a
		/// numeric option such as "3" to Product.
		/// </summary>
		private enum Options {
			Title,
			Company,
			Description,
			Product,
			InformationalVersion,
			Copyright,
			Trademark,
			Culture,
			Configuration,
			FileVersion,
			Version
		}

		private Options option;

		public override string ToString() {
			// The result stays empty whenever the selected attribute is not found on the assembly.
			string val = "";
			// Attributes come from the process's entry assembly, not from the assembly that holds
			// this class.
			Assembly asm = Assembly.GetEntryAssembly();
			object[] attrs;

			switch (option) {
			case Options.Title:
				attrs = asm.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				// Only exactly one match is used; with zero matches the method returns the empty
				// string.
				if (attrs.Length == 1)
					val = ((AssemblyTitleAttribute)attrs[0]).Title;
				break;
			case Options.Company:
				attrs = asm.GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyCompanyAttribute)attrs[0]).Company;
				break;
			case Options.Description:
				attrs = asm.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyDescriptionAttribute)attrs[0]).Description;
				break;
			case Options.Product:
				attrs = asm.GetCustomAttributes(typeof(AssemblyProductAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyProductAttribute)attrs[0]).Product;
				break;

			case Options.InformationalVersion:
				attrs = asm.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyInformationalVersionAttribute)attrs[0]).InformationalVersion;
				break;

			case Options.Copyright:
				attrs = asm.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyCopyrightAttribute)attrs[0]).Copyright;
				break;
			case Options.Trademark:
				attrs = asm.GetCustomAttributes(typeof(AssemblyTrademarkAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyTrademarkAttribute)attrs[0]).Trademark;
				break;
			case Options.Culture:
				attrs = asm.GetCustomAttributes(typeof(AssemblyCultureAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyCultureAttribute)attrs[0]).Culture;
				break;
			case Options.Configuration:
				attrs = asm.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyConfigurationAttribute)attrs[0]).Configuration;
				break;
			case Options.FileVersion:
				attrs = asm.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyFileVersionAttribute)attrs[0]).Version;
				break;
			case Options.Version:
				attrs = asm.GetCustomAttributes(typeof(AssemblyVersionAttribute), false);
				if (attrs.Length == 1)
					val = ((AssemblyVersionAttribute)attrs[0]).Version;
				break;
			}
			return val;
		}

		/// <summary>
		/// The setter is the only way to choose the attribute. Until it runs, the field keeps its
		/// default, Title.
		/// </summary>
		public string Option {
			set {
				try {
					// Parsing ignores case, so "fileversion" selects FileVersion. Empty or unknown
					// text makes Enum.Parse throw, and the catch then selects Title.
					this.option = (Options)Enum.Parse(typeof(Options), value, true);
				} catch (Exception) {
					this.option = Options.Title;
				}
			}
		}
	}
}
