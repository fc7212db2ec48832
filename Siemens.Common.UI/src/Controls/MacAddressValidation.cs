/*
 * Accepts a MAC address written as six two-digit hex groups separated by hyphens or dots, in
 * either letter case, and otherwise returns a localized invalid-address message. CheckMacAddress
 * turns dots into hyphens first, so mixed separators pass as well.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Siemens.Common.Localization;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// Mac address validator for the Text property of a ValidatedTextBox
    /// </summary>
    public class MacAddressValidation : TextValidation
    {
        public override bool Validate(string text, out string errorText)
        { 
            if (CheckMacAddress(text))
            {
                errorText = "";
                return true; 
            }
            errorText = LocalizationManager.GetString("TEXT_CPADDRESSIE_INVALIDMACADDRESS");
            return false;                        
        }

        /// <summary>
        /// Example: "00.1A-2b-3C-4d-5E" becomes "00-1A-2b-3C-4d-5E", which has 17 characters and
        /// six groups of two hex digits, so it passes. "00:1A:2B:3C:4D:5E" also has 17 characters
        /// but splits into a single group and fails.
        /// </summary>
        private bool CheckMacAddress(string address) 
        {
            //Replace . with -
            address= address.Replace(".", "-");
            //check length
            if (address.Length != 17)
            {
                return false;
            }
            //check segmentation
            string[] block = address.Split('-');
            // Seventeen characters can still hold the wrong grouping. "001-A-B3-C4-D5-E6" has 17
            // characters and splits into six groups, but its first group has three characters,
            // which the per-group length check catches.
            if (block.Length != 6)
            {
                return false;
            }
            //Check character
            for (int i = 0; i < 6; i++)
            { 
                //check block length 
                if (block[i].Length != 2)
                {
                    return false;
                }
                // After lowering the case, the loop only needs to test the a to f range for
                // letters.
                block[i] = block[i].ToLower();
                for (int j = 0; j < 2; j++)
                {
                    //check Hex char
                    if ((block[i][j] < '0' || block[i][j] > '9')
                    &&  (block[i][j] < 'a' || block[i][j] > 'f'))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
