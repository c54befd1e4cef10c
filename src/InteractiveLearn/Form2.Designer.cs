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
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.toolpic = new System.Windows.Forms.PictureBox();
            this.ramzor = new System.Windows.Forms.PictureBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.toolpic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ramzor)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(157, 175);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(92, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.label1.Location = new System.Drawing.Point(32, 84);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.label1.Size = new System.Drawing.Size(349, 89);
            this.label1.TabIndex = 1;
            this.label1.Text = "label1";
            this.label1.Click += new System.EventHandler(this.label1_Click);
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
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(413, 247);
            this.ControlBox = false;
            this.Controls.Add(this.ramzor);
            this.Controls.Add(this.toolpic);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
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

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox toolpic;
        private System.Windows.Forms.PictureBox ramzor;
        private System.Windows.Forms.Timer timer1;
    }
}
