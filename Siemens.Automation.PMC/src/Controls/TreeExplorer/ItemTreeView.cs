/*
 * Shows an ItemTree as a Windows Forms tree: each Item becomes a TreeNode whose Tag holds that
 * Item, and RefreshNodes rebuilds the nodes while keeping expanded items expanded. During a drag,
 * a thin red PictureBox marks the insertion point, a WinForms timer scrolls when the pointer nears
 * the top or bottom edge, and collapsed parents expand after a one-second hover. The hover and
 * ruler checks run on System.Threading timers, whose callbacks move back to the UI thread through
 * ControlExtensions.Invoke before touching the control. Changeable controls label editing, the
 * background colour and the ruler. Nested accessible objects expose the nodes to accessibility
 * clients.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Siemens.Automation.PMC.Business;
using Siemens.Automation.PMC.S7DosApi;

namespace Siemens.Automation.PMC.Controls.TreeExplorer
{
  public class ItemTreeView : TreeView
  {
    /// <summary>
    /// Fires every SCROLL_TREE_DELAY ms while enabled. DragEnter enables it, and DragDrop,
    /// DragLeave and MouseUp disable it, so edge scrolling only happens during a drag.
    /// </summary>
    private readonly System.Windows.Forms.Timer scrollTimer = new System.Windows.Forms.Timer();

    public ItemTreeView()
    {
      InitializeComponent();

      scrollTimer.Interval = SCROLL_TREE_DELAY;

      scrollTimer.Tick += ScrollTimer_Tick;

      DragDrop += m_TreeViewContent_DragDrop;
      DragOver += m_TreeViewContent_DragOver;
      DragEnter += m_TreeViewContent_DragEnter;
      DragLeave += m_TreeViewContent_DragLeave;
      MouseLeave += m_TreeViewContent_MouseLeave;
      MouseUp += m_TreeViewContent_MouseUp;
      MouseMove += m_TreeViewContent_MouseMove;

      // The ruler starts hidden and disabled, so it never takes input. ShowInsertionRuler moves
      // it, and the drag handlers show or hide it.
      m_InsertionRuler = new PictureBox();
      ((ISupportInitialize)(m_InsertionRuler)).BeginInit();
      m_InsertionRuler.Anchor = AnchorStyles.Left | AnchorStyles.Right;
      m_InsertionRuler.BackColor = Color.Red;
      m_InsertionRuler.Enabled = false;
      m_InsertionRuler.Location = new Point(2, 99);
      m_InsertionRuler.Name = "m_InsertionRuler";
      m_InsertionRuler.Size = new Size(126, 3);
      m_InsertionRuler.TabIndex = 10;
      m_InsertionRuler.TabStop = false;
      m_InsertionRuler.Visible = false;
      Controls.Add(m_InsertionRuler);
      ((ISupportInitialize)(m_InsertionRuler)).EndInit();

      // The callbacks are stored once, so every threading timer created during a drag reuses the
      // same delegate.
      m_TimerInsertionRulerDelegate = OnTimerInsertionRuler;
      m_TimerExpandNodeDelegate = OnTimerExpandNode;

      SetStyle(ControlStyles.DoubleBuffer, true);
      SetStyle(ControlStyles.AllPaintingInWmPaint, false);
      SetStyle(ControlStyles.ResizeRedraw, true);
      SetStyle(ControlStyles.SupportsTransparentBackColor, true);

      LineColor = SystemColors.GrayText;

      // MouseMove starts this 50 ms poll, and TimerPositionPollTick stops it once the pointer is
      // outside the control.
      timerToolTipPositionPoll = new System.Windows.Forms.Timer
      {
        Interval = 50
      };
      timerToolTipPositionPoll.Tick += TimerPositionPollTick;
    }

    protected override CreateParams CreateParams
    {
      get
      {
        // The extra style bit is ORed into the base parameters, which are read when the window
        // handle is created. A later change takes effect only if the handle is recreated.
        CreateParams cp = base.CreateParams;
        cp.Style |= 0x80;
        return cp;
      }
    }

    /// <summary>
    /// The tree is stored in Tag, so the getter returns null when Tag holds anything else. Setting
    /// it rebuilds the nodes at once.
    /// </summary>
    public ItemTree ItemTree
    {
      get
      {
        return Tag as ItemTree;
      }
      set
      {
        Tag = value;
        RefreshNodes();
      }
    }

    public void RefreshNodes()
    {
      // Expanded nodes are remembered by their Item, not by their TreeNode, because the TreeNodes
      // are discarded and recreated below. Fill creates the new nodes for the same Item instances,
      // so membership in the set still matches.
      HashSet<Item> extendedItems = new HashSet<Item>();

      GetExtendedNodes(extendedItems, Nodes);

      Nodes.Clear();
      if (ItemTree != null)
      {
        Fill(ItemTree);
      }

      SetExtendedNodes(extendedItems, Nodes);
    }

    /// <summary>
    /// Expand extended nodes for all nodes in the tree.
    /// </summary>
    private void SetExtendedNodes(HashSet<Item> items, TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        // The set is cast to IEnumerable<object> so that node.Tag, typed as object, can be passed.
        // A node whose Tag is not an Item matches no Item in the set.
        if (((IEnumerable<object>)items).Contains(node.Tag))
        {
          node.Expand();
        }
        SetExtendedNodes(items, node.Nodes);
      }
    }

    /// <summary>
    /// Detect extended nodes for all nodes in the tree.
    /// </summary>
    private void GetExtendedNodes(HashSet<Item> items, TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        if (node.IsExpanded)
        {
          // A node whose Tag is not an Item adds null to the set.
          items.Add(node.Tag as Item);
        }
        GetExtendedNodes(items, node.Nodes);
      }
    }

    /// <summary>
    /// Gets the <see cref="TreeNode" /> that was right-clicked.
    /// </summary>
    /// <value>The right clicked node.</value>
    public TreeNode RightClickedNode
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets the display mode for items.
    /// </summary>
    public ItemDisplayMode ItemDisplayMode
    {
      get;
      set;
    }

    /// <summary>
    /// Gets or sets if the item tree structur is changeable. 
    /// </summary>
    /// <value><c>true</c> if the item tree is changeable; otherwise, <c>false</c>.</value>
    public bool Changeable
    {
      get
      {
        return m_Changeable;
      }

      set
      {
        m_Changeable = value;
        // LabelEdit follows Changeable, so in-place renaming is only possible while the tree is
        // changeable. A fixed tree gets a light grey-blue background instead of the window colour.
        LabelEdit = value;
        if (value)
        {
          BackColor = SystemColors.Window;
        }
        else
        {
          BackColor = Color.FromArgb(238, 241, 244);
        }
      }
    }

    /// <summary>
    /// Gets or sets whether the insertion ruler is visible.
    /// </summary>
    public bool InsertionRulerVisible
    {
      get { return m_InsertionRuler.Visible; }
      set { m_InsertionRuler.Visible = value; }
    }

    public bool ReadOnly
    {
      get; set;
    }

    /// <summary>
    /// Gets or sets whether the tree is drawn normally instead of owner drawn.
    /// </summary>
    public bool DrawModeNormal
    {
      get
      {
        return DrawMode == TreeViewDrawMode.Normal;
      }

      set
      {
        if (value)
        {
          DrawMode = TreeViewDrawMode.Normal;
        }
        else
        {
          DrawMode = TreeViewDrawMode.OwnerDrawAll;
          // Owner drawing widens the indent to 22 pixels. Switching back to Normal leaves Indent
          // as it was.
          Indent = 22;
        }
      }
    }

    /// <summary>
    /// Clear this item tree view.
    /// </summary>
    public void Clear()
    {
      // Empties both the visible nodes and the underlying ItemTree. RefreshNodes, by contrast,
      // only rebuilds the nodes.
      Nodes.Clear();
      if (ItemTree != null)
      {
        ItemTree.Clear();
      }
    }

    /// <summary>
    /// Returns all tree nodes.
    /// </summary>
    public IEnumerable<TreeNode> GetTreeNodes()
    {
      return GetTreeNodes(Nodes);
    }

    public void OnTestExpandNode(object timerObject)
    {
      // Runs on the UI thread EXPAND_NODE_DELAY ms after DragOver scheduled it. The node expands
      // only if it is still under the pointer and the left button is still down, so a hover the
      // drag has already left does not expand.
      TreeNode node = timerObject as TreeNode;

      Point mouseClientPosition = PointToClient(Control.MousePosition);
      TreeNode nodeUnderMouse = GetNodeAt(mouseClientPosition);

      if (nodeUnderMouse == node && Control.MouseButtons == MouseButtons.Left)
      {
        node.Expand();
      }
    }

    public void OnTimerExpandNode(object timerObject)
    {
      // System.Threading.Timer calls this on a thread-pool thread, so the check is marshalled to
      // the UI thread.
      ControlExtensions.Invoke(this, () => OnTestExpandNode(timerObject));
    }

    public void OnTestVisibility(object timerObject)
    {
      // The comparisons are strict, so a pointer exactly at X = 0 or X = Width counts as outside
      // and hides the ruler. While the left button stays down inside the control, another check is
      // scheduled INSERTION_RULER_DELAY ms later, so checks repeat until the pointer leaves.
      Point mouseClientPosition = PointToClient(Control.MousePosition);

      if (mouseClientPosition.X <= 0 || mouseClientPosition.Y <= 0 || mouseClientPosition.X >= Width || mouseClientPosition.Y >= Height)
      {
        m_InsertionRuler.Visible = false;
      }
      else
      {
        if (Control.MouseButtons == MouseButtons.Left)
        {
          m_TimerInsertionRuler = new System.Threading.Timer(m_TimerInsertionRulerDelegate, null, INSERTION_RULER_DELAY, 0);
        }
      }
    }

    public void OnTimerInsertionRuler(object timerObject)
    {
      ControlExtensions.Invoke(this, () => OnTestVisibility(timerObject));
    }

    public TreeNode GetInsertionNode(int x, int y, ref bool insertAsChild)
    {
      // The lower half of a row means "insert as child". With ItemHeight 18, y = 40 gives 40 % 18
      // = 4, below 9, so false; y = 50 gives 14 ≥ 9, so true.
      insertAsChild = ((y % ItemHeight) >= (ItemHeight / 2));

      return GetNodeAt(new Point(x, y));
    }

    private void ShowInsertionRuler(int xScreen, int yScreen)
    {
      Point screenPosition = new Point(xScreen, yScreen);
      Point clientPosition = PointToClient(screenPosition);

      int itemHeight = ItemHeight;

      int xPosition, yPosition;

      int oneNodeIndent = Indent;

      // In the lower half of a row, the ruler goes under that row and is indented past the node's
      // level; in the upper half, it goes above the row at X = 0. Example with ItemHeight 18,
      // Indent 22 and client Y 50 over a level-1 node: 50 % 18 = 14 ≥ 9, x = 1·23 + 22 = 45, row =
      // 50 / 18 + 1 = 3, top = 3·18 − 1 = 53. Client Y 40 gives x = 0, row 2, top 35.
      if ((clientPosition.Y % itemHeight) >= (itemHeight / 2))
      {
        TreeNode nodeUnderMouse = GetNodeAt(clientPosition);

        if (nodeUnderMouse != null)
        {
          xPosition = (nodeUnderMouse.Level * (Indent + 1)) + oneNodeIndent;
        }
        else
          xPosition = 0;

        yPosition = clientPosition.Y / itemHeight + 1;
      }
      else
      {
        xPosition = 0;
        yPosition = clientPosition.Y / itemHeight;
      }

      // Subtracting one pixel centres the 3-pixel ruler on the boundary between two rows.
      m_InsertionRuler.Location = new Point(xPosition, (yPosition * itemHeight) - 1);
    }

    private void m_TreeViewContent_DragDrop(object sender, DragEventArgs e)
    {
      // Only stops scrolling and hides the ruler. Nothing in this handler moves any node.
      scrollTimer.Enabled = false;
      if (m_Changeable)
      {
        m_InsertionRuler.Visible = false;
      }
    }

    private void m_TreeViewContent_DragEnter(object sender, DragEventArgs e)
    {
      // The drop is accepted only when the tree is changeable and the incoming effect is Move or
      // Copy. Otherwise the effect is forced to None. Any pending ruler timer is disposed before
      // it is replaced.
      if (m_Changeable && (e.Effect == DragDropEffects.Move || e.Effect == DragDropEffects.Copy))
      {
        m_InsertionRuler.Visible = true;
        ShowInsertionRuler(e.X, e.Y);
        if (m_TimerInsertionRuler != null)
        {
          m_TimerInsertionRuler.Dispose();
        }
        m_TimerInsertionRuler = new System.Threading.Timer(m_TimerInsertionRulerDelegate, null, INSERTION_RULER_DELAY, 0);
      }
      else
        e.Effect = DragDropEffects.None;

      scrollTimer.Enabled = true;
    }

    private void m_TreeViewContent_DragLeave(object sender, EventArgs e)
    {
      scrollTimer.Enabled = false;
      if (m_Changeable)
      {
        m_InsertionRuler.Visible = false;
      }
    }

    private void m_TreeViewContent_DragOver(object sender, DragEventArgs e)
    {
      if (m_Changeable)
      {
        // The ruler follows the pointer on every DragOver. A collapsed node that has children gets
        // an expand check scheduled EXPAND_NODE_DELAY ms later, and OnTestExpandNode expands it
        // only if the hover is still current.
        Point p = PointToClient(new Point(e.X, e.Y));

        TreeNode node = GetNodeAt(p);

        ShowInsertionRuler(e.X, e.Y);

        if (e.Effect != DragDropEffects.None)
        {
          if (node != null && node.Nodes.Count > 0)
          {
            if (!node.IsExpanded)
            {
              m_TimerExpandNode = new System.Threading.Timer(m_TimerExpandNodeDelegate, node, EXPAND_NODE_DELAY, 0);
            }
          }
        }
      }
    }

    private void m_TreeViewContent_MouseMove(object sender, MouseEventArgs e)
    {
      Point mousePosition = PointToClient(Control.MousePosition);

      TreeNode nodeUnderMouse = GetNodeAt(mousePosition);

      if (nodeUnderMouse != null)
      {
        // Tooltip polling starts when the node's right edge lies beyond the control's width,
        // meaning its text is cut off, and the pointer is to the right of the node's left edge.
        if (!(mousePosition.X > nodeUnderMouse.Bounds.Left - 25) || !(mousePosition.X < nodeUnderMouse.Bounds.Left && nodeUnderMouse.Tag is Item))
        {
          if (nodeUnderMouse.Bounds.Right > Width)
          {
            if (mousePosition.X > nodeUnderMouse.Bounds.Left)
            {
              timerToolTipPositionPoll.Enabled = true;
            }
          }
        }
      }
    }

    private void m_TreeViewContent_MouseLeave(object sender, EventArgs e)
    {
      if (m_Changeable)
      {
        // The leave position is passed as timer state, but OnTestVisibility reads the current
        // pointer position instead.
        Point mouseLocation = PointToClient(Control.MousePosition);
        if (m_TimerInsertionRuler != null)
        {
          m_TimerInsertionRuler.Dispose();
        }

        m_TimerInsertionRuler = new System.Threading.Timer(m_TimerInsertionRulerDelegate, mouseLocation, INSERTION_RULER_DELAY, 0);
      }
    }

    private void m_TreeViewContent_MouseUp(object sender, MouseEventArgs e)
    {
      scrollTimer.Enabled = false;
    }

    /// <summary>
    /// Lazy depth-first pre-order walk: each node is yielded before its children. Every level adds
    /// one nested iterator.
    /// </summary>
    private IEnumerable<TreeNode> GetTreeNodes(TreeNodeCollection nodes)
    {
      foreach (TreeNode node in nodes)
      {
        yield return node;
        foreach (var nodeChild in GetTreeNodes(node.Nodes))
        {
          yield return nodeChild;
        }
      }
    }

    private IEnumerable<TreeNode> GetFirstLevelTreeNodes()
    {
      return Nodes.Cast<TreeNode>();
    }

    private void Fill(ItemTree itemTree)
    {
      // Tag is assigned directly instead of through the ItemTree setter, which would call
      // RefreshNodes again. After the build, only the first root node is expanded.
      Nodes.Clear();
      Tag = itemTree;
      Fill(itemTree, itemTree.Items, Nodes);
      if (Nodes.Count > 0)
      {
        Nodes[0].Expand();
      }
    }

    private void Fill(ItemTree tree, ItemCollection items, TreeNodeCollection nodes)
    {
      foreach (Item item in items)
      {
        // The node text comes from the tree's Strategy key. The selected image index matches the
        // normal one, so the icon stays the same on selection.
        TreeNode node = new TreeNode(tree.Strategy.GetKey(item));
        node.Tag = item;
        node.ImageIndex = node.SelectedImageIndex = item.ImageIndex;

        nodes.Add(node);
        Fill(tree, item.Items, node.Nodes);
      }
    }

    private void TimerPositionPollTick(object sender, EventArgs e)
    {
      Point mousePosition = PointToClient(Control.MousePosition);
      // Only Y is shifted by Bounds.Top to compare against Bounds in parent coordinates, and X
      // stays client-relative. Polling stops once that point falls outside.
      mousePosition.Y = mousePosition.Y + Bounds.Top;

      if (!Bounds.Contains(mousePosition))
      {
        timerToolTipPositionPoll.Enabled = false;
      }
    }

    private void ScrollTimer_Tick(object sender, EventArgs e)
    {
      Point p = PointToClient(Control.MousePosition);
      TreeNode nodeUnderMouse = GetNodeAt(p);

      // Nothing scrolls when no node is under the pointer, for example in the empty area below the
      // last node.
      if (nodeUnderMouse == null)
      {
        return;
      }

      // Within 30 pixels of the top or bottom edge, the neighbouring visible node is scrolled into
      // view. Each tick moves at most one row, so the tree scrolls about five rows per second.
      if (p.Y < 30)
      {
        if (nodeUnderMouse.PrevVisibleNode != null)
        {
          nodeUnderMouse = nodeUnderMouse.PrevVisibleNode;
          nodeUnderMouse.EnsureVisible();
          Refresh();
        }
      }
      else if (p.Y > (Size.Height - 30))
      {
        if (nodeUnderMouse.NextVisibleNode != null)
        {
          nodeUnderMouse = nodeUnderMouse.NextVisibleNode;
          nodeUnderMouse.EnsureVisible();
          Refresh();
        }
      }
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemTreeView));
      this.StatusImages = new System.Windows.Forms.ImageList(this.components);
      this.ToolTipImages = new System.Windows.Forms.ImageList(this.components);
      this.SuspendLayout();
      // 
      // StatusImages
      // 
      this.StatusImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("StatusImages.ImageStream")));
      this.StatusImages.TransparentColor = System.Drawing.Color.Transparent;
      this.StatusImages.Images.SetKeyName(0, "modified8x8.png");
      this.StatusImages.Images.SetKeyName(1, "synchron8x8.png");
      // 
      // ToolTipImages
      // 
      this.ToolTipImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ToolTipImages.ImageStream")));
      this.ToolTipImages.TransparentColor = System.Drawing.Color.Transparent;
      this.ToolTipImages.Images.SetKeyName(0, "modified11x12.png");
      this.ToolTipImages.Images.SetKeyName(1, "synchron11x12.png");
      this.ResumeLayout(false);
    }

    protected override void WndProc(ref Message m)
    {
      base.WndProc(ref m);
      // Once the base class has handled message 0xf, the status node list is cleared.
      if (m.Msg == 0xf)
      {
        m_StatusNodes.Clear();
      }
    }

    protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
    {
      // ExpandAll raises BeforeExpand for each descendant. IsBusy lets those nested calls return
      // early instead of entering the Shift branch again while Shift is still held.
      if (IsBusy)
        return;
      if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
      {
        // Shift-expand cancels the single-level expand and opens the whole subtree instead.
        e.Cancel = true;
        IsBusy = true;
        e.Node.ExpandAll();
        IsBusy = false;
      }
      else
      {
        base.OnBeforeExpand(e);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The Graphics from OnHandleCreated, the designer components and the tooltip poll timer are
      // all released in this one branch.
      if (disposing && (m_Graphics != null))
      {
        m_Graphics.Dispose();
        m_Graphics = null;
        if (components != null)
        {
          components.Dispose();
        }
        timerToolTipPositionPoll.Tick -= TimerPositionPollTick;
        timerToolTipPositionPoll.Dispose();
      }
      base.Dispose(disposing);
    }

    protected override void OnHandleCreated(EventArgs e)
    {
      base.OnHandleCreated(e);
      // Creates a Graphics for the new handle and keeps it until Dispose.
      m_Graphics = CreateGraphics();
    }

    protected override AccessibleObject CreateAccessibilityInstance()
    {
      return new ItemTreeAccessibleObject(this);
    }

    /// <summary>
    /// The accessibility root reports the top-level nodes as its children. ElementAt walks the node
    /// collection up to the requested index.
    /// </summary>
    public class ItemTreeAccessibleObject : ControlAccessibleObject
    {
      private readonly ItemTreeView m_ItemTreeView;

      public ItemTreeAccessibleObject(ItemTreeView itemTreeView)
        : base(itemTreeView)
      {
        m_ItemTreeView = itemTreeView;
      }

      public override int GetChildCount()
      {
        return m_ItemTreeView.GetFirstLevelTreeNodes().Count();
      }

      public override AccessibleObject GetChild(int index)
      {
        return new ItemNodeAccessibleObject(m_ItemTreeView.GetFirstLevelTreeNodes().ElementAt(index));
      }
    }

    public class ItemNodeAccessibleObject : AccessibleObject
    {
      private readonly TreeNode m_Node;
      private readonly Item m_Item;

      public override Rectangle Bounds
      {
        get
        {
          // Node bounds are in tree client coordinates, so they are converted to screen
          // coordinates through the owning TreeView.
          return m_Node.TreeView.RectangleToScreen(m_Node.Bounds);
        }
      }

      public override string Name
      {
        get
        {
          // Falls back to the node text when no explicit accessible name is set.
          string name = base.Name;
          if (name == null)
          {
            name = m_Node.Text;
          }

          return name;
        }
        set
        {
          m_Node.Name = value;
        }
      }

      public override AccessibleRole Role
      {
        get
        {
          return AccessibleRole.OutlineItem;
        }
      }

      public override AccessibleStates State
      {
        get
        {
          // A node is reported as Collapsed only when it has children, so a leaf is neither
          // expanded nor collapsed.
          AccessibleStates states = AccessibleStates.Default;
          if (m_Node.IsSelected)
            states |= AccessibleStates.Selected;
          if (m_Node.IsExpanded)
            states |= AccessibleStates.Expanded;
          else if (m_Node.GetNodeCount(false) > 0)
            states |= AccessibleStates.Collapsed;
          if (!m_Node.IsVisible)
            states |= AccessibleStates.Invisible;

          return states;
        }
      }

      public override int GetChildCount()
      {
        return m_Node.GetNodeCount(false);
      }

      public override AccessibleObject GetChild(int index)
      {
        // Walks the siblings from FirstNode, one step per index value.
        TreeNode childNode = m_Node.FirstNode;
        for (int i = 0; i < index; i++)
        {
          childNode = childNode.NextNode;
        }
        return new ItemNodeAccessibleObject(childNode);
      }

      public ItemNodeAccessibleObject(TreeNode node)
      {
        m_Node = node;
        // Expects the node's Tag to be an Item, as Fill sets it. A Tag of another non-null type
        // makes this cast throw InvalidCastException.
        m_Item = (Item)m_Node.Tag;
      }
    }

    /// <summary>
    /// All three delays are in milliseconds: the hover time before a collapsed node expands, the
    /// ruler visibility recheck interval, and the edge scroll tick.
    /// </summary>
    private const int EXPAND_NODE_DELAY = 1000;
    private const int INSERTION_RULER_DELAY = 100;
    private const int SCROLL_TREE_DELAY = 200;
    private const int NOIMAGE = -1;
    private readonly System.Windows.Forms.Timer timerToolTipPositionPoll;
    private readonly PictureBox m_InsertionRuler;
    private readonly List<TreeNode> m_StatusNodes = new List<TreeNode>();
    private System.Threading.Timer m_TimerInsertionRuler;
    private readonly TimerCallback m_TimerInsertionRulerDelegate;

    private readonly TimerCallback m_TimerExpandNodeDelegate;

    private System.Windows.Forms.ImageList StatusImages;
    private Graphics m_Graphics;
    private IContainer components;
    private System.Threading.Timer m_TimerExpandNode;
    /// <summary>
    /// True only while a Shift-expand is running ExpandAll.
    /// </summary>
    private bool IsBusy;
    private ImageList ToolTipImages;
    private bool m_Changeable = true;
  }
}
