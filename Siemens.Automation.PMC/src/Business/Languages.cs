using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Utils;

namespace Siemens.Automation.PMC.Business
{
	/// <summary>
	/// Holds the UI languages: English and German always come first, followed by one entry per XML
	/// file in the languages folder.
	/// </summary>
	public class Languages
	{
		private readonly List<Language> m_Languages = new List<Language>(16);

		private static Languages m_Instance;
		/// <summary>
		/// Created lazily on first access without a lock, so the first access should not happen
		/// from more than one thread at once.
		/// </summary>
		public static Languages Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new Languages();
					m_Instance.InitFromDirectory();
				}
				return m_Instance;
			}
		}

		/// <summary>
		/// Loads all xml files found in directory "Languages".
		/// </summary>
		public void InitFromDirectory()
		{
			//assuming dll resides in same directory as Language.xml.
			var directoryPath = Path.Combine(PowerManagement.GetCurrentDirectory(), "Languages");
			InitFromDirectory(directoryPath);
		}

		public void InitFromDirectory(string directory)
		{
			// Reloading clears the list first, so a language file removed from the folder also
			// disappears from the list.
			m_Languages.Clear();
			//always add english and deutsch, cannot be removed
			m_Languages.Add(Language.EN);
			m_Languages.Add(Language.DE);
			if (Directory.Exists(directory))
			{

				// Only top-level XML files are read; a file that cannot be parsed makes
				// Language.FromFile fail and stops the whole load.
				foreach (string fileName in Directory.GetFiles(directory, "*.xml", SearchOption.TopDirectoryOnly))
				{
					m_Languages.Add(Language.FromFile(fileName));
				}
			}
		}

		//cultureUi had to be not null, throws exception when try to use not existing culture info,
		//Only if culture ui is a specific culture e.g. en-US accepted.
		public Language GetLanguage(string cultureUi)
		{
			//get culture ui of Language (e.g. Language[0].CultureInfoUi) name and compare with "cultureUi", if same,
			//then match is found, otherwise try to match the parent name (e.g. get "en" from "en-US") with "name"
			//if no match until end of loop, fallback to "EN" language
			return m_Languages.FirstOrDefault(x => String.Equals(x.CultureInfoUi.Name, cultureUi, StringComparison.InvariantCultureIgnoreCase)) ??
			       m_Languages.FirstOrDefault(
				       x => String.Equals(x.CultureInfoUi.Parent.Name, cultureUi, StringComparison.InvariantCultureIgnoreCase) ||
				            String.Equals(x.CultureInfoUi.Parent.Name, cultureUi?.Split('-')[0], StringComparison.InvariantCultureIgnoreCase)) ??
			       Language.EN;
		}

		/// <summary>
		/// Gets the current language based on current culture.
		/// </summary>
		/// <returns></returns>
		public static Language GetCurrentLanguage()
		{
			return Instance.GetLanguage(CultureInfo.CurrentUICulture.Name);
		}

		public static ResourceManager GetResourceManager(string parameterSetName)
		{
			if (parameterSetName.IsNullOrEmpty())
				return null;

			// Returns a resource manager over the executing assembly; a missing resource only
			// shows up when a string is looked up.
			return new ResourceManager(GetResourceNamespace(parameterSetName), Assembly.GetExecutingAssembly());
		}

		//if languages are changed in software, installedFiles xml file must be changed  name in Directory and in Namespace
		public static string GetResourceNamespace(string parameterSetName)
		{
			var subNamespace = parameterSetName;
			switch (parameterSetName)
			{
				// These parameter sets live in a namespace whose name differs from the set name,
				// while the resource file keeps the set name.
				case "3VL":
					subNamespace = "Sentron3VL";
					break;

				case "3WL":
					subNamespace = "Sentron3WL";
					break;
				case "3WA":
					subNamespace = "Sentron3WA";
					break;
			}
			string resourceFilename = parameterSetName;
			return $"Siemens.Automation.PMC.Business.Devices.{subNamespace}.InstalledFiles.{resourceFilename}";
		}

		public IEnumerable<Language> GetLanguages()
		{
			return m_Languages;
		}

		public IEnumerable<Language> GetAdditionalLanguages()
		{
			// English and German are left out here because they are always present and cannot be
			// removed.
			return m_Languages.Where(x => !x.Equals(Language.EN) && !x.Equals(Language.DE));
		}

		public IEnumerable<Language> GetDefaultLanguages()
		{
			yield return Language.EN;
			yield return Language.DE;
		}

		public static void SetCurrentLanguage(Language language)
		{
			var cultureInfoUi = language.CultureInfoUi;
			// Sets the UI and formatting culture only on the calling thread; threads started later
			// get them from Application.CurrentCulture.
			Thread.CurrentThread.CurrentUICulture = cultureInfoUi;
			Thread.CurrentThread.CurrentCulture = cultureInfoUi;
			Application.CurrentCulture = cultureInfoUi;
		}
	}
}
