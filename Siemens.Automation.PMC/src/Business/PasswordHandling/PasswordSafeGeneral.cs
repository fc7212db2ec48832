/*
 * Holds the general passwords that may be tried on any device. The list order is the order they
 * are tried in, unless OrderBySuccessfulUseDesc sorts them by last use, newest first. Adding,
 * updating or merging a password removes any existing copy and appends the new value at the end,
 * so no method here creates two entries with the same text. TryMoveUp and TryMoveDown let callers
 * reorder by index, and GetAll never returns empty passwords.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Business.PasswordHandling
{
    /// <summary>
    /// In here we save successfully used passwords. The most recently used is the last entry.
    /// 
    /// As long as it is shown on the GUI, the password must not be changed!
    /// Why? because the order in the GUI would change which has really weird results.
    /// </summary>
    /// <note>No logging is used because PasswordSafe content might be logged in a serious manner.</note>
    public class PasswordSafeGeneral
    {
        /// <summary>
        /// Persistent store
        /// </summary>
        private List<PasswordSafeValue> m_Passwords = new List<PasswordSafeValue>();

        internal int Count
        {
            get
            {
                return m_Passwords.Count;
            }
        }

        internal bool OrderBySuccessfulUseDesc
        {
            get;
            set;
        }

        /// <summary>
        /// The result is a lazy query over the current list. OrderByDescending is stable, so
        /// entries with equal LastUsed keep list order.
        /// </summary>
        internal IEnumerable<PasswordSafeValue> GetAll(bool inLastSuccessfullyUsedOrder = true)
        {
            IEnumerable<PasswordSafeValue> values = m_Passwords.Where(x => Utils.StringExtensions.IsNotNullOrEmpty(x.Password));
            if (inLastSuccessfullyUsedOrder && OrderBySuccessfulUseDesc)
            {
                values = values.OrderByDescending(pwd => pwd.LastUsed);
            }
            return values;
        }

        internal void AddEntry(PasswordSafeValue pSafeValue)
        {
            // An imported value replaces a present one only if it was used strictly later; the
            // replacement takes the imported Name, while a new entry gets an empty one.
            PasswordSafeValue current = m_Passwords.FirstOrDefault(x => x.Password == pSafeValue.Password);
            if (current == null)
            {
                m_Passwords.Add(new PasswordSafeValue("", pSafeValue.Password, pSafeValue.LastChanged, pSafeValue.LastUsed));
            }
            else
            {
                if (current.LastUsed < pSafeValue.LastUsed)
                {
                    m_Passwords.RemoveAll(x => x.Password == pSafeValue.Password);
                    m_Passwords.Add(new PasswordSafeValue(pSafeValue.Name, pSafeValue.Password, pSafeValue.LastChanged, pSafeValue.LastUsed));
                }
            }
        }

        internal void AddOrUpdate(string password)
        {
            AddOrUpdate(password, DateTime.Now);
        }

        /// <summary>
        /// An existing entry keeps its Name, gets both timestamps set to lastUsed and moves to the
        /// end. A new entry gets LastChanged set to now.
        /// </summary>
        internal void AddOrUpdate(string password, DateTime lastUsed)
        {
            var currentPassword = m_Passwords.FirstOrDefault(x => x.Password == password);
            if (currentPassword == null)
            {
                m_Passwords.Add(new PasswordSafeValue("", password, System.DateTime.Now, lastUsed));
            }
            else
            {
                m_Passwords.RemoveAll(x => x.Password == password);
                m_Passwords.Add(new PasswordSafeValue(currentPassword.Name, currentPassword.Password, lastUsed, lastUsed));
            }
        }

        /// <summary>
        /// Does nothing for an unknown password; a known one moves to the end with both timestamps
        /// set to now.
        /// </summary>
        internal void Update(string password)
        {
            var currentPassword = m_Passwords.FirstOrDefault(x => x.Password == password);
            if (currentPassword != null)
            {
                m_Passwords.RemoveAll(x => x.Password == password);
                m_Passwords.Add(new PasswordSafeValue(currentPassword.Name, currentPassword.Password, System.DateTime.Now, System.DateTime.Now));
            }
        }

        internal void Reset(string password)
        {
            m_Passwords.RemoveAll(x => x.Password == password);
        }

        internal void ResetAll()
        {
            m_Passwords = new List<PasswordSafeValue>();
        }

        /// <summary>
        /// indexes must be ascending, and only the first one is range-checked. Swapping in order
        /// moves a block up together: {1,2} on [A,B,C] gives [B,C,A]. An empty array throws
        /// InvalidOperationException from First.
        /// </summary>
        internal bool TryMoveUp(int[] indexes)
        {
            if (indexes.First() > 0)
            {
                foreach (int index in indexes)
                {
                    PasswordSafeValue tmp = m_Passwords[index];
                    m_Passwords[index] = m_Passwords[index - 1];
                    m_Passwords[index - 1] = tmp;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Swaps from the last index backwards so a block moves down together, and only the last
        /// index is range-checked. For example, {0,1} on [A,B,C] gives [C,A,B].
        /// </summary>
        internal bool TryMoveDown(int[] indexes)
        {
            if (indexes.Last() < m_Passwords.Count - 1)
            {
                foreach (int index in indexes.Reverse())
                {
                    PasswordSafeValue tmp = m_Passwords[index];
                    m_Passwords[index] = m_Passwords[index + 1];
                    m_Passwords[index + 1] = tmp;
                }
                return true;
            }
            return false;
        }
    }
}
