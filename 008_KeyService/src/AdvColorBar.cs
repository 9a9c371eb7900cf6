/*
 * Draws a rounded level bar whose filled part shows where Value lies between Minimum and Maximum.
 * Every property setter stores its value and calls Invalidate. OnPaint then rebuilds the whole
 * picture from the fields: the full bar in the bar colours first, then the elapsed part over it in
 * the elapsed colours. The control takes no input, and SmallChange and LargeChange are stored but
 * not read here.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace AdvColorBar
{
    /// <summary>
    /// The level bar of the OSDs: a rounded bar from Minimum to Maximum whose part up to Value is
    /// painted in the elapsed colours, the rest in the bar colours.
    /// </summary>
    public class AdvColorBar : Control
    {
        private int mMinimum = 0;
        private int mMaximum = 100;
        private int mValue = 0;
        private Orientation mOrientation = Orientation.Horizontal;
        /// <summary>
        /// Inner colours fill a shape and outer colours draw its outline; by default the bar is
        /// dark and the elapsed part light.
        /// </summary>
        private Color mBarInnerColor = Color.DarkSlateBlue;
        private Color mBarOuterColor = Color.DarkSlateBlue;
        private Color mElapsedInnerColor = Color.LightGray;
        private Color mElapsedOuterColor = Color.LightGray;
        /// <summary>
        /// Corner size of the whole bar; RoundRect shrinks it to fit the rectangle.
        /// </summary>
        private Size mBorderRoundRectSize = new Size(8, 8);
        /// <summary>
        /// Corner size used for the elapsed part; no thumb is drawn.
        /// </summary>
        private Size mThumbRoundRectSize = new Size(8, 8);

        public AdvColorBar()
        {
            // UserPaint with AllPaintingInWmPaint leaves all drawing to OnPaint with no separate
            // background erase, and the double buffer keeps frequent Value changes from
            // flickering.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// Raising Minimum past Value drags Value up, and lowering Maximum below Value drags it
        /// down: Value 30 becomes 20 when Maximum is set to 20. The new bound is not compared with
        /// the other bound.
        /// </summary>
        public int Minimum { get { return mMinimum; } set { mMinimum = value; if (mValue < value) mValue = value; Invalidate(); } }
        public int Maximum { get { return mMaximum; } set { mMaximum = value; if (mValue > value) mValue = value; Invalidate(); } }

        /// <summary>Kept between Minimum and Maximum.</summary>
        public int Value
        {
            get { return mValue; }
            // Clamped into the range, so 150 in 0..100 stores 100 and -5 stores 0.
            set { mValue = Math.Max(mMinimum, Math.Min(mMaximum, value)); Invalidate(); }
        }

        public uint SmallChange { get; set; }
        public uint LargeChange { get; set; }
        public Orientation Orientation { get { return mOrientation; } set { mOrientation = value; Invalidate(); } }
        public Color BarInnerColor { get { return mBarInnerColor; } set { mBarInnerColor = value; Invalidate(); } }
        public Color BarOuterColor { get { return mBarOuterColor; } set { mBarOuterColor = value; Invalidate(); } }
        public Color ElapsedInnerColor { get { return mElapsedInnerColor; } set { mElapsedInnerColor = value; Invalidate(); } }
        public Color ElapsedOuterColor { get { return mElapsedOuterColor; } set { mElapsedOuterColor = value; Invalidate(); } }
        public Size BorderRoundRectSize { get { return mBorderRoundRectSize; } set { mBorderRoundRectSize = value; Invalidate(); } }
        public Size ThumbRoundRectSize { get { return mThumbRoundRectSize; } set { mThumbRoundRectSize = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // One pixel smaller than the control, so the right and bottom edges of the outline
            // stay inside the client area.
            Rectangle bar = new Rectangle(0, 0, Width - 1, Height - 1);
            // Value 25 in 0..100 gives 0.25. A 200-pixel-wide horizontal bar (bar width 199) then
            // fills (int)49.75 = 49 pixels. A 100-pixel-tall vertical bar fills 24 pixels starting
            // at y 74. A range where Maximum is not above Minimum fills nothing.
            float part = mMaximum > mMinimum ? (float)(mValue - mMinimum) / (mMaximum - mMinimum) : 0f;
            // A vertical bar fills from the bottom, a horizontal one from the left.
            Rectangle elapsed = mOrientation == Orientation.Vertical
                ? new Rectangle(0, (int)(bar.Height * (1 - part)), bar.Width, (int)(bar.Height * part))
                : new Rectangle(0, 0, (int)(bar.Width * part), bar.Height);
            // Antialiasing smooths the corner arcs.
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            PaintRoundRect(e.Graphics, bar, mBarInnerColor, mBarOuterColor, mBorderRoundRectSize);
            // At Minimum the elapsed width or height is 0 and only the bar is drawn; otherwise the
            // elapsed part is painted after the bar so it covers it.
            if (elapsed.Width > 0 && elapsed.Height > 0)
                PaintRoundRect(e.Graphics, elapsed, mElapsedInnerColor, mElapsedOuterColor, mThumbRoundRectSize);
        }

        /// <summary>
        /// The path, brush and pen are disposed after each call.
        /// </summary>
        private static void PaintRoundRect(Graphics g, Rectangle r, Color inner, Color outer, Size round)
        {
            using (GraphicsPath path = RoundRect(r, round))
            using (Brush brush = new SolidBrush(inner))
            using (Pen pen = new Pen(outer))
            {
                g.FillPath(brush, path);
                g.DrawPath(pen, path);
            }
        }

        private static GraphicsPath RoundRect(Rectangle r, Size round)
        {
            // The corner size is capped at the rectangle's size and kept at least 1, so round 8x8
            // on an elapsed part 5 pixels wide gives arcs 5 wide.
            int w = Math.Max(1, Math.Min(round.Width, r.Width)), h = Math.Max(1, Math.Min(round.Height, r.Height));
            GraphicsPath path = new GraphicsPath();
            // Corner arcs go clockwise from the top-left, each sweeping 90 degrees; the path joins
            // consecutive arcs with straight edges, and CloseFigure adds the left side.
            path.AddArc(r.Left, r.Top, w, h, 180, 90);
            path.AddArc(r.Right - w, r.Top, w, h, 270, 90);
            path.AddArc(r.Right - w, r.Bottom - h, w, h, 0, 90);
            path.AddArc(r.Left, r.Bottom - h, w, h, 90, 90);
            path.CloseFigure();
            return path;
        }
    }
}
