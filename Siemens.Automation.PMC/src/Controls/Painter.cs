/*
 * Produces the outline and paints the body of a tooltip-style panel. GetOutlinePath builds a
 * rectangle inset from Bounds. DrawOn fills that outline with a fixed background color and strokes
 * a one-pixel border around it. DrawOn reads Bounds only through GetOutlinePath, so Bounds must be
 * set before painting.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.Controls {
    public class Painter
    {

        #region Fields

        private Color borderColor = SystemColors.WindowFrame;
        private Color borderShadeColor = Color.White;
        private Padding borderShadeWidth = new Padding(3, 3, 2, 2);
        private int _arrowHeight = 10;
        private Color gradientColorBottom = SystemColors.GradientActiveCaption;
        private Color gradientColorTop = SystemColors.GradientInactiveCaption;

        /// <summary>
        /// Only its Right and Bottom values are read, and only by GetOutlinePath.
        /// </summary>
        private Rectangle bounds;

        #endregion

        #region Public properties

        public Rectangle Bounds
        {
            get
            {
                return this.bounds;
            }
            set
            {
                this.bounds = value;
            }
        }

        public int ArrowHeight
        {
            get
            {
                return _arrowHeight;
            }
            set
            {
                _arrowHeight = value;
            }
        }

        public int XOffset { get; set; }
        public int YOffset { get; set; }

        public ToolTipLocationEnum ToolTipType { get; set; }
        #endregion

        #region Public Colors

        public Color GradientColorTop
        {
            get { return gradientColorTop; }
            set { gradientColorTop = value; }
        }

        public Color GradientColorBottom
        {
            get { return gradientColorBottom; }
            set { gradientColorBottom = value; }
        }

        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Creates a path with the outline of the form.
        /// <para>Used by <see cref="Form.Region"/>. <see cref="GraphicsPath"/>)</para>
        /// </summary>
        public GraphicsPath GetOutlinePath()
        {
            var path = new GraphicsPath();
            // Left and top are fixed at 4 and 3 whatever the Bounds origin; for Bounds (0, 0, 200,
            // 100) the corners are (4,3), (198,3), (198,96) and (4,96).
            var pointsArray = new[] 
            { 
                new Point(4, 3),
                new Point(Bounds.Right - 2, 3),
                new Point(Bounds.Right - 2, Bounds.Bottom - 4),
                new Point(4, Bounds.Bottom - 4)
            };

            path.AddPolygon(pointsArray);
            path.CloseFigure();

            return path;
        }

        public void DrawOn(Graphics graph)
        {
            // The caller's smoothing mode is saved here and restored at the end, so painting
            // leaves that setting of the given Graphics as it was.
            var smoothingMode = graph.SmoothingMode;
            graph.SmoothingMode = SmoothingMode.HighQuality;
            var path = GetOutlinePath();
            // Clipping to the outline keeps the fill inside the polygon; the clip is reset before
            // the border is stroked, so the border is drawn without it.
            graph.Clip = new Region(path);

            var drawingBorder = new LinearGradientBrush(Bounds, GradientColorTop, GradientColorBottom, LinearGradientMode.Vertical);
            using (var drawBrush = new SolidBrush(PMC.Utils.SiemensColor.Tooltip_BackGround)){
                graph.FillPath(drawBrush, path); 
            }
           
          
            graph.ResetClip();
            graph.DrawPath(new Pen(new SolidBrush(PMC.Utils.SiemensColor.Tooltip_Border), 1), path);
            graph.SmoothingMode = smoothingMode;
        }

        #endregion


        
    }
}
