namespace InteractiveLearn
{
    partial class HelpForm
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
            this.helptxt = new System.Windows.Forms.Label();
            this.okbut = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // helptxt
            // 
            this.helptxt.BackColor = System.Drawing.Color.White;
            this.helptxt.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.helptxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.helptxt.Location = new System.Drawing.Point(12, 12);
            this.helptxt.Name = "helptxt";
            this.helptxt.Padding = new System.Windows.Forms.Padding(6);
            this.helptxt.Size = new System.Drawing.Size(476, 390);
            this.helptxt.TabIndex = 1;
            this.helptxt.Text = "helptxt";
            // 
            // okbut
            // 
            this.okbut.Location = new System.Drawing.Point(204, 412);
            this.okbut.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.okbut.Name = "okbut";
            this.okbut.Size = new System.Drawing.Size(92, 30);
            this.okbut.TabIndex = 0;
            this.okbut.Text = "Close";
            this.okbut.UseVisualStyleBackColor = true;
            this.okbut.Click += new System.EventHandler(this.okbut_Click);
            // 
            // HelpForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 454);
            this.Controls.Add(this.okbut);
            this.Controls.Add(this.helptxt);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HelpForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "iTrainer - Help";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label helptxt;
        private System.Windows.Forms.Button okbut;
    }
}
