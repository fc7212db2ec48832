using System;
using System.Windows;

namespace Siemens.Common.UI
{
    public class HelperTool
    {
        /// <summary>
        /// Null gives an empty string. A title ending in "]" that has a colon is cut at the first
        /// colon: "App [Proj:Part]" gives "App [Proj]".
        /// </summary>
        public String ShrinkMainTitle(String mainTitle)
        {
            String shrunkTitle = mainTitle ?? String.Empty;

            if (mainTitle != null && mainTitle.EndsWith("]") && mainTitle.Contains(":"))
            {
                // Extract the substring of interest from the parent title
                // If an exception occurs simply use the main window's title
                try
                {
                    // Split the string at the ':' character - this is the divider
                    String[] arrayMainTitle = mainTitle.Split(':');

                    // Reconstruct the string from the first member of the split string array
                    shrunkTitle = arrayMainTitle[0]
        // Append closing bracket ']'
                                  + "]";
                }
                catch
                {
                    // Falls back to the main window's title, which means
                    // Application.Current.MainWindow must be set.
                    shrunkTitle = Application.Current.MainWindow.Title;
                }
            }
            return shrunkTitle;
        }
    }
}
