/*
 * Collects parse messages, each as a severity paired with a function that builds the text later.
 * Formatting is deferred until a caller invokes the generator, so captured values and resource
 * strings are read at display time. The HasError, HasWarning and HasInformation flags each scan
 * the whole list on every access. An empty collection therefore reports false for all three.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.SimarisImport
{
    internal class ParseFeedbackCollection
    {
        internal bool HasError { get { return m_LogItems.Any(x => x.Severity == Severity.Error); } }
        internal bool HasWarning { get { return m_LogItems.Any(x => x.Severity == Severity.Warning); } }
        internal bool HasInformation { get { return m_LogItems.Any(x => x.Severity == Severity.Information); } }

        internal IEnumerable<ParseFeedbackItem> MessageGenerators { get { return m_LogItems; } }

        /// <summary>
        /// Entries keep insertion order, and duplicates are kept as separate entries.
        /// </summary>
        private readonly List<ParseFeedbackItem> m_LogItems = new List<ParseFeedbackItem>();

        internal enum Severity { Warning, Error, Information }

        internal class ParseFeedbackItem
        {        
            public Func<string> MessageGenerator { get; private set; }

            public Severity Severity { get; private set; }

            public ParseFeedbackItem(Func<string> messageGenerator, Severity severity)
            {
                MessageGenerator = messageGenerator;
                Severity = severity;
            }
        }

        /// <summary>
        /// Stores the generator as given, without invoking it.
        /// </summary>
        internal void Add(Func<string> messageGenerator, Severity severity)
        {
            m_LogItems.Add(new ParseFeedbackItem(messageGenerator, severity));
        }


        public IEnumerable<Func<string>> GetMessageGenerators(Severity error)
        {
            return m_LogItems.Where(x => x.Severity == Severity.Error).Select(x => x.MessageGenerator);
        }
    }
}
