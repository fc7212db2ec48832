/*
 * A window drawn by its own default style that stays out of the taskbar by default, closes through
 * a close button in its template and is dragged by its title bar. The template must supply a
 * Button named PART_Close and an element named PART_TitleBar, because OnApplyTemplate casts and
 * subscribes to both without null checks. CloseButtonVisibility defaults to Collapsed, and the
 * code here only stores it.
 */
namespace Siemens.Common.UI.Controls
{
	using Siemens.Common.UI.Utilities;
	using System.Windows;
	using System.Windows.Controls;

    public class ToolWindow : Window
    {
        public static readonly DependencyProperty CloseButtonVisibilityProperty =
                DependencyProperty.Register("CloseButtonVisibility", typeof(System.Windows.Visibility), typeof(ToolWindow), new FrameworkPropertyMetadata(Visibility.Collapsed));

        static ToolWindow()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolWindow), new FrameworkPropertyMetadata(typeof(ToolWindow)));
            // Overriding the metadata changes only the default, so a ShowInTaskbar value set on an
            // instance still wins.
            Window.ShowInTaskbarProperty.OverrideMetadata(typeof(ToolWindow), new FrameworkPropertyMetadata(BooleanBoxes.FalseBox));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Button closeButton = (Button)GetTemplateChild("PART_Close");
            FrameworkElement titleBar = GetTemplateChild("PART_TitleBar") as FrameworkElement;

            closeButton.Click += OnCloseButtonClick;

            titleBar.PreviewMouseLeftButtonDown += (sender, e) =>
                {
                    // DragMove needs the left mouse button to be down, which holds inside this
                    // left-button-down handler.
                    DragMove();
                };
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        public Visibility CloseButtonVisibility
        {
            get { return (Visibility)GetValue(CloseButtonVisibilityProperty); }
            set { SetValue(CloseButtonVisibilityProperty, value); }
        }


    }

}
