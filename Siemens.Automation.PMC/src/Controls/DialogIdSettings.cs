/*
 * Maps dialog IDs to their saved states and round-trips them through a string of "id;state"
 * entries joined by '|'. The constructor parses that string, and ToSaveString builds it again from
 * the same entries.
 */
using Siemens.Automation.PMC.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Siemens.Automation.PMC.Controls {
    public class DialogIdSettings {
        private readonly Dictionary<DialogId, DialogState> m_Ids = new Dictionary<DialogId, DialogState>();
        public DialogIdSettings() {
        }
        public DialogIdSettings(string savedString) {
            // Empty entries are skipped. An entry with no state part throws, and a repeated ID
            // throws from Add.
            foreach (var savedPairString in savedString.Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries)) {
                string[] parts = savedPairString.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);
                var id = DialogId.FromSaveString(parts[0]);
                DialogState dialogState;
                // LoadOptions entries are parsed into their own state subclass so that later casts
                // to that type succeed.
                if (id == DialogId.LoadOptions) {
                    dialogState = DialogStateLoadOptions.FromSaveString(parts[1]);
                }
                else {
                    dialogState = DialogState.FromSaveString(parts[1]);
                }

                m_Ids.Add(id, dialogState);
            }
        }

        public bool Contains(DialogId dialogId) {
            return m_Ids.ContainsKey(dialogId);
        }

        /// <summary>
        /// A missing ID yields a fresh default T rather than null.
        /// </summary>
        public T Get<T>(DialogId dialogId) where T : DialogState, new() {
            T dialogState;
            TryGetValue(dialogId, out dialogState);	
            return dialogState;
        }

        public void Reset() {
            m_Ids.Clear();
        }

        public void Set(DialogId dialogId, DialogState dialogState) {
            m_Ids[dialogId] = dialogState;
        }

        public bool TryGetValue<T>(DialogId dialogId, out T dialogState) where T : DialogState, new() {
            DialogState untypedState;
            bool found = m_Ids.TryGetValue(dialogId, out untypedState);
            if (found) {
                // Throws InvalidCastException if the stored state is not a T.
                dialogState = (T) untypedState;
                return found;
            }
            dialogState = new T();
            return found;
        }

        public string ToSaveString() {
            return m_Ids
                .Select(x => x.Key.ToSaveString() + ";" + x.Value.ToSaveString()).ToString("|", null);
        }
    }
}
