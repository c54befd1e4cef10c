/*
 * A modal message box that shows a text, a picture and an indicator that swaps between two images
 * every 500 ms until OK is pressed. The caller passes everything through ShowToolError, which
 * stores the values and then opens the dialog; Load then starts the blinking timer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace InteractiveLearn
{
    public partial class Form2 : Form
    {
        public Form2()
        {
            InitializeComponent();
        }

        private void Form2_Load(object sender, EventArgs e)
        {
            Icon = ActiveForm.Icon;
            CenterToScreen();
            // Tag must hold a boxed int before the first tick, because the tick casts it; the
            // timer is enabled only after this line.
            blinktimer.Tag = 1;
            blinktimer.Enabled = true;
        }

        public void ShowToolError(string txt, Image img, Image ramzorImgA, Image ramzorImgB, bool RTL)
        {
            toolpic.Image = img;
            if (RTL)
                msglbl.RightToLeft = RightToLeft.Yes;
            else
                msglbl.RightToLeft = RightToLeft.No;
            msglbl.Text = txt;
            // Both images are stored before ShowDialog, which raises Load and starts the timer, so
            // the first tick already has them.
            m_ramzorImgB = ramzorImgB;
            m_ramzorImgA = ramzorImgA;
            ShowDialog();
        }

        private void okbut_Click(object sender, EventArgs e)
        {
            blinktimer.Enabled = false;
            Close();
        }

        private void msglbl_Click(object sender, EventArgs e)
        {

        }

        private Image m_ramzorImgA;
        private Image m_ramzorImgB;

        private void blinktimer_Tick(object sender, EventArgs e)
        {
            // Tag flips 1 → 0 → 1. Starting from 1 in Load, the first tick shows image A and the
            // second shows image B.
            blinktimer.Tag = 1 - (int)blinktimer.Tag;
            if ((int)blinktimer.Tag == 1)
                ramzor.Image = m_ramzorImgB;
            else
                ramzor.Image = m_ramzorImgA;
        }

    }
}
