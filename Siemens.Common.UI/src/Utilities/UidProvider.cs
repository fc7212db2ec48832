/*
 * Holds named Uid templates and resolves them against a shared Self value. Reading the indexer
 * with a name replaces each "{SELF}" in that template with Self. Changing Self therefore
 * re-derives every Uid, and bindings learn of it through the "Item[]" notification.
 */
using System.Collections.Generic;

namespace Siemens.Common.UI.Utilities
{
    public class UidProvider : Notifier
    {
        private Dictionary<string, string> m_UidTemplates;
        private string m_Self;

        public UidProvider()
            : base()
        {
            m_Self = string.Empty;
            m_UidTemplates = new Dictionary<string,string>();
        }

        /// <summary>
        /// Adding an existing name overwrites its template; registering raises no change
        /// notification, so bound values refresh only when Self changes.
        /// </summary>
        public void RegisterItem(string name, string template)
        {
            if (m_UidTemplates.ContainsKey(name))
            {
                m_UidTemplates[name] = template;
            }
            else
            {
                m_UidTemplates.Add(name, template);
            }
        }

        public string this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return string.Empty;
                if (!m_UidTemplates.ContainsKey(name)) return string.Empty;
                string template = m_UidTemplates[name];
                // For the template "BTN_{SELF}_OK" and Self "Dialog", the result is
                // "BTN_Dialog_OK"; unknown or empty names yield an empty string.
                string value = template.Replace("{SELF}", m_Self);

                return value;
            }
        }

        public string Self
        {
            get
            {
                return m_Self;
            }
            set
            {
                if (m_Self != value)
                {
                    m_Self = value;
                    OnPropertyChanged("Self");
                    OnPropertyChanged("Item[]");
                }
            }
        }      
    }
}
