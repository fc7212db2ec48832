/*
 * Provides a dialog for editing the calculation formula of a formula or virtual measuring point,
 * together with its name and, for formula points, its medium and unit. Setting ConfigurableElement
 * chooses the formula type, which kinds of measuring point may be referenced, the layout, and for
 * formula points fills the medium and unit combos. The Load handler then fills the function list,
 * copies the formula into the edit box and builds a filtered project tree, so ConfigurableElement
 * and ProjectContainer must be set before the form is shown. Buttons, the function list, the tree
 * and drag and drop all insert text at the caret through InsertText. Every text or combo change
 * revalidates through the element's EntityFormula and enables OK only when the formula is valid
 * and required fields are filled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Siemens.Automation.PMC.Base.Math.PMCFormula;
using Siemens.Automation.PMC.Client.Base.Gui.Presenter;
using Siemens.Automation.PMC.Base.DOM.Framework;
using Siemens.Automation.PMC.Base.DOM.MeasuringPoints;
using Siemens.Automation.PMC.Base.DOM.Framework.Tree;
using System.Collections.ObjectModel;
using Siemens.Automation.PMC.Base.DOM.Common.Entities;
using Siemens.Automation.PMC.Base.DOM;
using Siemens.Automation.PMC.Client.Base.Gui.Common;

namespace Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews
{
    /// <summary>
    /// A dialog for editing a calculation formula.
    /// </summary>
    public partial class FormulaEditorForm : Form
    {
        /// <summary>
        /// The configurable element whose formula is edited.
        /// </summary>
        private ConfigurableElement configurableElement = null;
        /// <summary>
        /// An dictionary containing the mathematical functions.
        /// The dictionary maps a functions name to its code.
        /// </summary>
        static IDictionary<string, string> functionList = Siemens.Automation.PMC.Base.Math.PMCFormula.Formula.FunctionList;
        /// <summary>
        /// The index of the last mouse-clicked item.
        /// </summary>
        private Int32 indexOfItemUnderMouseToDrag;
        /// <summary>
        /// A rectangle drawn at last mouse click.
        /// </summary>
        private Rectangle dragBoxFromMouseDown;
        /// <summary>
        /// The project data the formula is calculated with
        /// </summary>
        private ProjectContainer projectContainer = null;
        /// <summary>
        /// Name shown in edtMPName when the form loads and written back to the element when OK is
        /// clicked.
        /// </summary>
        private string mpName = null;
        /// <summary>
        /// Created in the Load handler only when projectContainer is not null; the tree
        /// double-click handler depends on it.
        /// </summary>
        private EDTPresenter edtPresenter = null;

        /// <summary>
        /// Which kinds of measuring point a formula may reference; set by the ConfigurableElement
        /// setter and used both to filter the tree and by IsPermitted on double-click, key press
        /// and drop. All are false until an element is set, so every kind is filtered out.
        /// </summary>
        private bool permittedMP = false;
        private bool permittedVMP = false;
        private bool permittedMMP = false;
        private bool permittedFMP = false;

        /// <summary>
        /// Wrap inserted element references, so a point named Flow1 is inserted as [Flow1]; the
        /// bracket buttons insert round parentheses instead.
        /// </summary>
        private static string openBracket = "[";
        private static string closeBracket = "]";

        private string oldFormula = String.Empty;
        /// <summary>
        /// Kept in step with the edit box by the TextChanged handler; it is what CheckFormula
        /// validates and what the Formula getter returns.
        /// </summary>
        private string currentFormula = String.Empty;

        #region nameIsReadOnly
        /// <summary>
        /// Defaults to read-only; the NameIsReadOnly setter mirrors it onto edtMPName.
        /// </summary>
        private bool nameIsReadOnly = true;

        #endregion

        /// <summary>
        /// Chooses which EntityFormula CheckFormula uses and whether medium and unit are required;
        /// with Unknown, CheckFormula always reports the formula as invalid.
        /// </summary>
        private FormulaType formulaType = FormulaType.Unknown;

        /// <summary>
        /// Parallel to the combo items: combo index i shows the name of mediumList[i], and likewise
        /// for unitList and cobUnit. Both lists are created only by fillMediums, so only for
        /// formula points.
        /// </summary>
        private List<Medium> mediumList;
        private List<Unit> unitList;

        protected enum FormulaType
        {
            Unknown = 0,
            VMP = 1,
            FMP = 2
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FormulaEditorForm"/> class.
        /// </summary>
        public FormulaEditorForm()
        {
            // Must run before NameIsReadOnly is set, because its setter writes to edtMPName.
            InitializeComponent();
            NameIsReadOnly = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            // base.OnLoad raises the Load event, so FormulaEditorForm_Load has run before the form
            // is registered with the visual style manager.
            base.OnLoad(e);
            if(WorkbenchSingleton.Instance.WorkbenchView != null)
            {
                WorkbenchSingleton.Instance.WorkbenchView.visualStyleManager.AddControl(this,true);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the name is read only.
        /// </summary>
        /// <value><c>true</c> if name is read only; otherwise, <c>false</c>.</value>
        public bool NameIsReadOnly
        {
            get { return nameIsReadOnly; }
            set {
                nameIsReadOnly = value;
                edtMPName.ReadOnly = nameIsReadOnly;
            }
        }

        /// <summary>
        /// Gets or sets the formula.
        /// </summary>
        /// <value>The formula.</value>
        public String Formula
        {
            get {
                return currentFormula;
            }
            // Null is stored as an empty string. The value only reaches the edit box in the Load
            // handler, so setting it after the form has loaded does not change the displayed text.
            set {
                currentFormula = value;
                oldFormula = value;
                if (value == null)
                {
                    currentFormula = String.Empty;
                    oldFormula = String.Empty;
                }
            }
        }

        public String MPName
        {
            get{ return mpName; } 
            set
            {
                mpName = value;     
            }
        }
    
        /// <summary>
        /// Gets or sets the element to edit its formula.
        /// </summary>
        /// <value>The configurable element.</value>
        public ConfigurableElement ConfigurableElement
        {
            get { return configurableElement; }
            // The value must not be null, since its Name is read at once. Formula points get a
            // layout 60 pixels taller than virtual points (480 against 420), with the formula row,
            // error row and buttons moved down by the same 60 pixels to make room for the medium
            // and unit rows.
            set
            {
                configurableElement = value;
                MPName = configurableElement.Name;
                if(configurableElement is FormulaMeasuringPoint)
                {
                    // Must run before the medium lookup below, which needs mediumList.
                    fillMediums();

                    // A formula point may reference plain, virtual and manual measuring points but
                    // not other formula points.
                    formulaType = FormulaType.FMP;
                    permittedMP = true;
                    permittedVMP = true;
                    permittedMMP = true;
                    permittedFMP = false;
                    Height = 480;
                    lblMedium.Visible = true;
                    lblUnit.Visible = true;
                    cobMedium.Visible = true;
                    cobUnit.Visible = true;

                    formulaLabel.Top = 346;
                    edtformula.Top = 362;
                    lblIcon.Top = 388;
                    errorMessageLabel.Top = 391;
                    btnCancel.Top = 412;
                    btnOK.Top = 412;

                    FormulaMeasuringPoint fmp = configurableElement as FormulaMeasuringPoint;
                    if (fmp != null)
                    {
                        // IndexOf yields -1 when the point's medium is not in the project list;
                        // setUnitsForMedia then does nothing and the unit list stays empty.
                        cobMedium.SelectedIndex = this. mediumList.IndexOf(fmp.Medium);
                        setUnitsForMedia(cobMedium.SelectedIndex);
                        // Selected after the units are rebuilt, because setUnitsForMedia resets
                        // the unit selection to the first entry.
                        cobUnit.SelectedIndex = this.unitList.IndexOf(fmp.Unit);

                        // For a downloaded element the medium and unit are locked, and btnOK_Click
                        // also skips writing them back.
                        if (configurableElement.Downloaded)
                        {
                            cobMedium.Enabled = false;
                            cobUnit.Enabled = false;
                        }
                    }

                    // The result is not used here; the OK button state is computed in the Load
                    // handler.
                    CheckIfAllNecessaryFieldsFilled();
                }
                else if(configurableElement is VirtualMeasuringPoint)
                {
                    // A virtual point may reference plain, manual and formula points but not other
                    // virtual points.
                    formulaType = FormulaType.VMP;
                    permittedMP = true;
                    permittedVMP = false;
                    permittedMMP = true;
                    permittedFMP = true;
                    Height = 420;

                    lblMedium.Visible = false;
                    lblUnit.Visible = false;
                    cobMedium.Visible = false;
                    cobUnit.Visible = false;

                    formulaLabel.Top = 286;
                    edtformula.Top = 302;
                    lblIcon.Top = 328;
                    errorMessageLabel.Top = 331;
                    btnCancel.Top = 352;
                    btnOK.Top = 352;
                }
                else
                {
                    // Any other element type is rejected, but the field and MPName have already
                    // been assigned by then.
                    throw new ArgumentException();
                }
            }
        }



        /// <summary>
        /// Gets or sets the project container.
        /// </summary>
        /// <value>The project container.</value>
        public ProjectContainer ProjectContainer
        {
            set{ projectContainer = value; }
            get { return projectContainer; }
        }

        /// <summary>
        /// Reads the medium dictionary from the element's project, so ConfigurableElement must
        /// already be set. Each medium's name becomes a combo item while the medium itself goes
        /// into mediumList at the same index, in the dictionary's enumeration order; unitList is
        /// created empty for setUnitsForMedia to fill.
        /// </summary>
        private void fillMediums()
        {
            ConfigurableElement ce = ConfigurableElement;
            IDictionary<int, Medium> mediumDict = ce.Project.MediumList;

            mediumList = new List<Medium>();
            unitList = new List<Unit>();

            foreach (Medium m in mediumDict.Values)
            {
                mediumList.Add(m);

                Janus.Windows.EditControls.UIComboBoxItem cboi = new Janus.Windows.EditControls.UIComboBoxItem(m.Name);
                cobMedium.Items.Add(cboi);
            }
        }

        /// <summary>
        /// An index outside mediumList, including -1 for no selection, leaves the units unchanged.
        /// Otherwise cobUnit and unitList are rebuilt from the medium's capacity units in the same
        /// order; for example a medium with three capacity units yields three entries with the
        /// first one selected.
        /// </summary>
        private void setUnitsForMedia(int index)
        {
            if (mediumList.Count > 0 && index < mediumList.Count  && index > -1)
            {
                cobUnit.Items.Clear();
                unitList.Clear();

                ReadOnlyCollection<CapacityUnit> unitDict = mediumList[index].GetCapacityUnits();

                foreach (CapacityUnit u in unitDict)
                {
                    unitList.Add(u);

                    Janus.Windows.EditControls.UIComboBoxItem cboi = new Janus.Windows.EditControls.UIComboBoxItem(u.Name);
                    cobUnit.Items.Add(cboi);
                    // Runs on every pass but only ever selects the first entry; a medium without
                    // capacity units leaves both lists empty.
                    cobUnit.SelectedIndex = 0;
                }
            }
        }


        /// <summary>
        /// Checks the formula if it obeys programming rules.
        /// </summary>
        /// <returns>If the formula is valid or not.</returns>
        private bool CheckFormula()
        {
            // The element's EntityFormula acts as the validator for the text being edited.
            EntityFormula formula = null;
            switch (formulaType)
            {
                case FormulaType.VMP:
                    VirtualMeasuringPoint vmp = configurableElement as VirtualMeasuringPoint;
                    formula = vmp.EntityFormula;
                    break;

                case FormulaType.FMP:
                    FormulaMeasuringPoint fmp = configurableElement as FormulaMeasuringPoint;
                    formula = fmp.EntityFormula;
                    break;
            }

            if (formula != null)
            {
                // An ArgumentException from the check counts as an invalid formula; other
                // exceptions are not caught here.
                try
                {
                    if (formula.CheckFormula(currentFormula))
                    {
                        errorMessageLabel.Visible = false;
                        lblIcon.Visible = false;
                        return true;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            // Reached for a null formula, a failed check or an ArgumentException; shows the error
            // label and its icon.
            errorMessageLabel.Visible = true;
            lblIcon.Visible = true;
            return false;
        }

        /// <summary>
        /// Inserts the text at the caret in the formulaTextBox.
        /// </summary>
        /// <param name="text">The text.</param>
        private void InsertText(string text)
        {
            // Replaces the current selection, or inserts at the caret when nothing is selected;
            // the resulting TextChanged event revalidates the formula. Focus returns the keyboard
            // to the editor after a button or list click.
            edtformula.SelectedText = text;
            edtformula.Focus();
        }

        private void SetCaretToMousePointer(DragEventArgs e)
        {
            // Drag coordinates are screen coordinates, so they are converted before looking up the
            // character index; the selection is collapsed so the drop inserts rather than
            // replaces.
            Point clientPoint = edtformula.PointToClient(new Point(e.X, e.Y));
            edtformula.SelectionStart = edtformula.GetCharIndexFromPosition(clientPoint);
            edtformula.SelectionLength = 0;
        }

        /// <summary>
        /// Reads the Tags set by the combo handlers, not the selected indexes, so a formula point
        /// counts as complete only after both combos have stored a Medium and a Unit. Virtual
        /// points always pass.
        /// </summary>
        private bool CheckIfAllNecessaryFieldsFilled()
        {
            if(formulaType == FormulaType.FMP)
            {
                if (cobMedium.Tag is Medium && cobUnit.Tag is Unit)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        #region eventbased Methods

        private void FormulaEditorForm_Load(object sender, EventArgs e)
        {
            // The list shows function names; the matching code is looked up in functionList when a
            // function is inserted.
            foreach (string s in functionList.Keys)
            {
                functionListBox.Items.Add(s);
            }
            edtformula.Text = currentFormula;
            // Places the caret at the start with nothing selected.
            edtformula.Select(0, 0);
            functionListBox.SelectedIndex = 0;

            edtMPName.Text = MPName;

            if (projectContainer != null)
            {
                edtPresenter = new EDTPresenter(projectContainer, true);
                // Each filter hides a kind of measuring point that the formula may not reference.
                if (!permittedVMP)
                {
                    edtPresenter.AddFilter(typeof(VirtualMeasuringPoint), false);
                }
                if (!permittedMMP)
                {
                    edtPresenter.AddFilter(typeof(ManualMeasuringPoint), false);
                }
                if (!permittedFMP)
                {
                    edtPresenter.AddFilter(typeof(FormulaMeasuringPoint), false);
                }
                if (!permittedMP)
                {
                    edtPresenter.AddFilter(typeof(MeasuringPoint), false);
                }
                edtPresenter.ClearAllTreeNodeReactions();
                edtPresenter.ClearAllTreeNodeReactions(true);
                edtPresenter.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.Copy);
                edtPresenter.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.DragCopy);
                edtPresenter.SetTreeNodeReactions(TreePresenter.TreeNodeReactions.None);
                // The tree accepts no drops; its key press and double-click handlers insert the
                // selected element instead.
                edtPresenter.TreePadView.TreeView.AllowDrop = false;
                edtPresenter.TreePadView.TreeView.KeyPress += new KeyPressEventHandler(TreeView_KeyPress);
                edtPresenter.TreePadView.TreeView.DoubleClick += new EventHandler(TreeView_DoubleClick);

                treeViewPanel.Controls.Add(edtPresenter.TreePadView);

                edtPresenter.ResumeTreePresenter();
            }

            // Sets the initial OK state for the loaded formula and, for formula points, the chosen
            // medium and unit.
            btnOK.Enabled = (CheckFormula() && CheckIfAllNecessaryFieldsFilled());
        }

        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            // The node can be null, so nothing is inserted then; otherwise only permitted kinds
            // are inserted as a bracketed name.
            BaseNode node = edtPresenter.GetBaseNodeOfTreeNode(edtPresenter.TreePadView.TreeView.SelectedNode);
            if (node != null)
            {
                if (IsPermitted(node.Data))
                {
                    InsertText(openBracket + node.Data.Name + closeBracket);
                }
            }
        }

        /// <summary>
        /// Plain measuring points are matched by exact type, so subclasses never pass through
        /// permittedMP; the other checks use is and so also match subclasses. For example, in a
        /// virtual point editor a VirtualMeasuringPoint fails every test and returns false.
        /// </summary>
        private bool IsPermitted(object obj)
        {
            if (obj.GetType() == typeof(MeasuringPoint) && permittedMP)
            {
                return true;
            }
            if (obj is VirtualMeasuringPoint && permittedVMP)
            {
                return true;
            }
            if (obj is ManualMeasuringPoint && permittedMMP)
            {
                return true;
            }
            if (obj is FormulaMeasuringPoint && permittedFMP)
            {
                return true;
            }
            return false;
        }

        private void TreeView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space and Enter act like a double-click; marking the key handled stops the tree from
            // processing it further.
            if (e.KeyChar == ' ' || e.KeyChar == '\r')
            {
                TreeView_DoubleClick(sender, new EventArgs());
                e.Handled = true;
            }
        }


        /// <summary>
        /// The arithmetic buttons each insert one operator character at the caret.
        /// </summary>
        private void sumButton_Click(object sender, EventArgs e)
        {
            InsertText("+");
        }
        private void subtractionButton_Click(object sender, EventArgs e)
        {
            InsertText("-");
        }
        private void multiplicationButton_Click(object sender, EventArgs e)
        {
            InsertText("*");
        }
        private void divisionButton_Click(object sender, EventArgs e)
        {
            InsertText("/");
        }
        /// <summary>
        /// Grouping uses round parentheses; square brackets are kept for element references.
        /// </summary>
        private void openBracketButton_Click(object sender, EventArgs e)
        {
            InsertText("(");
        }
        private void closeBracketButton_Click(object sender, EventArgs e)
        {
            InsertText(")");
        }

        /// <summary>
        /// Double clicking on a mathematical function will invoke the writing of the it's code
        /// at the caret location.
        /// </summary>
        private void functionListBox_DoubleClick(object sender, EventArgs e)
        {
            // Inserts the function code mapped to the selected name, not the name itself.
            InsertText(functionList[functionListBox.SelectedItem.ToString()]);
        }

        /// <summary>
        /// Draw a rectangle at mouse down.
        /// </summary>
        private void functionListBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Get the index of the item the mouse is below.
            indexOfItemUnderMouseToDrag = functionListBox.IndexFromPoint(e.X, e.Y);
            // IndexFromPoint returns -1 when the pointer is not over an item; the empty drag box
            // then stops MouseMove from starting a drag.
            if (indexOfItemUnderMouseToDrag != -1)
            {
                // Remember the point where the mouse down occurred.
                // The DragSize indicates the size that the mouse can move
                // before a drag event should be started.  
                Size dragSize = SystemInformation.DragSize;

                // Create a rectangle using the DragSize, with the mouse position being
                // at the center of the rectangle.
                dragBoxFromMouseDown = new Rectangle(new Point(e.X - (dragSize.Width / 2),
                                                               e.Y - (dragSize.Height / 2)), dragSize);
            }
            else
            {
                dragBoxFromMouseDown = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Start drag&drop operation.
        /// </summary>
        private void functionListBox_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held and the pointer has left the drag
            // box. The data is the function's code as a string, which the formula box accepts as
            // Unicode text.
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                // If the mouse moves outside the rectangle, start the drag.
                if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    functionListBox.DoDragDrop(functionList[functionListBox.Items[indexOfItemUnderMouseToDrag].ToString()], DragDropEffects.Copy | DragDropEffects.Move | DragDropEffects.Link | DragDropEffects.Scroll);
                }
            }
        }

        /// <summary>
        /// Checks the formula and enables or disables the OK button.
        /// </summary>
        private void formulaTextBox_TextChanged(object sender, EventArgs e)
        {
            // The formula edit box is the only control wired to this handler.
            currentFormula = ((Janus.Windows.GridEX.EditControls.EditBox)sender).Text;
            btnOK.Enabled = (CheckFormula() && CheckIfAllNecessaryFieldsFilled());
        }

        private void functionListBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Space and Enter insert the selected function, as a double-click does.
            if (e.KeyChar == ' ' || e.KeyChar == '\r')
            {
                InsertText(functionList[functionListBox.SelectedItem.ToString()]);
                e.Handled = true;
            }
        }

        private void formulaTextBox_DragEnter(object sender, DragEventArgs e)
        {
            // Drops are refused unless accepted below. A valid tree node is accepted only when
            // IsPermitted allows its data; anything else is accepted only as Unicode text.
            // Clearing the selection makes the drop insert instead of replacing text.
            e.Effect = DragDropEffects.None;
            TransferContainer transferContainer = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode baseNode = null;
            if (transferContainer != null && transferContainer.IsValidBaseNode())
            {
                baseNode = transferContainer.GetBaseNode();
                if (baseNode != null)
                {
                    if (IsPermitted(baseNode.Data))
                    {
                        e.Effect = DragDropEffects.Copy;
                        edtformula.SelectionLength = 0;
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.UnicodeText))
            {
                e.Effect = DragDropEffects.Copy;
                edtformula.SelectionLength = 0;
            }

        }

        private void formulaTextBox_DragDrop(object sender, DragEventArgs e)
        {
            // Uses the same checks as DragEnter, then moves the caret to the drop point before
            // inserting. When neither branch applies the string stays empty and nothing visible is
            // inserted; text that cannot be read as a string gives null and is skipped.
            TransferContainer transferContainer = e.Data.GetData(typeof(TransferContainer)) as TransferContainer;
            BaseNode node = null;
            string toInsert = string.Empty;
            if (transferContainer != null && transferContainer.IsValidBaseNode())
            {
                node = transferContainer.GetBaseNode();
                if (node != null)
                {
                    if (IsPermitted(node.Data))
                    {
                        toInsert = openBracket + node.Data.Name + closeBracket;
                        SetCaretToMousePointer(e);
                    }
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.UnicodeText))
            {
                toInsert = e.Data.GetData(DataFormats.UnicodeText) as string;
                SetCaretToMousePointer(e);
            }
            if(toInsert != null)
                InsertText(toInsert); 
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The edit box text is always written back as the element's name, even when the name
            // is read-only.
            MPName = edtMPName.Text;
            configurableElement.Name = MPName;

            // Medium and unit are written only for formula points that are not downloaded. The
            // button's DialogResult then closes the dialog with OK.
            if (formulaType == FormulaType.FMP && !configurableElement.Downloaded)
            {
                (configurableElement as FormulaMeasuringPoint).Medium = cobMedium.Tag as Medium;
                (configurableElement as FormulaMeasuringPoint).Unit = cobUnit.Tag as Unit;
            }
        }

        private void cobMedium_SelectedValueChanged(object sender, EventArgs e)
        {
            // When there is no valid selection, or mediumList was never created, the lookup
            // throws; the catch stores a NullMedium instead of a medium and OK is re-evaluated.
            try
            {
                cobMedium.Tag = mediumList[cobMedium.SelectedIndex];
                setUnitsForMedia(cobMedium.SelectedIndex);
            }
            catch
            {
                cobMedium.Tag = new NullMedium();
            }
            btnOK.Enabled = (CheckFormula() && CheckIfAllNecessaryFieldsFilled());
        }

        private void cobUnit_SelectedValueChanged(object sender, EventArgs e)
        {
            // When the index is out of range the lookup throws and the Tag becomes null, so
            // CheckIfAllNecessaryFieldsFilled fails for formula points and OK is disabled.
            try
            {
                cobUnit.Tag = unitList[cobUnit.SelectedIndex];
            }
            catch
            {
                cobUnit.Tag = null;
            }
            btnOK.Enabled = (CheckFormula() && CheckIfAllNecessaryFieldsFilled());
        }

        #endregion

    }
}
