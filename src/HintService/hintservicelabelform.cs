using System;
using System.Windows.Forms;
using System.Drawing;

namespace HintService
{
    public class Hint
    {
        private const int LINELEN = 20;

        CustomLabel l;
        PictureBox mainpic;
        Size mainpicsize;
        public Font m_font;
        Control mainf;
        HintData m_hd = new HintData();
        Point m_pinform = new Point();

        public Hint(PictureBox mainpic, Control fparent,Font tfont)
        {
            m_font = tfont;
            this.mainpic = mainpic;
            l = new CustomLabel();
            mainf = fparent;
            fparent.Controls.Add(l);
            l.Visible = false;
            l.Width = 240;
            l.BackColor = Color.FromKnownColor(KnownColor.Info);
            l.BorderStyle = BorderStyle.None;
            l.RightToLeft = RightToLeft.No;
            l.Font = tfont;
            l.Click += new System.EventHandler(this.lbl_Click);
        }

        public void SetRTLMode(bool RTLmode)
        {
            if (RTLmode)
                l.RightToLeft = RightToLeft.Yes;
            else
                l.RightToLeft = RightToLeft.No;
        }

        private void lbl_Click(object sender, EventArgs e)
        {
        }
        public void ShowHint(HintData H)
        {
            if (H == null) return;

            H.set(m_hd);
            if (mainpic.Image != null)
                mainpicsize = mainpic.Image.Size;
            else
            {
                mainpicsize.Width = 0; mainpicsize.Height = 0;
            }

            l.Text = H.text;
            l.BringToFront();

            m_pinform = mainpic.PointToScreen(H.picpos);
            m_pinform.X -= mainf.Left;
            m_pinform.Y -= mainf.Top;
            ShowHintNoUpdate(CalcResizedPicPos());
        }

        public void HideHint()
        {
            if (l.Visible)
            {
                mainpic.Refresh();
                l.Visible = false;
            }
        }

        //Preparing the data and showing the hint. The graphics object is created here since we measure the required area for the text
        public void ShowHintNoUpdate(Point piclocation)
        {
            Graphics G = l.CreateGraphics();

            l.Height = Convert.ToInt32(G.MeasureString(l.Text, m_font, l.Width - LINELEN).Height + l.Font.SizeInPoints * 2);
            G.Dispose();
            l.Location = new Point(piclocation.X - l.Width + 16, piclocation.Y - 12);
            
            l.Visible = true;
        }
        // Checking for visibility
        public bool IsHintShown()
        {
            return l.Visible;
        }

        public bool IsMouseOverHintLabel(Point pMouse) 
        {
            if (pMouse.X >= l.Location.X && pMouse.X <= l.Location.X + l.Size.Width
                    && pMouse.Y >= l.Location.Y && pMouse.Y <= l.Location.Y + l.Size.Height)
                return true;
            else
                return false;
        }

        public void UpdateHint()
        {
            if (mainpicsize.Width == 0) return;
            ShowHintNoUpdate(CalcResizedPicPos());
        }
        Point CalcResizedPicPos()
        {
            if (mainpicsize.Width > 0)
            {
                int resizingX = 1000 * mainpic.Width / mainpicsize.Width+1;
                int resizingY = 1000 * mainpic.Height / mainpicsize.Height+1;

                Point pp = new Point(m_hd.picpos.X * resizingX / 1000, 
                                            m_hd.picpos.Y * resizingY / 1000);

                Point pin = mainpic.PointToScreen(pp);
                pin.X -= mainf.Left;
                pin.Y -= mainf.Top + 36;
                return pin;
            }
            else
            {
                Point pin = mainf.PointToScreen(mainpic.Parent.Location);
                pin.X -= (mainf.Left +40);
                pin.Y -= mainf.Top -(mainpic.Parent.Height / 2);
                return pin;
            }
        }
    }

    public class HintData
    {
        public string text;
        public Point picpos;
        public HintData Clone()
        {
            HintData hdclone = new HintData();
            hdclone.picpos.X=picpos.X;
            hdclone.picpos.Y = picpos.Y;
            hdclone.text=text;
            return hdclone;
        }
        public void set(HintData hd)
           {
                hd.picpos.X = picpos.X;
               hd.picpos.Y = picpos.Y;
               hd.text = text;
           }
    }
}
