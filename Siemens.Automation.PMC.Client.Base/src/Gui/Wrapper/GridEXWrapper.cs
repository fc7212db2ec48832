using Janus.Windows.GridEX;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Siemens.Automation.PMC.Client.Base.Gui.Wrapper {

    /// <summary>
    /// This wrapper class is to build up manually a GridEX component.
    /// If you want to build up a grid you have to initiate an instance of this class
    /// and to use one of its fill functions to add data and to display a grid.
    /// Changes could be saved by using the method updateValue().
    /// </summary>
    public class GridEXWrapper {

        #region Variables

        /// <summary>
        /// The GridEXWrapper is a wrapper around two objects:
        /// <list type="table">
        ///     <item>
        ///         <term>The GridEX component, which is a graphic component.</term>
        ///     </item>
        ///     <item>
        ///         <term>The DataTable, which is connect with GridEX and are the source in this class for its data.</term>
        ///     </item>
        /// </list>
        /// </summary>
        private GridEX grid = null;
        /// <summary>
        /// This is kept only when a fill reaches the grid binding; the cell-change handler reads
        /// columns from it.
        /// </summary>
        private DataTable boundTable = null;
        #endregion

        #region EventHandler

        public delegate void UpdatingGridEXCellEventHandler(object sender, UpdatingGridEXCellEventArgs e);

        /// <summary>
        ///  Is triggered by changing value into the grid.
        /// </summary>
        public event UpdatingGridEXCellEventHandler UpdatingGridEXCell;

        #endregion

        /// <summary>
        /// Constructor which needs a GridEX control as argument.
        /// </summary>
        /// <param name="grid">The GridEX control</param>
        public GridEXWrapper(GridEX grid) {
            this.grid = grid;
            // add needed listeners
            if (this.grid != null) {
                // The handler is attached once, here; with a null grid no events are raised and
                // every fill returns early.
                this.grid.UpdatingCell += new UpdatingCellEventHandler(this.grid_UpdatingCell);
            }
        }

        /// <summary>
        /// Property that returns a DataTable which is connected to the grid.
        /// </summary>
        public DataTable BoundTable {
            get { return this.boundTable; }
        }

        #region Filler
        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid.
        /// Every column in DataTable is visible in the grid with all settings
        /// on default. This function doesn't include any available settings.
        /// </summary>
        /// <param name="dt">The data which sould be presented in the grid. The datatype of the column is important...</param>
        public void fillFromDataTable(DataTable dt) {
            fillFromDataTable(dt, null, null, null);
        }

        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid
        /// with column-specific setting.
        /// </summary>
        /// <param name="dt">The data which sould be presented in the grid.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        public void fillFromDataTable(DataTable dt, Dictionary<string, ColumnInfo> columnsInfo) {
            fillFromDataTable(dt, columnsInfo, null, null);
        }

        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid
        /// with hierarchical structure.
        /// </summary>
        /// <param name="dt">The data which sould be presented in the grid.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        public void fillFromDataTable(DataTable dt, SelfRefSettings selfRef) {
            fillFromDataTable(dt, null, selfRef, null);
        }

        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid 
        /// and group it by the selected columns
        /// </summary>
        /// <param name="dt">The DataTable to be presented in the grid</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromDataTable(DataTable dt, string[] groups) {
            fillFromDataTable(dt, null, null, groups);
        }

        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid
        /// with hierarchical structure and specific column settings.
        /// </summary>
        /// <param name="dt">The data which sould be presented in the grid.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        public void fillFromDataTable(DataTable dt, Dictionary<string, ColumnInfo> columnsInfo, SelfRefSettings selfRef) {
            fillFromDataTable(dt, columnsInfo, selfRef, null);
        }

        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid 
        /// with specific column settings and groups it by the selected columns
        /// </summary>
        /// <param name="dt">The DataTable to be presented in the grid</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="group">The columns to be grouped by</param>
        public void fillFromDataTable(DataTable dt, Dictionary<string, ColumnInfo> columnsInfo, string[] group) {
            fillFromDataTable(dt, columnsInfo, null, group);
        }

        /// <summary>
        /// Fill this class with data of a DataTable to get the data presented in the grid
        /// with hierarchical structure, specific column settings and group by the selected columns
        /// </summary>
        /// <param name="dt">The DataTable which sould be presented in the grid.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        /// <param name="group">The columns to be grouped by</param>
        private void fillFromDataTable(DataTable dt, Dictionary<string, ColumnInfo> columnsInfo, SelfRefSettings selfRef, string[] group) {
            // A null grid or table leaves the earlier binding and BoundTable unchanged.
            if (grid == null) {
                return;
            }
            if (dt == null) {
                return;
            }

            // The old structure is cleared before binding and then rebuilt from dt, so the grid's
            // columns always match the new table's columns.
            grid.ClearStructure();
            grid.SetDataBinding(dt, "");
            grid.RetrieveStructure();
            // BoundTable is set only after binding succeeds, so it always holds the table the grid
            // currently shows.
            boundTable = dt;

            // fill specific settings
            if (columnsInfo != null) {
                Dictionary<string, ColumnInfo>.KeyCollection keys = columnsInfo.Keys;
                foreach (string key in keys) {
                    // Keys that name no grid column are skipped rather than raising an error.
                    if (grid.RootTable.Columns.Contains(key)) {
                        GridEXColumn col = grid.RootTable.Columns[key];
                        ColumnInfo info = columnsInfo[key];
                        // set caption
                        if (info.Caption != string.Empty) {
                            col.Caption = info.Caption;
                            col.HeaderToolTip = info.Caption;
                        }
                        // visible
                        col.Visible = info.Visible;
                        // set removable
                        col.AllowRemove = (info.AllowRemove ? InheritableBoolean.True : InheritableBoolean.False);
                        // available in fieldchooser
                        col.ShowInFieldChooser = info.ShowInFieldChooser;
                        // if not available in Fieldchooser then filterable isn't needed
                        if (!info.ShowInFieldChooser) {
                            // A column hidden from the field chooser also loses its filter editor.
                            col.FilterEditType = FilterEditType.NoEdit;
                        }
                        // input mask
                        if (info.InputMask != string.Empty) {
                            col.InputMask = info.InputMask;
                            // The mask prompt is a space, so unfilled mask positions show as
                            // blanks.
                            col.MaskPrompt = ' ';
                        }
                        // password
                        if (info.IsPassword) {
                            col.PasswordChar = '*';
                        }
                        // set max size of column
                        if (info.MaxColumnsSize != 0) {
                            col.MaxLength = info.MaxColumnsSize;
                        }
                        // set column editable type
                        if (info.ColumnEditType != ColumnEditType.Default) {
                            col.EditType = (EditType)info.ColumnEditType;
                            if (col.EditType == EditType.Combo || col.EditType == EditType.AutoComplete) {
                                // Combo and auto-complete cells accept values outside the list.
                                col.LimitToList = false;
                            }
                            // set value list
                            if (info.ValueList != null) {
                                col.HasValueList = true;
                                Dictionary<object, string>.KeyCollection vlKeys = info.ValueList.Keys;
                                GridEXValueListItemCollection vlc = col.ValueList;
                                foreach (Object o in vlKeys) {
                                    // Enum keys are stored as their underlying number, so a key of
                                    // an enum with a byte base is added as a byte, matching how
                                    // the bound column holds it.
                                    if (o.GetType().BaseType.Equals(typeof(Enum))) {
                                        Type enumValueType = Enum.GetUnderlyingType(o.GetType());
                                        vlc.Add(Convert.ChangeType(o, enumValueType), info.ValueList[o]);
                                    } else {
                                        vlc.Add(o, info.ValueList[o]);
                                    }
                                }
                                // Comparing and grouping go by the list entry, so groups follow
                                // the values shown.
                                col.CompareTarget = ColumnCompareTarget.List;
                                col.DefaultGroupInterval = GroupInterval.SameValue;
                            }
                            // set value list for enums
                            if (info.EnumType != null && info.EnumType.BaseType.Equals(typeof(Enum))) {
                                col.HasValueList = true;
                                GridEXValueListItemCollection vlc = col.ValueList;
                                // get all values of the enum
                                Array enumValues = Enum.GetValues(info.EnumType);
                                Type enumValueType = Enum.GetUnderlyingType(info.EnumType);
                                foreach (Object o in enumValues) {
                                    try {
                                        // Each enum member is added as its number with its name as
                                        // the text; for example, a member named Water with value 2
                                        // appears as "Water" but is stored as 2.
                                        vlc.Add(Convert.ChangeType(o, enumValueType), Enum.GetName(info.EnumType, o));
                                    } catch (InvalidCastException) {
                                        throw;
                                    } catch (ArgumentNullException) {
                                        throw;
                                    }
                                }
                                col.CompareTarget = ColumnCompareTarget.List;
                                col.DefaultGroupInterval = GroupInterval.SameValue;
                            }
                        }
                    }
                }
            }

            // make hierarchical collapsing tree
            if (selfRef != null) {
                // The tree is built from the ParentColumn and ChildColumn values; rows whose
                // parent value is 0 are roots.
                grid.RootTable.HierarchicalMode = HierarchicalMode.SelfReferencing;
                grid.RootTable.SelfReferencingSettings.ParentDataMember = selfRef.ParentColumn;
                grid.RootTable.SelfReferencingSettings.ChildDataMember = selfRef.ChildColumn;
                if (selfRef.ExpandColumn != null) {
                    // The expand column is looked up by name and is expected to exist in the bound
                    // table.
                    grid.RootTable.SelfReferencingSettings.ExpandColumn = grid.RootTable.Columns[selfRef.ExpandColumn];
                }
                grid.RootTable.SelfReferencingSettings.ParentRootMode = ParentRootMode.Value;
                grid.RootTable.SelfReferencingSettings.ParentRootValue = 0;
                // Rows whose parent value matches no row are also shown as roots instead of
                // disappearing.
                grid.RootTable.SelfReferencingSettings.TreatOrphanRowsAsRoot = true;
                grid.ExpandRecords();
            }

            // group by column if necessary
            if (group != null) {
                // Groups are added in array order, so the first entry is the outermost group;
                // unknown names are skipped.
                foreach (string key in group) {
                    //check if value is in Datatable
                    if (grid.RootTable.Columns.Contains(key)) {
                        grid.RootTable.Groups.Add(key);
                    }
                }
                grid.ExpandRecords();
            }
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        public void fillFromColumnParams(params Column[] columns) {
            fillFromColumnParams(null, null, columns);
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid in a hierarchical tree.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <param name="selfref">A hierarchical structure builder.</param>
        public void fillFromColumnParams(SelfRefSettings selfref, params Column[] columns) {
            fillFromColumnParams(null, selfref, columns);
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid groupped by categories.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromColumnParams(string[] groups, params Column[] columns) {
            fillFromColumnParams(groups, null, columns);
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <param name="selfref">A hierarchical structure builder.</param>
        /// <param name="groups">The columns to be grouped by</param>
        private void fillFromColumnParams(string[] groups, SelfRefSettings selfref, params Column[] columns) {
            if (grid == null) {
                return;
            }
            DataTable dt;
            try {
                // Both exception types are rethrown unchanged, so a type mismatch in a cell
                // reaches the caller.
                dt = createDataTable(columns);
            } catch (ArgumentException) {
                throw;
            } catch (InvalidCastException) {
                throw;
            }
            if (dt == null) {
                return;
            }
            Dictionary<string, ColumnInfo> columnsInfo = new Dictionary<string, ColumnInfo>();
            ColumnInfo info;
            // Every column here must be non-null with a unique ColumnKey; a duplicate key makes
            // Dictionary.Add throw.
            foreach (Column column in columns) {
                // ValueList takes priority; EnumType is used only when no ValueList is given.
                if (column.ValueList != null) {
                    info = new ColumnInfo(column.EditType, column.ValueList, column.Visible);
                } else {
                    info = new ColumnInfo(column.EditType, column.EnumType, column.Visible);
                }
                columnsInfo.Add(column.ColumnKey, info);
            }
            fillFromDataTable(dt, columnsInfo, selfref, groups);
        }

        /// <summary>
        /// Private method to build up a DataTable with columns build from Column objects.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <returns>The DataTable filled with the cells of the columns.</returns>
        private DataTable createDataTable(params Column[] columns) {
            // Null columns give a null table, so the caller returns without touching the grid.
            if (columns == null) {
                return null;
            }

            DataTable dt = new DataTable();
            // The row count is the longest column; for example, columns of 3 and 5 cells give 5
            // rows, and the last 2 rows stay DBNull in the shorter column.
            int numberOfRows = 0;
            // create all columns and remember highest number of rows
            foreach (Column column in columns) {
                // Null entries are skipped here but not in the fill loop below, so a null column
                // throws there.
                if (column != null) {
                    dt.Columns.Add(column.ColumnKey, column.Type);
                    if (column.Count > numberOfRows) {
                        numberOfRows = column.Count;
                    }
                }
            }
            // create new datarows
            for (int i = 0; i < numberOfRows; i++) {
                dt.Rows.Add(dt.NewRow());
            }
            DataRow row;
            // fill datatable
            foreach (Column column in columns) {
                for (int i = 0; i < numberOfRows; i++) {
                    if (i >= column.Count) {
                        break;
                    }
                    row = dt.Rows[i];
                    try {
                        row[column.ColumnKey] = column.Cells[i];
                    } catch (ArgumentException) {
                        throw;
                    } catch (InvalidCastException) {
                        throw;
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        public void fillFromListOfColumns(IList<Column> columns) {
            fillFromListOfColumns(null, null, columns);
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid in a hierarchical tree.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <param name="selfref">A hierarchical structure builder.</param>
        public void fillFromListOfColumns(SelfRefSettings selfref, IList<Column> columns) {
            fillFromListOfColumns(null, selfref, columns);
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid groupped by categories.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromListOfColumns(string[] groups, IList<Column> columns) {
            fillFromListOfColumns(groups, null, columns);
        }

        /// <summary>
        /// Fill this class with data from columns which will be build up to get the data
        /// presented in the grid.
        /// </summary>
        /// <param name="columns">The columns with data which sould be presented in the grid.</param>
        /// <param name="selfref">A hierarchical structure builder.</param>
        /// <param name="groups">The columns to be grouped by</param>
        private void fillFromListOfColumns(string[] groups, SelfRefSettings selfref, IList<Column> columns) {
            if (grid == null) {
                return;
            }
            if (columns == null) {
                return;
            }

            // The list is copied into an array so that it can go through the params overload.
            Column[] colArr = new Column[columns.Count];
            int i = 0;
            foreach (Column c in columns) {
                colArr[i++] = c;
            }
            fillFromColumnParams(groups, selfref, colArr);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid.
        /// </summary>
        /// <param name="rows">A List of object which will be presented. Requirement: List of all object have to be from same type.</param>
        public void fillFromListOfRows(IList rows) {
            fillFromListOfRows(rows, null, null, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid. 
        /// with column-specific setting.
        /// </summary>
        /// <param name="rows">A List of object which will be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        public void fillFromListOfRows(IList rows, Dictionary<string, ColumnInfo> columnsInfo) {
            fillFromListOfRows(rows, columnsInfo, null, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with hierarchical structure.
        /// </summary>
        /// <param name="rows">A List of object which will be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        public void fillFromListOfRows(IList rows, SelfRefSettings selfRef) {
            fillFromListOfRows(rows, null, selfRef, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid and group it by the selected columns.
        /// </summary>
        /// <param name="rows">A List of object to be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromListOfRows(IList rows, string[] groups) {
            fillFromListOfRows(rows, null, null, groups);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with hierarchical structure and specific column settings.
        /// </summary>
        /// <param name="rows">A List of object which will be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        public void fillFromListOfRows(IList rows, Dictionary<string, ColumnInfo> columnsInfo, SelfRefSettings selfRef) {
            fillFromListOfRows(rows, columnsInfo, selfRef, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid with column-specific setting
        /// and group it by the selected columns.
        /// </summary>
        /// <param name="rows">A List of object to be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromListOfRows(IList rows, Dictionary<string, ColumnInfo> columnsInfo, string[] groups) {
            fillFromListOfRows(rows, columnsInfo, null, groups);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with hierarchical structure and specific column settings.
        /// </summary>
        /// <param name="rows">A List of object which will be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        /// <param name="groups">The columns to be grouped by</param>
        private void fillFromListOfRows(IList rows, Dictionary<string, ColumnInfo> columnsInfo, SelfRefSettings selfRef, string[] groups) {
            if (rows == null || grid == null) {
                return;
            }
            // An empty or null list leaves the grid as it was, since no column types can be taken
            // from a first item.
            if (rows.Count < 1) {
                return;
            }

            // Create DataTable alike object given in the rows
            DataTable dt = new DataTable();
            object obj = rows[0];
            // Columns come from the first item's type, so every item must expose the same readable
            // properties in the same order, or the values land in the wrong columns or fail to
            // convert.
            PropertyInfo[] oProperties = obj.GetType().GetProperties();
            //create Columns
            foreach (PropertyInfo p in oProperties) {
                if (p.CanRead) {
                    dt.Columns.Add(p.Name, p.PropertyType);
                }
            }
            // add rows
            foreach (Object row in rows) {
                PropertyInfo[] rProperties = row.GetType().GetProperties();
                ArrayList al = new ArrayList();
                foreach (PropertyInfo p in rProperties) {
                    if (p.CanRead) {
                        al.Add(p.GetValue(row, null));
                    }
                }
                // Values are matched to columns by position, not by name.
                dt.Rows.Add(al.ToArray());
            }

            // call DataTable-variant method
            fillFromDataTable(dt, columnsInfo, selfRef, groups);

            // check attributes
            // browsable
            foreach (PropertyInfo p in oProperties) {
                object[] attrArr = p.GetCustomAttributes(typeof(BrowsableAttribute), true);
                if (attrArr.Length > 0) {
                    BrowsableAttribute attr = (BrowsableAttribute)attrArr[0];
                    if (!attr.Browsable) {
                        // The indexer needs a grid column for each property; a non-browsable
                        // property of a type the grid does not map to a column would fail here.
                        grid.RootTable.Columns[p.Name].Visible = false;
                    }
                }
                // read only
                attrArr = p.GetCustomAttributes(typeof(ReadOnlyAttribute), true);
                if (attrArr.Length > 0) {
                    ReadOnlyAttribute attr = (ReadOnlyAttribute)attrArr[0];
                    if (attr.IsReadOnly) {
                        // A ReadOnly attribute overrides any edit type set from columnsInfo.
                        grid.RootTable.Columns[p.Name].EditType = EditType.NoEdit;
                    }
                }
            }
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid.
        /// </summary>
        /// <typeparam name="T">datatype of generic object list</typeparam>
        /// <param name="obj">generic object list to be presented</param>
        public void fillFromTypedList<T>(IList<T> obj) {
            fillFromTypedList<T>(obj, null, null, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with column-specific setting.
        /// </summary>
        /// <typeparam name="T">datatype of generic object list</typeparam>
        /// <param name="obj">generic object list to be presented</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        public void fillFromTypedList<T>(IList<T> obj, Dictionary<string, ColumnInfo> columnsInfo) {
            fillFromTypedList<T>(obj, columnsInfo, null, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with hierarchical structure.
        /// </summary>
        /// <typeparam name="T">datatype of generic object list</typeparam>
        /// <param name="obj">generic object list to be presented</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        public void fillFromTypedList<T>(IList<T> obj, SelfRefSettings selfRef) {
            fillFromTypedList<T>(obj, null, selfRef, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid and group it by the selected columns
        /// </summary>
        /// <typeparam name="T">datatype of generic object list</typeparam>
        /// <param name="obj">generic object list to be presented</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromTypedList<T>(IList<T> obj, string[] groups) {
            fillFromTypedList<T>(obj, null, null, groups);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with hierarchical structure and specific column settings.
        /// </summary>
        /// <typeparam name="T">datatype of generic object list</typeparam>
        /// <param name="obj">generic object list to be presented</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        public void fillFromTypedList<T>(IList<T> obj, Dictionary<string, ColumnInfo> columnsInfo, SelfRefSettings selfRef) {
            fillFromTypedList<T>(obj, columnsInfo, selfRef, null);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid with column-specific setting
        /// and group it by the selected columns
        /// </summary>
        /// <typeparam name="T">datatype of generic object list</typeparam>
        /// <param name="obj">generic object list to be presented</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="groups">The columns to be grouped by</param>
        public void fillFromTypedList<T>(IList<T> obj, Dictionary<string, ColumnInfo> columnsInfo, string[] groups) {
            fillFromTypedList<T>(obj, columnsInfo, null, groups);
        }

        /// <summary>
        /// Fill this class with data of an object to get the data presented in the grid
        /// with hierarchical structure and specific column settings and groups by the selected columns
        /// </summary>
        /// <typeparam name="T">The datatype of the generic object list</typeparam>
        /// <param name="obj">A List of object which will be presented. Requirement: List of all object have to be from same type.</param>
        /// <param name="columnsInfo">The column-specific options and settings.</param>
        /// <param name="selfRef">A hierarchical structure builder.</param>
        /// <param name="groups">The columns to be grouped by</param>
        private void fillFromTypedList<T>(IList<T> obj, Dictionary<string, ColumnInfo> columnsInfo, SelfRefSettings selfRef, string[] groups) {
            if (obj == null || grid == null) {
                return;
            }
            if (obj.Count < 1) {
                return;
            }

            // Create DataTable alike object given in the rows
            DataTable dt = new DataTable();
            T row = obj[0];
            // GetType on the first item, not typeof(T), gives the columns, so a list of mixed
            // subclasses must match the first item's runtime type.
            PropertyInfo[] rProperties = row.GetType().GetProperties();
            //create Columns
            foreach (PropertyInfo p in rProperties) {
                if (p.CanRead) {
                    dt.Columns.Add(p.Name, p.PropertyType);
                }
            }
            // add rows
            foreach (T r in obj) {
                PropertyInfo[] properties = r.GetType().GetProperties();
                ArrayList al = new ArrayList();
                foreach (PropertyInfo p in properties) {
                    if (p.CanRead) {
                        al.Add(p.GetValue(r, null));
                    }
                }
                dt.Rows.Add(al.ToArray());
            }

            // call DataTable-variant method
            fillFromDataTable(dt, columnsInfo, selfRef, groups);

            // check attributes
            // browsable
            foreach (PropertyInfo p in rProperties) {
                object[] attrArr = p.GetCustomAttributes(typeof(BrowsableAttribute), true);
                if (attrArr.Length > 0) {
                    BrowsableAttribute attr = (BrowsableAttribute)attrArr[0];
                    if (!attr.Browsable) {
                        grid.RootTable.Columns[p.Name].Visible = false;
                    }
                }
                // read only
                attrArr = p.GetCustomAttributes(typeof(ReadOnlyAttribute), true);
                if (attrArr.Length > 0) {
                    ReadOnlyAttribute attr = (ReadOnlyAttribute)attrArr[0];
                    if (attr.IsReadOnly) {
                        grid.RootTable.Columns[p.Name].EditType = EditType.NoEdit;
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Event method to catch cell editation into the grid.
        /// </summary>
        /// <param name="sender">The grid
        /// </param>
        /// <param name="e">UpdatingCellEventArgs</param>
        private void grid_UpdatingCell(object sender, UpdatingCellEventArgs e) {
            if (e == null) {
                return;
            }
            // ignore sender parameter, since we need to know the sender for
            // the return-method that updates the values and the given parameter
            // is just not the impl class but the generic grid
            // this could be a bug of the grid
            if (e.Value == null && e.Column.DataTypeCode != TypeCode.Object) {
                return;
            }
            // Edits that leave the value as it was raise no event.
            if (Object.Equals(e.Value, e.InitialValue)) {
                return;
            }

            Object oldValue = e.InitialValue;
            Object newValue = e.Value;
            string key = e.Column.Key;
            DataColumn dataCol = boundTable.Columns[key];
            GridEXRow gridExRow = grid.CurrentRow;
            // Group headers and other non-record rows raise no event.
            if (gridExRow == null || gridExRow.RowType != RowType.Record) {
                return;
            }

            // Only rows bound to a DataRowView are reported, so the event always carries the
            // underlying DataRow.
            DataRowView drw = gridExRow.DataRow as DataRowView;
            if (drw != null) {
                DataRow dr = drw.Row;
                int rowPos = grid.CurrentRow.Position;
                UpdatingGridEXCellEventArgs args = new UpdatingGridEXCellEventArgs(key, oldValue, newValue, dr, dataCol, rowPos);
                OnUpdatingGridEXCell(args);
            }
        }

        protected virtual void OnUpdatingGridEXCell(UpdatingGridEXCellEventArgs e) {
            // if method is not async then have to uses synchronized OnUpdatingCell then.
            if (UpdatingGridEXCell != null) {
                UpdatingGridEXCell(this, e);
            }
        }
    }

    /// <summary>
    /// This EventArgs class wraps all neccessary information which is needed
    /// to do the right update in the datasource.
    /// The columnKey is the key where you easy could find out the exact
    /// column which contents had changed. The initatValue gives you the old
    /// value. The NewValue is the value which is in editmode. So you
    /// could to make something before the principal update process.
    /// The row object is a reference of the DataRow which include the
    /// datasource. The presentation means that the updated DataRow has
    /// the DataRowState.Modified. You have to call DataRow.AcceptChanges()
    /// by yourself if you want to make the updated values reliable.
    /// </summary>
    public class UpdatingGridEXCellEventArgs : EventArgs {

        private string columnKey;
        private object initialValue;
        private object newValue;
        private int rowPosition;
        private DataRow row;
        private DataColumn column;

        public UpdatingGridEXCellEventArgs(string columnKey, object initialValue, object newValue, DataRow row, DataColumn column, int rowPosition) {
            this.column = column;
            this.initialValue = initialValue;
            this.newValue = newValue;
            this.row = row;
            this.columnKey = columnKey;
            this.rowPosition = rowPosition;
        }

        public string ColumnKey {
            get { return this.columnKey; }
        }

        public object InitialValue {
            get { return this.initialValue; }
        }

        public object NewValue {
            get { return this.newValue; }
        }

        public DataRow Row {
            get { return this.row; }
        }

        public DataColumn Column {
            get { return this.column; }
        }

        public int RowPosition {
            get { return this.rowPosition; }
        }
    }
}
