/*
 * Keeps one password per device, keyed by trimmed order number (Mlfb) and serial number, together
 * with when it last changed and was last used. AddOrUpdate inserts or replaces, Update touches
 * only existing keys, and AddEntry merges an imported entry, keeping whichever changed later.
 * Reset leaves an empty value under the key, which Get returns as an empty password and GetAll
 * skips. PasswordSafeEntry pairs a key with its value for listing and merging, and
 * PasswordSafeValue holds a password with its timestamps.
 */
using Siemens.Automation.PMC.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    /// <summary>
    /// For each key ("Mlfb:SN") the password "stays".
    /// No matter how often it has been successfully used.
    /// </summary>
    /// <note>No logging is used because PasswordSafe content might be logged in a serious manner.</note>
    public class PasswordSafeDeviceSpecific
    {
        /// <summary>
        /// Persistent store
        /// </summary>
        private Dictionary<PasswordSafeKey, PasswordSafeValue> m_Passwords = new Dictionary<PasswordSafeKey, PasswordSafeValue>();

        internal int Count
        {
            get
            {
                return m_Passwords.Count;
            }
        }

        /// <summary>
        /// Get password
        /// </summary>
        internal string Get(string mlfb, string sn)
        {
            PasswordSafeValue passwordValue;
            // An unknown key and a reset key both give an empty string, so callers cannot tell
            // them apart.
            if (m_Passwords.TryGetValue(GetKey(mlfb, sn), out passwordValue))
            {
                return passwordValue.Password;
            }
            return "";
        }

        /// <summary>
        /// does not sort
        /// </summary>
        /// <note>No logging is used because PasswordSafe content might be logged in a serious manner.</note>
        internal IEnumerable<PasswordSafeEntry> GetAll()
        {
            // Entries with an empty password, as left by Reset, are omitted, so they are neither
            // exported nor merged.
            return m_Passwords.Where(x => x.Value.Password.IsNotNullOrEmpty()).Select(x => new PasswordSafeEntry(x.Key, x.Value));
        }

        internal void AddOrUpdate(string mlfb, string sn, string password)
        {
            PasswordSafeKey key = GetKey(mlfb, sn);
            PasswordSafeValue bla;
            // Storing the same password again keeps LastChanged and only refreshes LastUsed; a
            // different password sets both to now. Name is always empty.
            if (m_Passwords.TryGetValue(key, out bla) && bla.Password == password)
            {
                m_Passwords[key] = new PasswordSafeValue("", password, bla.LastChanged, System.DateTime.Now);
            }
            else
            {
                m_Passwords[key] = new PasswordSafeValue("", password, System.DateTime.Now, System.DateTime.Now);
            }
        }

        /// <summary>
        /// Unlike AddOrUpdate, a missing key is ignored, so this never creates an entry.
        /// </summary>
        internal void Update(string mlfb, string sn, string password)
        {
            PasswordSafeKey key = GetKey(mlfb, sn);
            PasswordSafeValue bla;
            if (m_Passwords.TryGetValue(key, out bla))
            {
                if (bla.Password == password)
                {
                    m_Passwords[key] = new PasswordSafeValue("", password, bla.LastChanged, System.DateTime.Now);
                }
                else
                {
                    m_Passwords[key] = new PasswordSafeValue("", password, System.DateTime.Now, System.DateTime.Now);
                }
            }
        }

        internal void AddEntry(PasswordSafeEntry pValue)
        {
            PasswordSafeKey key = pValue.Key;
            PasswordSafeValue bla;
            if (m_Passwords.TryGetValue(key, out bla))
            {
                // Only a strictly later LastChanged replaces the entry; on a tie the existing
                // entry stays.
                if (bla.LastChanged < pValue.Value.LastChanged)
                {
                    m_Passwords[key] = new PasswordSafeValue("", pValue.Value.Password, pValue.Value.LastChanged, pValue.Value.LastUsed);
                }
            }
            else
            {
                m_Passwords[key] = new PasswordSafeValue("", pValue.Value.Password, pValue.Value.LastChanged, pValue.Value.LastUsed);
            }
        }

        internal void Reset(string mlfb, string sn)
        {
            m_Passwords[GetKey(mlfb, sn)] = PasswordSafeValue.Empty;
        }

        internal void ResetAll()
        {
            m_Passwords = new Dictionary<PasswordSafeKey, PasswordSafeValue>();
        }

        private static PasswordSafeKey GetKey(string mlfb, string sn)
        {
            // Both parts are trimmed, so ' 123 ' and '123' build keys from equal strings. A null
            // mlfb or sn throws NullReferenceException.
            return new PasswordSafeKey(mlfb.Trim(), sn.Trim());
        }
    }

    public class PasswordSafeEntry
    {
        public PasswordSafeKey Key { get; private set; }

        public PasswordSafeValue Value { get; private set; }

        public PasswordSafeEntry(PasswordSafeKey key, PasswordSafeValue value)
        {
            this.Key = key;
            this.Value = value;
        }

    }

    public class PasswordSafeValue
    {
        public string Name { get; private set; }

        public string Password { get; private set; }

        public System.DateTime LastChanged { get; private set; }

        public System.DateTime LastUsed { get; private set; }

        /// <summary>
        /// Stored by Reset; its empty password makes Get return an empty string and GetAll skip the
        /// key.
        /// </summary>
        public static PasswordSafeValue Empty { get; } = new PasswordSafeValue("", "", default(System.DateTime), default(System.DateTime));

        public PasswordSafeValue(string name, string password, System.DateTime lastChanged, System.DateTime lastUsed)
        {
            Name = name;
            Password = password;
            LastChanged = lastChanged;
            LastUsed = lastUsed;
        }

    }
}
