using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Siemens.Automation.PMC.Controls
{
    /// <summary>
    /// <para>/// This is a utility type (namesake with keyword <c>using</c>),
    /// not to be confused with C# 3.0's combo 'using' statement.</para>
    /// <para>"Using clause" is a pattern to have serveral lines of
    /// codes executed then roll back automatically.</para>
    /// </summary>
    public class UseAntiAlias : IDisposable
    {
        #region The Using Utility

        // these two needed for resoring old one.
        Graphics _g;
        SmoothingMode _old;

        #endregion

        #region Constructors and Destructor

        /// <summary>
        /// Saves the current smoothing mode and switches to anti-aliasing until Dispose, so use it
        /// in a using block on the same Graphics.
        /// </summary>
        public UseAntiAlias(Graphics g)
        {
            _g = g;
            _old = _g.SmoothingMode;
            _g.SmoothingMode = SmoothingMode.AntiAlias;
        }

        /// <summary>
        /// When these helpers are nested, they must be disposed in reverse order, or an outer
        /// setting is restored before an inner one.
        /// </summary>
        public void Dispose()
        {
            _g.SmoothingMode = _old;
        }

        #endregion
    }

    /// <summary>
    /// Same pattern for the text rendering hint: ClearTypeGridFit applies until Dispose puts the
    /// saved hint back.
    /// </summary>
    public class UseClearTypeGridFit : IDisposable
    {
        #region The Using Utility

        // these two needed for resoring old one.
        Graphics _g;
        TextRenderingHint _old;

        #endregion

        #region Constructors and Destructor

        public UseClearTypeGridFit(Graphics g)
        {
            _g = g;
            _old = _g.TextRenderingHint;
            _g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        }

        public void Dispose()
        {
            _g.TextRenderingHint = _old;
        }

        #endregion
    }


    /// <summary>
    /// Narrows the clip to the intersection of the current clip and the given shape, so drawing can
    /// only shrink and never leave the existing clip.
    /// </summary>
    public class UseClipping : IDisposable
    {
        #region The Using Utility

        // these two needed for resoring old one.
        Graphics _g;
        Region _old;

        #endregion

        #region Constructors and Destructor

        public UseClipping(Graphics g, GraphicsPath path)
        {
            _g = g;

            // save old clip
            _old = g.Clip;

            // set new clip:
            // intersect everything
            Region r = _old.Clone();
            // The intersection is taken on a clone so the saved region is still unchanged when
            // Dispose restores it.
            r.Intersect(path);
            _g.Clip = r;
            r.Dispose();
        }

        public UseClipping(Graphics g, Region region)
        {
            _g = g;

            // save old clip
            _old = g.Clip;

            // set new clip:
            // intersect everything
            Region r = _old.Clone();
            r.Intersect(region);
            _g.Clip = r;
            r.Dispose();
        }


        public void Dispose()
        {
            _g.Clip = _old;
            _old.Dispose();
        }

        #endregion
    }
}
