using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Resizing
{
    /// <summary>
    /// A control's place and size as parts of its parent's client area when it was recorded.
    /// </summary>
    public class initialrect
    {
        public double XposFactor;
        public double YposFactor;
        public double XsizeFactor;
        public double YsizeFactor;   // 0 until the parent's height is known
    }

    /// <summary>
    /// Keeps the recorded places of the form's controls and scales them to the form's present size.
    /// </summary>
    public class initialsizes
    {
        public Size form1size;

        Dictionary<string, initialrect> m_rects = new Dictionary<string, initialrect>();
        bool m_initdone = false;

        public void Add(Control c)
        {
            Update(c);
        }

        public void InitDone()
        {
            m_initdone = true;
        }

        public bool IsReady()
        {
            return m_initdone && form1size.Height > 0;
        }

        public initialrect GetRect(string name)
        {
            return m_rects[name];
        }

        /// <summary>
        /// Records the control again at its present place, so later resizes start from it.
        /// </summary>
        public void Update(Control c)
        {
            initialrect r = new initialrect();
            Size p = c.Parent.ClientSize;
            if (p.Width > 0)
            {
                r.XposFactor = (double)c.Left / p.Width;
                r.XsizeFactor = (double)c.Width / p.Width;
            }
            if (p.Height > 0)
            {
                r.YposFactor = (double)c.Top / p.Height;
                r.YsizeFactor = (double)c.Height / p.Height;
            }
            m_rects[c.Name] = r;
        }

        /// <summary>
        /// Scales the control, and first its parent when that is recorded too, to its parent's
        /// present size; a docked control keeps what its dock sets. The label stays just above it.
        /// </summary>
        public void ResizeControl(Control c, Label lbl)
        {
            if (m_rects.ContainsKey(c.Parent.Name))
                ResizeControl(c.Parent, null);
            initialrect r = m_rects[c.Name];
            Size p = c.Parent.ClientSize;
            int left = Scale(r.XposFactor, p.Width), width = Scale(r.XsizeFactor, p.Width);
            int top = Scale(r.YposFactor, p.Height), height = Scale(r.YsizeFactor, p.Height);
            switch (c.Dock)
            {
                case DockStyle.None:
                    c.SetBounds(left, top, width, height);
                    break;
                case DockStyle.Top:
                case DockStyle.Bottom:
                    c.Height = height;
                    break;
                case DockStyle.Left:
                case DockStyle.Right:
                    c.Width = width;
                    break;
            }
            if (lbl != null)
            {
                lbl.SetBounds(c.Left, c.Top - lbl.Height, c.Width, lbl.Height);
            }
        }

        static int Scale(double factor, int size)
        {
            return (int)Math.Round(factor * size);
        }
    }
}
