namespace InteractiveLearn
{
    partial class Form2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.okbut = new System.Windows.Forms.Button();
            this.msglbl = new System.Windows.Forms.Label();
            this.toolpic = new System.Windows.Forms.PictureBox();
            this.ramzor = new System.Windows.Forms.PictureBox();
            this.blinktimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.toolpic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ramzor)).BeginInit();
            this.SuspendLayout();
            // 
            // okbut
            // 
            this.okbut.Location = new System.Drawing.Point(157, 175);
            this.okbut.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.okbut.Name = "okbut";
            this.okbut.Size = new System.Drawing.Size(92, 30);
            this.okbut.TabIndex = 0;
            this.okbut.Text = "OK";
            this.okbut.UseVisualStyleBackColor = true;
            this.okbut.Click += new System.EventHandler(this.okbut_Click);
            // 
            // msglbl
            // 
            this.msglbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.msglbl.Location = new System.Drawing.Point(32, 84);
            this.msglbl.Name = "msglbl";
            this.msglbl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.msglbl.Size = new System.Drawing.Size(349, 89);
            this.msglbl.TabIndex = 1;
            this.msglbl.Text = "label1";
            this.msglbl.Click += new System.EventHandler(this.msglbl_Click);
            // 
            // toolpic
            // 
            this.toolpic.BackColor = System.Drawing.Color.White;
            this.toolpic.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.toolpic.Location = new System.Drawing.Point(288, 14);
            this.toolpic.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.toolpic.Name = "toolpic";
            this.toolpic.Size = new System.Drawing.Size(84, 58);
            this.toolpic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.toolpic.TabIndex = 2;
            this.toolpic.TabStop = false;
            // 
            // ramzor
            // 
            this.ramzor.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ramzor.Location = new System.Drawing.Point(12, 14);
            this.ramzor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ramzor.Name = "ramzor";
            this.ramzor.Size = new System.Drawing.Size(64, 59);
            this.ramzor.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ramzor.TabIndex = 3;
            this.ramzor.TabStop = false;
            // 
            // blinktimer
            // 
            this.blinktimer.Interval = 500;
            this.blinktimer.Tick += new System.EventHandler(this.blinktimer_Tick);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 247);
            this.ControlBox = false;
            this.Controls.Add(this.ramzor);
            this.Controls.Add(this.toolpic);
            this.Controls.Add(this.msglbl);
            this.Controls.Add(this.okbut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form2";
            this.ShowInTaskbar = false;
            this.Text = "iTrainer";
            this.Load += new System.EventHandler(this.Form2_Load);
            ((System.ComponentModel.ISupportInitialize)(this.toolpic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ramzor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button okbut;
        private System.Windows.Forms.Label msglbl;
        private System.Windows.Forms.PictureBox toolpic;
        private System.Windows.Forms.PictureBox ramzor;
        private System.Windows.Forms.Timer blinktimer;
    }
}
