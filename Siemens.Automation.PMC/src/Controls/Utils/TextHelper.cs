namespace Siemens.Automation.PMC.Controls.Utils
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Drawing;
  using Siemens.Automation.PMC.Business;
  using Siemens.Automation.PMC.Utils;

  /// <summary>
  /// Represents each symbol in a given text.
  /// </summary>
  public class Token
  {
    /// <summary>
    /// A combined style; Process checks single flags in it with IsSet.
    /// </summary>
    public readonly ScriptType Type;

    public readonly string Value;

    /// <summary>
    /// Initializes a new instance of the <see cref="Token"/> class.
    /// </summary>
    /// <param name="typ">The typ.</param>
    /// <param name="value">The value.</param>
    public Token(ScriptType typ, string value)
    {
      Type = typ;
      Value = value;
    }


    /// <summary>
    /// Initializes a new instance of the <see cref="Token" /> class.
    /// </summary>
    /// <param name="typ">The typ.</param>
    /// <param name="value">The value.</param>
    /// <param name="start">The start position.</param>
    /// <param name="width">The width.</param>
    /// <param name="top">The top position</param>
    public Token(ScriptType typ, string value, float start, float width, float top)
    {
      Type = typ;
      Value = value;
      Width = width;
      Start = start;
      // Top is the vertical offset from the baseline of normal text. It is negative for
      // superscript, which moves the run up.
      Top = top;
    }

    /// <summary>
    /// Gets or sets the start of the first symbol in a Token. Start was measured from the beginning of a text or line.
    /// </summary>
    /// <value>The start position.</value>
    public float Start { get; set; }

    /// <summary>
    /// Gets or sets the width of a Token.
    /// </summary>
    /// <value>The width.</value>
    public float Width { get; set; }

    /// <summary>
    /// Gets or sets the top length of the first char.
    /// </summary>
    /// <value>The top.</value>
    public float Top { get; set; }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override String ToString()
    {
      return string.Format(CultureInfo.InvariantCulture, "{{{0},{1}}}", Type, Value);
    }
  }

  /// <summary>
  /// Represents a given text as <see cref="Token"/>.
  /// </summary>
  public class Tokens : IEnumerable<Token>
  {
    /// <summary>
    /// Gets or sets the base text that was used to create tokens.
    /// </summary>
    /// <value>The base text.</value>
    public String BaseText { get; set; }

    /// <summary>
    /// Gets or sets the total width in px.
    /// </summary>
    /// <value>The total width in px.</value>
    public float TotalWidthInPx { get; set; }

    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1" /> that can be used to iterate through the collection.</returns>
    public IEnumerator<Token> GetEnumerator()
    {
      return m_FinalTokens.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    /// <summary>
    /// Adds the specified token.
    /// </summary>
    /// <param name="token">The token.</param>
    public void Add(Token token)
    {
      // Tokens added here are not merged or measured until Process or GetPlainText runs.
      m_Tokens.Add(token);
    }

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear()
    {
      m_Tokens.Clear();
      m_FinalTokens.Clear();
    }

    /// <summary>
    /// Processes the specified g. The widths of each token will be set.
    /// </summary>
    /// <param name="g">The g.</param>
    /// <param name="font">The font.</param>
    public void Process(Graphics g, Font font)
    {
      float totalWidth = 0;

      // Merging runs first, so each width is measured over a whole run of one style, not piece by
      // piece.
      ZippTokens();

      foreach (var finaleToken in m_FinalTokens)
      {
        // Runs lie end to end: each run starts where the previous ones end. For example, widths 10
        // and 6 give starts 0 and 10, and a total of 16.
        var start = totalWidth;
        var width = Graphic.MeasureTokenWidth(g, new Token(finaleToken.Type, finaleToken.Value), font);
        finaleToken.Width = width;
        finaleToken.Start = start;
        float topPosition;
        if (finaleToken.Type.IsSet(ScriptType.SubScript))
        {
          // The factors apply to font.Size, in the font's own unit. For size 10, subscript drops
          // by 5.5 and superscript rises by 2.3.
          topPosition = font.Size * 0.55f;
        }
        else if (finaleToken.Type.IsSet(ScriptType.SuperScript))
        {
          topPosition = -font.Size * 0.23f;
        }
        else
        {
          topPosition = 0;
        }

        finaleToken.Top = topPosition;
        totalWidth += width;
      }
      TotalWidthInPx = totalWidth;
    }

    /// <summary>
    /// Processes the specified gx. The widths of each token will be set.
    /// </summary>
    /// <param name="g">The g.</param>
    /// <param name="font">The font.</param>
    public void Process(DevExpress.XtraPrinting.IGraphics g, Font font)
    {
      float totalWidth = 0;

      ZippTokens();

      foreach (var finaleToken in m_FinalTokens)
      {
        var start = totalWidth;
        // The printing path measures the run text directly in pixels, while the screen path goes
        // through Graphic.MeasureTokenWidth.
        var width = g.MeasureString(finaleToken.Value, font, GraphicsUnit.Pixel).Width;
        finaleToken.Width = width;
        finaleToken.Start = start;
        float topPosition;
        if (finaleToken.Type.IsSet(ScriptType.SubScript))
        {
          topPosition = font.Size * 0.55f;
        }
        else if (finaleToken.Type.IsSet(ScriptType.SuperScript))
        {
          topPosition = -font.Size * 0.23f;
        }
        else
        {
          topPosition = 0;
        }

        finaleToken.Top = topPosition;
        totalWidth += width;
      }
      TotalWidthInPx = totalWidth;
    }

    /// <summary>
    /// Tokens with the same {@link ScriptType} are zipped together.
    /// </summary>
    private void ZippTokens()
    {
      // With no tokens added, the merged list is left as it was, so after Clear it stays empty.
      if (m_Tokens.Count == 0)
      {
        return;
      }

      m_FinalTokens.Clear();

      var lastType = m_Tokens[0].Type;
      var lastValue = string.Empty;
      foreach (var token in m_Tokens)
      {
        // Only neighbouring tokens are merged. For example, the types A A B A give three runs:
        // "AA", "B" and "A".
        if (token.Type != lastType)
        {
          m_FinalTokens.Add(new Token(lastType, lastValue));
          lastType = token.Type;
          lastValue = string.Empty;
        }
        lastValue += token.Value;
      }

      // Only the last run gets a trailing space, and only when it is italic, so its width includes
      // that space.
      if (lastType.IsSet(ScriptType.Italic))
      {
        m_FinalTokens.Add(new Token(lastType, lastValue + @" "));
      }
      else
      {
        m_FinalTokens.Add(new Token(lastType, lastValue));
      }
    }

    /// <summary>
    /// Returns a <see cref="System.String" /> that represents this instance.
    /// </summary>
    /// <returns>
    /// A <see cref="System.String" /> that represents this instance.
    /// </returns>
    public override String ToString()
    {
      return m_FinalTokens.Aggregate(string.Empty, (current, finaleToken) => current + finaleToken.Value);
    }

    /// <summary>
    /// Gets the plain text.
    /// </summary>
    /// <returns></returns>
    public string GetPlainText()
    {
      // GetPlainText merges again from the added tokens. ToString alone returns the result of the
      // last merge.
      ZippTokens();
      return ToString();
    }

    /// <summary>
    /// List of final tokens.
    /// </summary>
    private readonly List<Token> m_FinalTokens = new List<Token>();

    /// <summary>
    /// List of tokens
    /// </summary>
    private readonly List<Token> m_Tokens = new List<Token>();
  }
}
