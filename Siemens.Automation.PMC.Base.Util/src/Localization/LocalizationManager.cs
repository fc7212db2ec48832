using System;
using System.Collections.Generic;
using System.Linq;

using System.IO;
using System.Resources;

namespace Siemens.Automation.PMC.Base.Util.Localization
{
    /// <summary>
    /// Holds texts from any number of sheets under composite keys. Culture codes collect across all
    /// loads.
    /// </summary>
    public class LocalizationManager
    {
        private List<string> cultureCodes;  //lang: en, de, fr, ...
        /// <summary>
        /// Keys are module, two separators, language, one separator, then resource id. For example,
        /// "SmartLogin€€en€IDC_EDIT_xyz".
        /// </summary>
        private Dictionary<string , string> localizedStrings; // key: SmartLogin€€en€IDC_EDIT_xyz
        /*
         * 1st part:  which module 
         * 2nd part:  which lang: e.g.: en
         * 3rd part: key: IDC_EDIT_CICK_ON_AU_SER  = resource Id from Excel or rc
         */
        
        private string sepChar = "€";

        public LocalizationManager()
        {
            initialize();
        }

        public List<string> CultureCodes
        {
            get { return cultureCodes; }
        }

        public Dictionary<string, string> LocalizedStrings
        {
            get { return localizedStrings; }
        }

        private void initialize()
        {
            cultureCodes = new List<string>();
            localizedStrings = new Dictionary<string, string>();
        }

        /// <summary>
        /// Called by all load_____() methods. Finds the culture codes (e.g "en", "de") 
        /// of the language headers (e.g "en" in column "id" or "en (LTR)" in the res-file/excel-file).
        /// </summary>
        /// <param name="er">the reader holding the headers of the columns (a list of "en", or "en (ltr)" ...</param>
        private void fillCultureCodes(ExcelReader er)
        {
            //find languages (culture codes) in the header (e.g "en", "de" ...) 
            foreach (string key in er.ColIndex.Keys)
            {
                if (key.Length > 0 && !cultureCodes.Contains(key))
                {
                    cultureCodes.Add(key);
                }
            }
        }

        private void fillLocalizedStrings(string module, ExcelReader er)
        {
            // This test checks the plain module name against composite keys, so it only filters an
            // empty module. Loading the same module again overwrites the texts already stored.
            if (module.Length > 0 && !localizedStrings.ContainsKey(module))
            {
                // Every culture code seen so far is tried. Codes taken from an earlier sheet give
                // empty lists here when this sheet lacks them.
                foreach (string cultureCode in cultureCodes)
                {
                    Dictionary<string, string> res = er.GetResList(cultureCode);
                    foreach (string key in res.Keys)
                    {
                        //adding a literal: value = literal, example: "en". key = IDC_EDIT_xyz, module = SMARTLOGIN 
                        addLocalizedString(module, cultureCode, key, res[key]);
                    }
                }
            }
        }

        private void fillLocalizedStrings(ExcelReader er, string isoCode)
        {
            Dictionary<string, string> res = er.GetResList(isoCode);
        }

        /// <summary>
        /// adds a key/value pair to the dictionary.
        /// </summary>
        /// <param name="module">the name of the module e.g. SMARTLOGIN</param>
        /// <param name="lang"> culture code (for intance: "en")</param>
        /// <param name="key">key = "IDC_EDIT_xyz"</param>
        /// <param name="literal">literal: "namabcdl..."</param>
        private void addLocalizedString(string module, string lang, string key, string literal)
        {
            string mapKey = buildGlobalKey(module, lang, key);
            // A duplicate composite key replaces the stored text.
            localizedStrings[mapKey] = literal; 
        }

        /// <summary>
        /// build the key for the dictionary by appending module, lang, and the resource id
        /// </summary>
        /// <param name="module">the name of the module e.g. SMARTLOGIN</param>
        /// <param name="lang"> culture code (for intance: "en")</param>
        /// <param name="key">the resId e.g. "IDC_EDIT_xyz"</param>
        /// <returns>the mapkey</returns>
        private string buildGlobalKey(string module, string lang, string key)
        {
            return module + sepChar + sepChar + lang + sepChar + key;
        }

        public void loadResources(string excelPath, string module)
        {
            ExcelReader er = new ExcelReader(excelPath);

            fillCultureCodes(er);
            fillLocalizedStrings(module, er);
        }

        public void loadResources(FileInfo fi, string module)
        {
            string excelPath = fi.FullName;
            loadResources(excelPath, module);
        }

        public string getLocalizedString(string module, string lang, string key)
        {
            string mapKey = buildGlobalKey(module, lang, key);

            // A missing key returns the literal "NOT FOUND", not null, so callers cannot tell it
            // apart from a real text with that value.
            string v = "NOT FOUND";

            if (localizedStrings.ContainsKey(mapKey))
            {
                v = localizedStrings[mapKey];
            }

            return v;
        }



        /// <summary>
        /// Get all auValues for one module and one culture 
        /// </summary>
        /// <param name="excelPath">path of the excel file</param>
        /// <param name="isoCode">culture code for instance:"en"</param>
        public void getStrings(string excelPath, string isoCode)
        {
            ExcelReader er = new ExcelReader(excelPath);
            // This replaces the culture list and the whole dictionary. Its keys are plain resource
            // ids, not composite keys, so getLocalizedString will not find them afterwards.
            cultureCodes = new List<string>();
            fillCultureCodes(er);

            localizedStrings = er.GetResList(isoCode);
        }

        /// <summary>
        /// Overload...
        /// Get all auValues for one module and one culture 
        /// </summary>
        /// <param name="fi">the excel file</param>
        /// <param name="isoCode">culture code for instance:"en"</param>
        public void getStrings(FileInfo fi, string isoCode)
        {
            string excelPath = fi.FullName;
            getStrings(excelPath, isoCode);
        }


    }
}
