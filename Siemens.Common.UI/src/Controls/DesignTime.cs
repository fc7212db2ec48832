/*
 * Provides two int attached properties that replace an ItemsControl's items with placeholder
 * strings, but only inside a designer, so a layout can be previewed without data. Items fills in
 * words from a fixed four-word list, and IndexLabel fills in index numbers. Both clear the
 * existing items first, so whichever was set last decides what is shown. Outside design mode, or
 * on an element that is not an ItemsControl, setting either one stores the value and does nothing
 * else.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Siemens.Common.UI.Controls;

namespace Siemens.Common.UI.Controls
{
    /// <summary>
    /// DesignTime mode helper properties
    /// 
    /// Usage
    /// ~~~
    /// &lt;Grid>
    ///     &lt;Grid.RowDefinitions>
    ///         &lt;RowDefinition Height="Auto" />
    ///         &lt;RowDefinition />
    ///     &lt;/Grid.RowDefinitions>
    ///     
    ///     &lt;StackPanel Name="buttons" uicl:DesignTime.Items="3" uicl:DesignTime.IndexLabel="True">
    ///         &lt;StackPanel.Resources>
    ///             &lt;Style TargetType="Button">
    ///                 &lt;Setter Property="MinHeight" Value="20" />
    ///                 &lt;Setter Property="MinWidth" Value="20" />
    ///                 &lt;Setter Property="Margin" Value="1"/>
    ///             &lt;/Style>
    ///         &lt;/StackPanel.Resources>
    ///     &lt;/StackPanel>
    /// &lt;/Grid>
    /// ~~~
    /// </summary>
    public class DesignTime
    {
        public static readonly DependencyProperty IndexLabelProperty =
            DependencyProperty.RegisterAttached("IndexLabel", typeof(int), typeof(DesignTime),
                new FrameworkPropertyMetadata(0, IndexLabelChanged));

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.RegisterAttached("Items", typeof(int), typeof(DesignTime),
                new FrameworkPropertyMetadata(0, ItemsChanged));

        private static readonly string[] _garbage = new[] {"Lorem", "ipsum", "sid", "amet"};

        public static int GetItems(DependencyObject obj)
        {
            return (int) obj.GetValue(ItemsProperty);
        }

        public static void SetItems(DependencyObject obj, int value)
        {
            obj.SetValue(ItemsProperty, value);
        }

        public static int GetIndexLabel(DependencyObject obj)
        {
            return (int) obj.GetValue(IndexLabelProperty);
        }

        public static void SetIndexLabel(DependencyObject obj, int value)
        {
            obj.SetValue(IndexLabelProperty, value);
        }

        private static void ItemsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Checked against the target element, so at run time the attached value is stored but
            // never acts.
            if (!DesignerProperties.GetIsInDesignMode(sender))
                return;
            var control = sender as ItemsControl;
            if (control == null)
                return;

            // Items.Clear and Items.Add throw while ItemsSource is in use, so any bound source has
            // to be dropped before the collection is edited.
            control.ItemsSource = null; // important!
            control.Items.Clear();
            // The index wraps every four items, so Items="6" yields Lorem, ipsum, sid, amet,
            // Lorem, ipsum; zero or a negative count leaves the list empty.
            for (var i = 0; i < (int) e.NewValue; i++)
                control.Items.Add(_garbage[i%4]);
        }

        private static void IndexLabelChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if (!DesignerProperties.GetIsInDesignMode(sender))
                return;
            var control = sender as ItemsControl;
            if (control == null)
                return;

            control.ItemsSource = null; // important!
            control.Items.Clear();
            // IndexLabel="3" yields the strings "0", "1" and "2", counting from zero.
            for (var i = 0; i < (int) e.NewValue; i++)
                control.Items.Add(i.ToString());
        }
    }
}
