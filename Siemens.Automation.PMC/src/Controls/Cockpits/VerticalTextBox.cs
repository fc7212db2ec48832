using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;


namespace Siemens.Automation.PMC.Controls.Cockpits
{
  /// <summary>
  /// Class manages a vertically rendered text label.
  /// </summary>
  public class VerticalTextBox
  {
    #region Private Member

    private string m_Text = string.Empty;
    private Font m_Font = new Font("Microsoft Sans Serif", 8.25f);
    private Color m_TextColor = Color.Black;
    private Color m_BackColor = Color.Transparent;
    private Rectangle m_ClientRectangle;
    private StringFormat m_StringFormat;
    private const float m_FontSizeDefault = 8.25f;
    #endregion

    #region Public Properties

    /// <summary>
    /// Gets or sets text string 
    /// </summary>
    public string Text
    {
      get { return m_Text; }
      set { m_Text = value; }
    }

    /// <summary>
    /// Gets or sets font used to paint text
    /// </summary>
    public Font Font
    {
      get { return m_Font; }
      set { m_Font = value; }
    }

    /// <summary>
    /// Gets or sets rectangle where text should be painted
    /// </summary>
    public Rectangle ClientRectangle
    {
      get { return m_ClientRectangle; }
      set { m_ClientRectangle = value; }
    }

    /// <summary>
    /// Gets or sets color used to text characters
    /// </summary>
    public Color TextColor
    {
      get { return m_TextColor; }
      set { m_TextColor = value; }
    }

    /// <summary>
    /// Gets or sets background color
    /// </summary>
    public Color BackColor
    {
      get { return m_BackColor; }
      set { m_BackColor = value; }
    }

