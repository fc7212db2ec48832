/*
 * Maps a text category to the maxLength written for each entry, where -1 means no limit.
 */
using System;
using System.Security.Cryptography;
using System.Xml;
using Siemens.Automation.LORRETOR.Utils;

namespace Siemens.Automation.LORRETOR.LanguageExtractor
{
    internal static class LanguageCategoryExtensions
    {
        internal static int GetMaxLength(this LanguageCategory category, string moduleName, string value)
        {
            //no length setting for SetupWix, WiX produces just a warning and truncates the string in installer
            if (moduleName == "SetupWix")
            {
                return -1;
            }

            // 0 marks a category with no case below, which the check after the switch turns into
            // an exception.
            var maxLength = 0;

            switch (category)
            {
                case LanguageCategory.Texts:
                    maxLength = 100;
                    break;

                case LanguageCategory.Descriptions:
                    maxLength = -1;
                    break;

                case LanguageCategory.Messages:
                    maxLength = 400;
                    break;

                case LanguageCategory.MessageDetails:
                    maxLength = -1;
                    break;

                case LanguageCategory.DropDowns:
                    maxLength = 30;
                    break;

                case LanguageCategory.Events:
                    maxLength = 400;
                    break;

                case LanguageCategory.Cockpits:
                    maxLength = 30;
                    break;
            }

            if (maxLength == 0)
                throw new ArgumentOutOfRangeException("category", category, "Unknown value");

            // if string length exceeds -> no restriction
            if (value.Length > maxLength)
                maxLength = -1;

            // A value already longer than its limit gets -1 rather than a limit it breaks, e.g. a
            // 120-character Texts value gets -1 instead of 100. Descriptions and MessageDetails
            // stay -1, because any length exceeds -1.
            return maxLength;
        }
        private static readonly IXmlNamespaceResolver m_Ns = Utils.XML.GetResolver("xs", "http://www.w3.org/2001/XMLSchema", "pcfg", "http://www.vendor.example/powerconfig/2014/LanguageFile");
    }
}
