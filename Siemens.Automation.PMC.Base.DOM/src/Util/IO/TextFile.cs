/*
 * Static helpers that append one line to a text file, read a file's lines into an array, or delete
 * a file if present; each call opens and closes its own stream.
 */
using System.Collections;
using System.IO;

namespace Siemens.Automation.PMC.Base.Util.IO
{
	public class TextFile
	{
		public static void WriteLine(string fileName, string append)
		{
			StreamWriter sw = null;
			if(!File.Exists(fileName))
			{
				sw = File.CreateText(fileName);
				sw.Close();
			}

			sw = File.AppendText(fileName);
			sw.WriteLine(append);
			sw.Close();
		}

		public static object[] ReadLines(string fileName)
		{
			ArrayList lines = new ArrayList();
			StreamReader sr = File.OpenText(fileName);
			string append = sr.ReadLine();
			while(append != null)
			{
				lines.Add(append);
				append = sr.ReadLine();
			}
			sr.Close();

			// Each element is a string typed as object, and an empty file gives an empty array.
			return lines.ToArray();
		}

		public static void DeleteFile(string fileName)
		{
			if(File.Exists(fileName))
				File.Delete(fileName);
		}
	}
}
