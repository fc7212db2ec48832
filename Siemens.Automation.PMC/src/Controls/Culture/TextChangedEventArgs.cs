/*
 * Immutable event data for one text edit under a key and language: it carries the text before and
 * after the edit, plus the LanguageGrid, tab page index and row index where the edit was made, all
 * fixed at construction.
 */
using System;
using Siemens.Automation.PMC.Business;

namespace Siemens.Automation.PMC.Controls.Culture
{
    public class TextChangedEventArgs : EventArgs
    {
        public string Key { get; }
        public Language Language { get; }
        public string OriginalText { get; }
        public string NewText { get; }
        public LanguageGrid LanguageGrid { get; }
        public int TabPageIndex { get; }
        public int RowIndex { get; }
        
        /// <summary>
        /// Arguments are stored as given; none is checked for null or range.
        /// </summary>
        public TextChangedEventArgs(string key, Language language, string originalText, string newText, LanguageGrid languageGrid, int tabPageIndex, int rowIndex)
        {
            Key = key;
            Language = language;
            OriginalText = originalText;
            NewText = newText;
            LanguageGrid = languageGrid;
            TabPageIndex = tabPageIndex;
            RowIndex = rowIndex;
        }
    }
}
