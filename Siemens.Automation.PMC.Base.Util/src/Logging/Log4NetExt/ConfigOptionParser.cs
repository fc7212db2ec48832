using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Siemens.Automation.PMC.Base.Util.Logging.Log4NetExt
{
	/// <remarks>
	/// Simple class providing basic support for multi-symbol substitution in 
	/// formats where special characters are predominantly formed out of non-alphanumerics.
	/// </remarks>
    internal class ConfigOptionParser
	{
        /// <summary>
        /// Starts a symbol; a doubled %% stands for one literal %.
        /// </summary>
        static readonly char ESCAPE_CHAR = '%';

        /// <summary>
        /// Available symbols
        /// </summary>
        Hashtable symbols;

		/// <summary>
		/// Ctor. Initializes parser with predefined symbol-to-processor mappings.
		/// </summary>
		internal ConfigOptionParser()
		{
            // Maps each symbol name, without its leading %, to the processor type that Parse
            // creates for every occurrence of that name.
            symbols = new Hashtable(2);

			// Hashtable.Add throws on a duplicate key, so symbol names must be unique. The mapped
			// type needs a public parameterless constructor and must implement ISymbolProcessor,
			// or no processor can be created for it.
			symbols.Add( AppDataPathSymbolProcessor.Symbol, typeof( AppDataPathSymbolProcessor ) );
		}

        /// <summary>
        /// Parses the string, looking for symbol tokens. Symbols (if found) are replaced by their values. 
        /// </summary>
        /// <remarks>
        /// The parser maintains an index to the location where the string is being parsed, and starts to 
        /// extract character sequences that form possible symbols. The longest possible symbols are checked first.
        /// </remarks>
        /// <param name="source">The input string.</param>
        /// <returns>A resulting string where all found symbols are replaced by their values.</returns>
        internal string Parse(string source)
        {
            // StringBuilder used to create modified source text
            StringBuilder sbModifiedSource = new StringBuilder();
            // list of generated (and initialized) processors
            List<ISymbolProcessor> processors = new List<ISymbolProcessor>();

            StringReader sourceReader = new StringReader(source);

            // Longest keys come first, so a symbol whose name begins with a shorter symbol's name
            // is not matched as the shorter one.
            string[] keyCache = BuildCache();

            int lastPos = 0;
            int curPos = -1;
            // Next placeholder index. It always equals processors.Count, so {n} in the builder
            // refers to processors[n].
            int substCharacters = 0;

            // as long as there is text left to parse...
            while (lastPos < source.Length)
            {
                // search for the next % in the input string
                curPos = source.IndexOf(ESCAPE_CHAR, lastPos);

                // no further % or % is last char in the string
                if (curPos < 0 || curPos == source.Length - 1)
                {
                    // copy the remaining text unchanged
                    sbModifiedSource.Append(source.Substring(lastPos, source.Length - lastPos).Replace("{", "{{").Replace("}", "}}"));
                    lastPos = source.Length;
                }
                else
                {
                    // add chars between the end of the last symbol (%) and this one to the result
                    sbModifiedSource.Append(source.Substring(lastPos, curPos - lastPos).Replace("{", "{{").Replace("}", "}}"));

                    // skip if % is followed by %
                    if (source[curPos + 1] == ESCAPE_CHAR)
                    {
                        // %% yields a single %, so "50%%" becomes "50%"; scanning resumes after
                        // the second %.
                        sbModifiedSource.Append(ESCAPE_CHAR);
                        lastPos = curPos + 2;
                    }
                    else
                    {
                        // curPos now points at the first character after the %, where a symbol
                        // name would start.
                        curPos++;

                        int remainingLength = source.Length - curPos;

                        // Keys longer than the text left after the % are skipped, so a symbol cut
                        // off at the end of the string stays plain text.
                        bool symbolFound = false;

                        // possible symbols
                        foreach (string key in keyCache)
                        {
                            // if the key is longer than the remaining chars, the symbol is not found
                            if (key.Length <= remainingLength)
                            {
                                // if the text at the found index is this key
                                // curIndex is on the first symbol (next to %)
                                if (String.Compare(source, curPos, key, 0, key.Length, false, CultureInfo.InvariantCulture) == 0)
                                {
                                    // The comparison is case-sensitive, so "%appdatapath" is not
                                    // recognized as a symbol.
                                    symbolFound = true;

                                    // move to the first character after the symbol
                                    curPos = curPos + key.Length;

                                    // Stays null unless a brace pair with a closing brace directly
                                    // follows the symbol name.
                                    string option = null;

                                    // check if next char is a '{'
                                    if (curPos < source.Length)
                                    {
                                        // An option follows the name in braces:
                                        // "%AppDataPath{user}" gives option "user", and parsing
                                        // resumes after the "}".
                                        if (source[curPos] == '{')
                                        {
                                            // move to first char after '{'
                                            curPos = curPos + 1;

                                            // search closing '}' char
                                            int closingBrace = source.IndexOf('}', curPos);
                                            if (closingBrace >= 0)
                                            {
                                                // option without brackets
                                                option = source.Substring(curPos, closingBrace - curPos);
                                                // move after the closing brace
                                                curPos = closingBrace + 1;
                                            }
                                        }
                                    }

                                    ISymbolProcessor processor = null;

                                    // create an instance and initialize it
                                    try
                                    {
                                        // A new processor is created for each occurrence, so
                                        // occurrences with different options resolve
                                        // independently. A failure to create or cast the processor
                                        // leaves it null.
                                        processor = (ISymbolProcessor)Activator.CreateInstance((Type)symbols[key]);
                                    }
                                    catch (Exception)
                                    {
                                    }

                                    if (processor != null)
                                    {
                                        // Without an option the processor gets an empty string,
                                        // never null, so it falls back to its default.
                                        if (option != null)
                                        {
                                            processor.Option = option;
                                        }
                                        else
                                        {
                                            processor.Option = string.Empty;
                                        }

                                        // add the processor to the list
                                        processors.Add(processor);

                                        // write the index placeholder to the string builder
                                        sbModifiedSource.Append("{" + substCharacters + "}");

                                        substCharacters++;
                                    }
                                    else
                                    {
                                        // restore the % sign
                                        sbModifiedSource.Append(source.Substring(lastPos, curPos - lastPos - 1).Replace("{", "{{").Replace("}", "}}"));
                                    }

                                    // set lastPos to point on the first char after the symbol
                                    lastPos = curPos;

                                    // break out of the inner loop
                                    break;
                                }
                            }
                        }

                        // keep a % that starts no known symbol and go on after it
                        if (!symbolFound)
                        {
                            // An unknown name keeps its %, and scanning resumes right after the %,
                            // so "%Temp" stays "%Temp".
                            sbModifiedSource.Append(ESCAPE_CHAR);
                            lastPos = curPos;
                        }
                    }
                }
            }

            StringWriter sw = new StringWriter();
            // Each {n} is replaced by processors[n].ToString(), so folder paths are resolved only
            // here, after every option has been assigned.
            sw.Write(sbModifiedSource.ToString(), processors.ToArray());

            return sw.GetStringBuilder().ToString();
        }

        /// <summary>
        /// Creates the cache of available symbols, keeping them sorted 
        /// by length, longest first so that they are searched correctly.
        /// </summary>
        /// <returns>The sorted array of keys</returns>
        private string[] BuildCache()
        {
            string[] keyCache = new string[symbols.Keys.Count];
            symbols.Keys.CopyTo(keyCache, 0);
            // Keys "AB", "ABCD" and "A" sort to "ABCD", "AB", "A". Keys of equal length have no
            // fixed order.
            Array.Sort(keyCache, 0, keyCache.Length, StringLengthComparer.Instance);

            return keyCache;
        }

        /// <summary>
        /// A string length-based comparer. Compares strings by their length and orders the 
        /// longest strings before the shorter strings.
        /// </summary>
        private sealed class StringLengthComparer : IComparer
        {
            public static readonly StringLengthComparer Instance = new StringLengthComparer();

            private StringLengthComparer()
            {
            }

            /// <summary>
            /// Orders longest first and nulls last. For x = "AB" and y = "ABCD", 4.CompareTo(2) is
            /// 1, so x goes after y.
            /// </summary>
            public int Compare(object x, object y)
            {
                string sx = x as string;
                string sy = y as string;

                if (sx == null && sy == null)
                {
                    return 0;
                }

                if (sx == null)
                {
                    return 1;
                }

                if (sy == null)
                {
                    return -1;
                }

                return sy.Length.CompareTo(sx.Length);
            }
        }
	}
}
