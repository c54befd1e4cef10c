/*
 * Shows a single balloon label over a parent control, with its pointer placed at a point given in
 * the image pixels of a picture box. ShowHint copies the HintData, remembers the image's natural
 * size and positions the balloon through CalcResizedPicPos and ShowHintNoUpdate. UpdateHint
 * repeats that placement after the picture box is resized, using the remembered size and the
 * copied data. HideHint and the query methods only read or toggle the balloon's visibility.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace HintService
{
    public class Hint
    {
        private const int LINELEN = 20;

        CustomLabel balloon;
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
            balloon = new CustomLabel();
            mainf = fparent;
            // The balloon is a child of fparent, so its Location is in fparent's client
            // coordinates; it starts hidden.
            fparent.Controls.Add(balloon);
            balloon.Visible = false;
            balloon.Width = 240;
            balloon.BackColor = Color.FromKnownColor(KnownColor.Info);
            balloon.BorderStyle = BorderStyle.None;
            balloon.RightToLeft = RightToLeft.No;
            balloon.Font = tfont;
            balloon.Click += new System.EventHandler(this.lbl_Click);
        }

        public void SetRTLMode(bool RTLmode)
        {
            if (RTLmode)
                balloon.RightToLeft = RightToLeft.Yes;
            else
                balloon.RightToLeft = RightToLeft.No;
        }

        private void lbl_Click(object sender, EventArgs e)
        {
        }
        public void ShowHint(HintData H)
        {
            if (H == null) return;

            H.CopyTo(m_hd);
            if (mainpic.Image != null)
                mainpicsize = mainpic.Image.Size;
            else
            {
                // With no image the remembered size is zeroed, which makes UpdateHint do nothing
                // and makes CalcResizedPicPos anchor to the picture's parent instead.
                mainpicsize.Width = 0; mainpicsize.Height = 0;
            }

            balloon.Text = H.text;
            balloon.BringToFront();

            m_pinform = mainpic.PointToScreen(H.picpos);
            m_pinform.X -= mainf.Left;
            m_pinform.Y -= mainf.Top;
            ShowHintNoUpdate(CalcResizedPicPos());
        }

        public void HideHint()
        {
            if (balloon.Visible)
            {
                mainpic.Refresh();
                balloon.Visible = false;
            }
        }

        //Preparing the data and showing the hint. The graphics object is created here since we measure the required area for the text
        public void ShowHintNoUpdate(Point piclocation)
        {
            Graphics G = balloon.CreateGraphics();

            // Height is the measured text height at the balloon width less LINELEN, plus twice the
            // font size in points; for example, 40 pixels of text in a 9-point font gives 58.
            balloon.Height = Convert.ToInt32(G.MeasureString(balloon.Text, m_font, balloon.Width - LINELEN).Height + balloon.Font.SizeInPoints * 2);
            G.Dispose();
            // The balloon's left edge goes Width − 16 pixels left of the point, and its top goes
            // 12 pixels above it.
            balloon.Location = new Point(piclocation.X - balloon.Width + 16, piclocation.Y - 12);
            
            balloon.Visible = true;
        }
        // Checking for visibility
        public bool IsHintShown()
        {
            return balloon.Visible;
        }

        /// <summary>
        /// The point must be in the parent's coordinates, as Location is; points on the edges count
        /// as inside.
        /// </summary>
        public bool IsMouseOverHintLabel(Point pMouse) 
        {
            if (pMouse.X >= balloon.Location.X && pMouse.X <= balloon.Location.X + balloon.Size.Width
                    && pMouse.Y >= balloon.Location.Y && pMouse.Y <= balloon.Location.Y + balloon.Size.Height)
                return true;
            else
                return false;
        }

        public void UpdateHint()
        {
            // If an image was present at the last ShowHint, this also shows the balloon again even
            // when it had been hidden.
            if (mainpicsize.Width == 0) return;
            ShowHintNoUpdate(CalcResizedPicPos());
        }
        Point CalcResizedPicPos()
        {
            if (mainpicsize.Width > 0)
            {
                // Scale factors are in thousandths, plus one: an 800-pixel image in a 400-pixel
                // box gives 1000*400/800+1 = 501, so picpos.X 200 maps to 200*501/1000 = 100.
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

    /// <summary>
    /// Holds the hint text and its target point in image pixels; CopyTo fills an existing instance,
    /// while Clone creates a new one.
    /// </summary>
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
        public void CopyTo(HintData hd)
           {
                hd.picpos.X = picpos.X;
               hd.picpos.Y = picpos.Y;
               hd.text = text;
           }
    }
}
