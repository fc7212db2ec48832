/*
 * Stacks its children like a StackPanel and draws border lines in bands of fixed height from the
 * top down to the panel's height. Each side of ItemBorder with a positive thickness gets its own
 * pen in ItemBorderBrush. With the default zero thickness nothing is drawn. Line positions follow
 * LineHeight, not the real heights of the children.
 */
namespace Siemens.Common.UI.Controls
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

    public class TIAPortalPanel : StackPanel
    {
        public static readonly DependencyProperty ItemBorderBrushProperty =
            DependencyProperty.Register("ItemBorderBrush", typeof(Brush), typeof(TIAPortalPanel), new UIPropertyMetadata(Brushes.White));

        public static readonly DependencyProperty ItemBorderProperty =
            DependencyProperty.Register("ItemBorder", typeof(Thickness), typeof(TIAPortalPanel), new UIPropertyMetadata(new Thickness(0)));

        public static readonly DependencyProperty LineHeightProperty =
            DependencyProperty.Register("LineHeight", typeof(int), typeof(TIAPortalPanel), new UIPropertyMetadata(20));

        public int LineHeight
        {
            get { return (int)GetValue(LineHeightProperty); }
            set { SetValue(LineHeightProperty, value); }
        }

        public Brush ItemBorderBrush
        {
            get { return (Brush)GetValue(ItemBorderBrushProperty); }
            set { SetValue(ItemBorderBrushProperty, value); }
        }

        public Thickness ItemBorder
        {
            get { return (Thickness)GetValue(ItemBorderProperty); }
            set { SetValue(ItemBorderProperty, value); }
        }


        protected override void OnRender(DrawingContext dc)
        {
            // The base call draws the background first, so the lines land on top of it, and the
            // children still render above both.
            base.OnRender(dc);

            // Bands start at 0, LineHeight, 2×LineHeight and so on while the start is below
            // ActualHeight. With a height of 50 and the default of 20, bands start at 0, 20 and
            // 40, and the last one reaches 60, past the panel's edge.
            for (double i = 0; i < ActualHeight; i = i + LineHeight)
            {
                if (this.ItemBorder.Left > 0)
                {
                    Pen borderpen = new Pen(this.ItemBorderBrush, this.ItemBorder.Left);
                    // The side lines sit exactly on x 0 and on ActualWidth, so half of each pen's
                    // width falls outside the panel.
                    dc.DrawLine(borderpen, new Point(0.0, i), new Point(0.0, i + LineHeight));
                }
                if (this.ItemBorder.Right > 0)
                {
                    Pen borderpen = new Pen(this.ItemBorderBrush, this.ItemBorder.Right);
                    dc.DrawLine(borderpen, new Point(this.ActualWidth, i), new Point(this.ActualWidth, i + LineHeight));
                }
                if (this.ItemBorder.Top > 0)
                {
                    Pen borderpen = new Pen(this.ItemBorderBrush, this.ItemBorder.Top);
                    dc.DrawLine(borderpen, new Point(0, i), new Point(this.ActualWidth, i));
                }
                if (this.ItemBorder.Bottom > 0)
                {
                    Pen borderpen = new Pen(this.ItemBorderBrush, this.ItemBorder.Bottom);
                    // The bottom line is shifted half a unit below the band's end. With LineHeight
                    // 20 it lies at 20.5, just under the next band's top line at 20.
                    dc.DrawLine(borderpen, new Point(0, i + LineHeight + 0.5), new Point(this.ActualWidth, i + LineHeight + 0.5));
                }
            }
        }
    }
}
