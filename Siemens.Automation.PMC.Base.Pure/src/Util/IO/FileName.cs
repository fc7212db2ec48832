/*
 * Builds file names from expressions that contain placeholders. Each placeholder definition from
 * PlaceHolder.GetPlaceHolderList is replaced by its value for the given date. The second variant
 * also adds an extension when the result has none.
 */
using System;
using System.Text;
using System.IO;

namespace Siemens.Automation.PMC.Base.Util.IO
{
	/// <summary>
	/// Summary description for FileName.
	/// </summary>
	public class FileName
	{
		private FileName()
		{
		}

		public static string CreateFromPlaceHoldersExpression(string expresion, DateTime fromDate)
		{
			PlaceHolder placeHolder;
			PlaceHolder[] placeHolderList = PlaceHolder.GetPlaceHolderList();
			for (int i = 0; i < placeHolderList.Length; i++)
			{
				placeHolder = placeHolderList[i];
				// Placeholders are applied in list order, so a later definition also matches text
				// that an earlier replacement inserted.
				expresion = Replace(expresion, placeHolder.Definition, placeHolder.Value(fromDate));
			}
			return expresion;
		}

		public static string CreateFromPlaceHoldersExpressionAddExtension(string expresion, DateTime fromDate, string ext)
		{
			PlaceHolder placeHolder;
			PlaceHolder[] placeHolderList = PlaceHolder.GetPlaceHolderList();
			for (int i = 0; i < placeHolderList.Length; i++)
			{
				placeHolder = placeHolderList[i];
				expresion = Replace(expresion, placeHolder.Definition, placeHolder.Value(fromDate));
			}
			// For example, "report" with ext "txt" becomes "report.txt". A result that already has
			// an extension, or an empty or null ext, leaves the name unchanged.
			if (!Path.HasExtension(expresion) && ext != null && ext != "")
				expresion = Path.ChangeExtension(expresion, ext);
			return expresion;
		}
		private static string Replace(string text, string find, string replace)
		{
			int find_length = find.Length;
			int start1;
			System.Text.StringBuilder res = new System.Text.StringBuilder();
			// Each match is cut from the front of text, so the search resumes after the inserted
			// value. For example, Replace("a%b%", "%", "-") appends "a-" and then "b-", giving
			// "a-b-".
			start1 = text.IndexOf(find);
			while (start1 != -1)
			{
				res.Append(text.Substring(0, start1) + replace);
				text = text.Substring(start1 + find_length);
				start1 = text.IndexOf(find);
			}
			if (text.Length > 0)
				res.Append(text);
			return res.ToString();
		}
	}
}