    /// <summary>
    /// Gets or sets StringFormat used to paint text
    /// </summary>
    public StringFormat StringFormat
    {
      get { return m_StringFormat; }
      set { m_StringFormat = value; }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="VerticalTextBox"/> class.
    /// </summary>
    /// <param name="text">Text to text box</param>
    /// <param name="clientRectangle">Rectangle in which to draw text</param>
    public VerticalTextBox(string text, System.Drawing.Rectangle clientRectangle)
    {
      m_Text = text;
      m_ClientRectangle = clientRectangle;
      // Centers the text both ways in the rotated box; the instance keeps this format unless it is
      // replaced through the StringFormat property.
      m_StringFormat = new StringFormat();
      m_StringFormat.Alignment = StringAlignment.Center;
      m_StringFormat.LineAlignment = StringAlignment.Center;
    }

    #endregion

    #region Draw Methods

    /// <summary>
    /// Draw the Text in the right orientation inside the Rectangle
    /// </summary>
    /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs" /> instance containing the event data.</param>
    public void Draw(System.Windows.Forms.PaintEventArgs e)
    {
      // Fill background rectangle with BckColor if btnBackcolor not transparent
      if (m_BackColor != Color.Transparent)
      {
        Brush backBrush = new SolidBrush(this.BackColor);
        e.Graphics.FillRectangle(backBrush, m_ClientRectangle);
        backBrush.Dispose();
      }

      // Draw text
      if (m_Text != string.Empty)
      {
        Brush textBrush = new SolidBrush(m_TextColor);

        // Paint Text
        Draw(e.Graphics, m_Text, m_Font, textBrush, m_ClientRectangle, m_StringFormat);
        textBrush.Dispose();
      }
    }

    /// <summary>
    /// Draws this instance.
    /// </summary>
    /// <param name="g">Graphics</param>
    /// <param name="text">Text to draw</param>
    /// <param name="font">Font of the text</param>
    /// <param name="brush">Brush</param>
    /// <param name="textBox">Client rectangle in which to draw text</param>
    /// <param name="format">StringFormat</param>
    public static void Draw(System.Drawing.Graphics g, string text, System.Drawing.Font font, Brush brush, System.Drawing.Rectangle textBox, StringFormat format)
    {
      GraphicsState state = g.Save();
      // Width and height are swapped because the layout box lies in the rotated space: its width
      // runs along the rectangle's height. A 40x120 box gives a 120x40 layout rect.
      Rectangle rect = new Rectangle(0, 0, textBox.Height, textBox.Width);

      // The origin moves to the bottom-left corner before rotating, so after the -90 degree turn
      // the text reads upward and the swapped rect covers the original rectangle exactly.
      g.TranslateTransform(textBox.Left, textBox.Bottom);
      g.RotateTransform(-90);

      Font font2 = null;
      // Measured after the transform is set, with no layout box, so the width is the length of the
      // text on one line.
      SizeF size = g.MeasureString(text, font);
      if (size.Width > textBox.Height)
      {
        // Scales the font in proportion to the overflow. With an 8.25 font, text measuring 200 and
        // a height of 100, the new size is 4.125.
        float size2 = font.Size * textBox.Height / size.Width;
        // The size is clamped to 1, so very long text or a height near zero still gets a usable
        // font, although it may still not fit.
        if (size2 < 1)
        {
          size2 = 1;
        }
        // The caller's font is only replaced locally; font2 records that this method owns the new
        // font and must dispose it.
        font2 = font = new Font(font.Name, size2, font.Style);
      }

      g.DrawString(text, font, brush, rect, format);

      // Only the font created here is disposed; the caller's font stays untouched.
      if (font2 != null)
      {
        font2.Dispose();
      }

      // Restores the caller's transform so later drawing is not rotated or shifted.
      g.Restore(state);
    }

    /// <summary>
    /// Draws the specified g.
    /// </summary>
    /// <param name="g">The graphics object</param>
    /// <param name="text">Text string to draw</param>
    /// <param name="font">Font to use</param>
    /// <param name="brush">Color as brush</param>
    /// <param name="textBox">Rectangle in which to draw the string</param>
    public static void Draw(System.Drawing.Graphics g, string text, System.Drawing.Font font, Brush brush, System.Drawing.Rectangle textBox)
    {
      // Uses a centered format matching the constructor's default, and disposes it because it is
      // created here.
      StringFormat format = new StringFormat();
      format.LineAlignment = StringAlignment.Center;
      format.Alignment = StringAlignment.Center;
      Draw(g, text, font, brush, textBox, format);
      format.Dispose();
    }

    /// <summary>
    /// Draws the specified e.
    /// </summary>
    /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs" /> instance containing the event data.</param>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <param name="brush">The brush.</param>
    /// <param name="textBox">The client rectangle in which to draw the text.</param>
    /// <param name="format">The StringFormat.</param>
    public static void Draw(PaintEventArgs e, string text, Font font, Brush brush, System.Drawing.Rectangle textBox, StringFormat format)
    {
      // Skips drawing when the box lies wholly outside the area being repainted.
      if (textBox.IntersectsWith(e.ClipRectangle))
      {
        Draw(e.Graphics, text, font, brush, textBox, format);
      }
    }

    /// <summary>
    /// Draws the specified e.
    /// </summary>
    /// <param name="e">The <see cref="System.Windows.Forms.PaintEventArgs" /> instance containing the event data.</param>
    /// <param name="text">The text.</param>
    /// <param name="font">The font.</param>
    /// <param name="brush">The brush.</param>
    /// <param name="textBox">The client rectangle in which to draw the text.</param>
    public static void Draw(PaintEventArgs e, string text, Font font, Brush brush, System.Drawing.Rectangle textBox)
    {
      if (textBox.IntersectsWith(e.ClipRectangle))
      {
        Draw(e.Graphics, text, font, brush, textBox);
      }
    }


    /// <summary>
    /// Creates a font with the given name, size and style.
    /// </summary>
    /// <param name="g">The graphics object</param>
    /// <param name="text">Text string to fit into rectangle</param>
    /// <param name="fontName">Font name</param>
    /// <param name="fontSize">Font size</param>
    /// <param name="fontStyle">Font style</param>
    /// <returns></returns>
    public static Font FitFont(Graphics g, string text, string fontName, float fontSize, FontStyle fontStyle)
    {
      float fitFontSize = fontSize;
      Font fitFont;

      // The text and graphics are not used; the font keeps the requested size, and the caller owns
      // and must dispose it.
      fitFont = new Font(fontName, fitFontSize, fontStyle);

      return fitFont;
    }
    #endregion
  }
}
