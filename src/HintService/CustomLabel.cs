/*
 * Draws a label as a rounded speech balloon with a pointer on its right side, and clips the
 * control to that shape. OnPaint first strokes the outline and sets Region through lbl_Paint, then
 * draws the text inside the same rectangle inset by 5 pixels. GetRoundRectGP builds the outline,
 * using AddPoint and the shared m_last_point field to join the pointer's two edges.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace HintService
{
    public class CustomLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            Pen Pen = new Pen(Color.Black);
            lbl_Paint(e);
            Rectangle RectText = this.ClientRectangle;
            // The rightmost 16 pixels are kept free for the pointer; with a 240-pixel-wide label,
            // the text box spans x 5 to 219 after the inset.
            RectText.Width -= 16;
            RectText.Inflate(-5, -5);
            DrawText(e.Graphics, this.Font, this.Text, Pen, RectText);
            Pen.Dispose();
        }

        private void DrawText(Graphics g, Font ff, string txt, Pen p, Rectangle Rect)
        {
            TextFormatFlags flags;
            if (RightToLeft == RightToLeft.Yes) flags
            = TextFormatFlags.Bottom | TextFormatFlags.Right | TextFormatFlags.RightToLeft | TextFormatFlags.WordBreak;
            else flags = TextFormatFlags.Bottom | TextFormatFlags.WordBreak;
              TextRenderer.DrawText(g, txt, ff, Rect, SystemColors.ControlText, flags);
        }

        private void lbl_Paint(PaintEventArgs e)
        {
            // Draw rounded border for balloon
            GraphicsPath gp;
            Rectangle rect = this.ClientRectangle;

            rect.Width -= 16;
            Pen pen = new Pen(Color.Black, 3);
            gp = GetRoundRectGP(rect, 10);
            e.Graphics.DrawPath(pen, gp);
            pen.Dispose();
            gp.Dispose();

            // Growing the rectangle by one pixel before building the region keeps more of the
            // outside of the 3-pixel stroke within the visible area.
            rect.Inflate(1, 1);
            gp = GetRoundRectGP(rect, 10);
            this.Region = new Region(gp);
            gp.Dispose();
        }

        private GraphicsPath GetRoundRectGP(Rectangle r, int radius)
        {
            GraphicsPath gp = new GraphicsPath();

            gp.StartFigure();

            // Top line
            gp.AddLine(r.X + radius, r.Y, r.X + r.Width - (radius * 2), r.Y);

            // Top-right arc
            gp.AddArc(r.X + r.Width - (radius * 2), r.Y, radius * 2, radius * 2, 270, 90);

            // Arrow
            m_last_point.X = r.X + r.Width;
            m_last_point.Y = r.Y + radius;

            // The pointer runs from the end of the top-right arc at (right, top + radius) out to
            // (right + 16, top), then back to (right, top + radius + 12); GraphicsPath joins its
            // end to the next arc with a straight segment.
            AddPoint(gp, r.X + r.Width + 16, r.Y);
            AddPoint(gp, r.X + r.Width, r.Y + radius + 12);

            // Bottom-right arc (no line drawn for arrow)
            gp.AddArc(r.X + r.Width - (2 * radius), r.Y + r.Height - (2 * radius), radius * 2, radius * 2, 0, 90);

            // Bottom line
            gp.AddLine(r.X + r.Width - (2 * radius), r.Y + r.Height, r.X + radius, r.Y + r.Height);

            // Bottom left arc
            gp.AddArc(r.X, r.Y + r.Height - (2 * radius), radius * 2, radius * 2, 90, 90);

            // Left line
            gp.AddLine(r.X, r.Y + r.Height - (2 * radius), r.X, r.Y + radius);

            // Top left arc
            gp.AddArc(r.X, r.Y, radius * 2, radius * 2, 180, 90);

            gp.CloseFigure();
            return gp;
        }

        /// <summary>
        /// Adds a segment from the previous point to (x, y) and makes (x, y) the new start, so
        /// m_last_point must be set before the first call.
        /// </summary>
        private void AddPoint(GraphicsPath gp, int x, int y)
        {
            gp.AddLine(m_last_point.X, m_last_point.Y, x, y);
            m_last_point.X = x;
            m_last_point.Y = y;
        }
        private Point m_last_point = new Point();
    }
}
