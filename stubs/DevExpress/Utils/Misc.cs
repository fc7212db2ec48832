// Stands in for small DevExpress.Utils helpers (Animation, Win, Menu, LookAndFeel, Data) of the DevExpress WinForms suite.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Animation
{
    using DevExpress.Utils;

    public abstract class BaseTransition { }
    public class FadeTransition : BaseTransition { }

    public class Transition
    {
        public Control Control { get; set; }
        public BaseTransition TransitionType { get; set; }
        public WaitingIndicatorProperties WaitingIndicatorProperties { get; } = new WaitingIndicatorProperties();
    }

    public class WaitingIndicatorProperties { public string Caption { get; set; } public string Description { get; set; } public AppearanceObject AppearanceCaption { get; } = new AppearanceObject(); }

    public class TransitionCollection : List<Transition>
    {
        /// <summary>The transition of the control; one is added when it has none.</summary>
        public Transition this[Control control]
        {
            get
            {
                var transition = Find(t => t.Control == control);
                if (transition == null) { transition = new Transition { Control = control }; Add(transition); }
                return transition;
            }
        }
    }

    public class TransitionManager : Component
    {
        public TransitionManager() { }
        public TransitionCollection Transitions { get; } = new TransitionCollection();
        public int FrameCount { get; set; }
        public int FrameInterval { get; set; }
        public bool ShowWaitingIndicator { get; set; }
        public bool IsTransition { get; private set; }
        public void StartTransition(Control control) { IsTransition = true; }
        public void EndTransition() { IsTransition = false; }
    }
}

namespace DevExpress.Utils.Win
{
    public interface IPopupControl
    {
        Form PopupWindow { get; }
    }
}

namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { }

    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();
        public string SkinName { get; set; }
        public LookAndFeelStyle Style { get; set; }
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum CollectionChangeAction { Add, Remove, Refresh }

    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(CollectionChangeAction action, int controllerRow) { Action = action; ControllerRow = controllerRow; }
        public CollectionChangeAction Action { get; }
        public int ControllerRow { get; }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.Utils
{
    /// <summary>Mouse event arguments a handler can mark handled.</summary>
    public class DXMouseEventArgs : System.Windows.Forms.MouseEventArgs
    {
        public DXMouseEventArgs(System.Windows.Forms.MouseEventArgs e) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { }
        public bool Handled { get; set; }
        public static DXMouseEventArgs GetMouseArgs(System.Windows.Forms.MouseEventArgs e) => e as DXMouseEventArgs ?? new DXMouseEventArgs(e);
    }
}
