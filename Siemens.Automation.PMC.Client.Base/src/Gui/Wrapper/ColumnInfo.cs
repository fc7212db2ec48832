/*
 * Holds the settings for one column: edit type, visibility, input mask, an optional value list or
 * enum type, caption, field-chooser visibility, maximum size, password flag and whether it may be
 * removed. Each public constructor chains to the private one for defaults and then sets the edit
 * type, plus a value list or an enum type and visibility where given. Edit type, value list and
 * enum type are fixed after construction; the other settings have setters. No constructor sets
 * both a value list and an enum type.
 */
using System.Collections.Generic;
using System;

namespace Siemens.Automation.PMC.Client.Base.Gui.Wrapper {
    public class ColumnInfo {
        #region fields
        private ColumnEditType columnEditType;
        private bool visible;
        private string inputMask = String.Empty;
        /// <summary>
        /// Null unless a constructor that takes a value list is used.
        /// </summary>
        private Dictionary<object, string> valueList;
        /// <summary>
        /// Null unless a constructor that takes an enum type is used.
        /// </summary>
        private Type enumType;
        private string caption;
        private bool showInFieldChooser;
        private int maxColumnSize;
        private bool isPassword;
        private bool allowRemove;
        #endregion

        #region constructors
        /// <summary>
        /// Defaults: visible, Default edit type, empty caption, shown in the field chooser, size 0,
        /// not a password and removable. The input mask starts empty from its field initializer.
        /// </summary>
        private ColumnInfo() {
            this.visible = true;
            this.columnEditType = ColumnEditType.Default;
            this.caption = String.Empty;
            this.showInFieldChooser = true;
            this.maxColumnSize = 0;
            this.isPassword = false;
            this.allowRemove = true;
        }

        public ColumnInfo(ColumnEditType editType)
            : this() {
            this.columnEditType = editType;
        }

        /// <summary>
        /// The dictionary is stored by reference, so later changes by the caller show through
        /// ValueList.
        /// </summary>
        public ColumnInfo(ColumnEditType editType, Dictionary<object, string> valueList)
            : this() {
            this.columnEditType = editType;
            this.valueList = valueList;
        }

        public ColumnInfo(bool visible)
            : this() {
            this.visible = visible;
        }

        public ColumnInfo(ColumnEditType editType, bool visible)
            : this() {
            this.columnEditType = editType;
            this.visible = visible;
        }

        public ColumnInfo(ColumnEditType editType, Dictionary<object, string> valueList, bool visible)
            : this() {
            this.columnEditType = editType;
            this.valueList = valueList;
            this.visible = visible;
        }

        public ColumnInfo(ColumnEditType editType, System.Type enumType)
            : this() {
            this.columnEditType = editType;
            this.enumType = enumType;
        }

        /// <summary>
        /// Sets the same three values as the constructor above, with an enum type in place of the
        /// value list.
        /// </summary>
        public ColumnInfo(ColumnEditType editType, System.Type enumType, bool visible)
            : this() {
            this.columnEditType = editType;
            this.visible = visible;
            this.enumType = enumType;
        }
        #endregion

        #region properties
        public ColumnEditType ColumnEditType {
            get {
                return columnEditType;
            }
        }

        public Dictionary<object, string> ValueList {
            get {
                // Returns the stored instance itself, so callers can change the entries held here.
                return valueList;
            }
        }

        public bool Visible {
            get {
                return visible;
            }
            set {
                visible = value;
            }
        }

        public System.Type EnumType {
            get {
                return enumType;
            }
        }


        public string InputMask {
            get {
                return inputMask;
            }
            set {
                inputMask = value;
            }
        }

        public string Caption {
            get {
                return caption;
            }
            set {
                caption = value;
            }
        }

        public bool ShowInFieldChooser {
            get {
                return showInFieldChooser;
            }
            set {
                showInFieldChooser = value;
            }
        }

        public bool IsPassword {
            get {
                return isPassword;
            }
            set {
                isPassword = value;
            }
        }

        /// <summary>
        /// The property name differs from its field but reads and writes maxColumnSize.
        /// </summary>
        public int MaxColumnsSize {
            get {
                return maxColumnSize;
            }
            set {
                maxColumnSize = value;
            }
        }

        public bool AllowRemove {
            get {
                return allowRemove;
            }
            set {
                allowRemove = value;
            }
        }
        #endregion

    }
}
