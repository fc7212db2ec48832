using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Siemens.Automation.PMC.Utils.Logging;

namespace Siemens.Automation.PMC.Utils.Logging.Log4NetExt {
	/// <summary>
	/// Parser for Log4Net configurations
	/// Syntax copied mostly from Log4Net's PatternString realization.
	/// 
	/// Uses symbol from {AppDataPathSymbolProcessor} and {AssemblySymbolProcessor}
	/// 
	/// Source: http://stackoverflow.com/questions/15692980/custom-log4net-configoption-example
	/// </summary>
	class ConfigOptionParser {
		internal ConfigOptionParser() {
			symbols = new Hashtable(2) {
				{ AppDataPathSymbolProcessor.Symbol, typeof(AppDataPathSymbolProcessor) },
				{ AssemblySymbolProcessor.Symbol, typeof(AssemblySymbolProcessor) },
			};
		}

		/// <summary>
		/// Replaces each known %Symbol{option} with a "{n}" placeholder and the matching processor,
		/// then formats once so each processor's ToString supplies the value. Example:
		/// "%AppDataPath{User}\\x" becomes "{0}\\x".
		/// </summary>
		internal string Parse(string source) {
			StringBuilder formatted = new StringBuilder();
			List<ISymbolProcessor> processorList = new List<ISymbolProcessor>();
			string[] symbolNames = this.BuildCache();

			int pos = 0, processorCount = 0;

			while (pos < source.Length) {
				int confSymbolPos = source.IndexOf(ESCAPE_CHAR, pos);
				// A lone trailing '%' is copied literally.
				if (confSymbolPos < 0 || confSymbolPos == source.Length - 1) {
					AppendEscaped(formatted, source, pos, source.Length - pos);
					pos = source.Length;
					break;
				}

				AppendEscaped(formatted, source, pos, confSymbolPos - pos);

				// "%%" collapses to one literal '%'.
				if (source[confSymbolPos + 1] == ESCAPE_CHAR) {
					// We have a %% -> https://logging.apache.org/log4net/release/manual/configuration.html
					formatted.Append(ESCAPE_CHAR);
					pos = confSymbolPos + 2;
					continue;
				}

				confSymbolPos++; // Skip % character
				int remain = source.Length - confSymbolPos; // Remaining chars
				bool matched = false;

				// Names are tried longest first so a longer symbol wins over a shorter one sharing
				// its prefix.
				foreach (string name in symbolNames) {
					int end = name.Length;
					if (end <= remain) {
						// Symbol names are case sensitive.
						if (string.Compare(source, confSymbolPos, name, 0, end, false, CultureInfo.InvariantCulture) == 0) {
							confSymbolPos += end;
							string option = null;

							// Extract any option
							if (confSymbolPos < source.Length && source[confSymbolPos] == '{') {
								confSymbolPos++; // Skip { character
								int endOption = source.IndexOf('}', confSymbolPos);
								// Without a closing brace no option is taken and the '{' stays in
								// the output as literal text.
								if (endOption >= 0) {
									option = source.Substring(confSymbolPos, endOption - confSymbolPos);
									confSymbolPos = endOption + 1;
								}
							}


							ISymbolProcessor symbolProcessor = null;

							try {
								symbolProcessor = (ISymbolProcessor)Activator.CreateInstance((Type)symbols[name]);
							} catch (Exception) { }

							if (symbolProcessor != null) {
								symbolProcessor.Option = (option) ?? string.Empty;
								processorList.Add(symbolProcessor);
								formatted.Append('{');
								formatted.Append(processorCount);
								formatted.Append('}');
								processorCount++;
							} else {
								// If the processor cannot be created, the consumed source text
								// from pos onward is copied instead.
								AppendEscaped(formatted, source, pos, confSymbolPos - pos - 1);
							}
							pos = confSymbolPos;
							matched = true;
							break;
						}
					}
				}

				// Unknown names keep the '%' and resume right after it, so the name itself is
				// copied as plain text on the next pass.
				if (!matched) {
					formatted.Append(ESCAPE_CHAR);
					pos = confSymbolPos;
				}
			}

			using (StringWriter writer = new StringWriter()) {
				// Literal braces in the source are doubled when copied, so only the placeholders
				// are expanded by this composite formatting.
				writer.Write(formatted.ToString(), processorList.ToArray());
				return writer.GetStringBuilder().ToString();
			}
		}

		/// <summary>
		/// Builds a cache of the symbol tokens ordered by token length
		/// </summary>
		/// <returns></returns>
		private string[] BuildCache() {
			string[] tokens = new string[symbols.Keys.Count];
			symbols.Keys.CopyTo(tokens, 0);

			Array.Sort(tokens, 0, tokens.Length, StringLengthComparer.Instance);

			return tokens;
		}

		/// <summary>
		/// Comparer used to sort by string length
		/// </summary>
		/// <remarks>
		/// Compares strings by length, longest first
		/// </remarks>
		private sealed class StringLengthComparer : IComparer {
			private StringLengthComparer() { }

			public static readonly StringLengthComparer Instance = new StringLengthComparer();

			/// <summary>
			/// Nulls sort last; otherwise longer strings come first.
			/// </summary>
			public int Compare(object x, object y) {
				string xStr = x as string;
				string yStr = y as string;

				if (xStr == null && yStr == null)
					return 0;
				else if (xStr == null)
					return 1;
				else if (yStr == null)
					return -1;

				return yStr.Length.CompareTo(xStr.Length);
			}
		}

		/// <summary>
		/// Appends a part of the source with braces doubled for composite formatting
		/// </summary>
		private static void AppendEscaped(StringBuilder sb, string s, int start, int count) {
			sb.Append(s.Substring(start, count).Replace("{", "{{").Replace("}", "}}"));
		}

		private const char ESCAPE_CHAR = '%';
		private readonly Hashtable symbols;
	}
}
