namespace InteractiveLearn
{
    partial class WebAccess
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebAccess));
            this.okbut = new System.Windows.Forms.Button();
            this.msglbl = new System.Windows.Forms.Label();
            this.QFileList = new System.Windows.Forms.ListView();
            this.loadtimer = new System.Windows.Forms.Timer(this.components);
            this.Downloadbut = new System.Windows.Forms.Button();
            this.ramzor2 = new System.Windows.Forms.PictureBox();
            this.ramzor = new System.Windows.Forms.PictureBox();
            this.versionlbl = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ramzor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ramzor)).BeginInit();
            this.SuspendLayout();
            // 
            // okbut
            // 
            this.okbut.Location = new System.Drawing.Point(395, 346);
            this.okbut.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.okbut.Name = "okbut";
            this.okbut.Size = new System.Drawing.Size(92, 30);
            this.okbut.TabIndex = 4;
            this.okbut.Text = "Close";
            this.okbut.UseVisualStyleBackColor = true;
            this.okbut.Click += new System.EventHandler(this.okbut_Click);
            // 
            // msglbl
            // 
            this.msglbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.msglbl.Location = new System.Drawing.Point(165, 21);
            this.msglbl.Name = "msglbl";
            this.msglbl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.msglbl.Size = new System.Drawing.Size(309, 66);
            this.msglbl.TabIndex = 6;
            this.msglbl.Text = "label1";
            // 
            // QFileList
            // 
            this.QFileList.FullRowSelect = true;
            this.QFileList.HideSelection = false;
            this.QFileList.Location = new System.Drawing.Point(15, 129);
            this.QFileList.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.QFileList.MultiSelect = false;
            this.QFileList.Name = "QFileList";
            this.QFileList.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.QFileList.RightToLeftLayout = true;
            this.QFileList.Size = new System.Drawing.Size(471, 211);
            this.QFileList.TabIndex = 7;
            this.QFileList.UseCompatibleStateImageBehavior = false;
            this.QFileList.View = System.Windows.Forms.View.Details;
            // 
            // loadtimer
            // 
            this.loadtimer.Interval = 200;
            this.loadtimer.Tick += new System.EventHandler(this.loadtimer_Tick);
            // 
            // Downloadbut
            // 
            this.Downloadbut.Location = new System.Drawing.Point(15, 346);
            this.Downloadbut.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Downloadbut.Name = "Downloadbut";
            this.Downloadbut.Size = new System.Drawing.Size(92, 30);
            this.Downloadbut.TabIndex = 8;
            this.Downloadbut.Text = "Download";
            this.Downloadbut.UseVisualStyleBackColor = true;
            this.Downloadbut.Click += new System.EventHandler(this.Downloadbut_Click);
            // 
            // ramzor2
            // 
            this.ramzor2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ramzor2.Image = global::InteractiveLearn.Properties.Resources.app49;
            this.ramzor2.Location = new System.Drawing.Point(84, 26);
            this.ramzor2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ramzor2.Name = "ramzor2";
            this.ramzor2.Size = new System.Drawing.Size(64, 59);
            this.ramzor2.TabIndex = 9;
            this.ramzor2.TabStop = false;
            // 
            // ramzor
            // 
            this.ramzor.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.ramzor.Image = global::InteractiveLearn.Properties.Resources.app48;
            this.ramzor.Location = new System.Drawing.Point(15, 26);
            this.ramzor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.ramzor.Name = "ramzor";
            this.ramzor.Size = new System.Drawing.Size(64, 59);
            this.ramzor.TabIndex = 5;
            this.ramzor.TabStop = false;
            // 
            // versionlbl
            // 
            this.versionlbl.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.versionlbl.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.versionlbl.Location = new System.Drawing.Point(15, 106);
            this.versionlbl.Name = "versionlbl";
            this.versionlbl.Size = new System.Drawing.Size(472, 23);
            this.versionlbl.TabIndex = 10;
            this.versionlbl.Text = "Last App version on web: 0.4.0";
            // 
            // WebAccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(501, 407);
            this.Controls.Add(this.versionlbl);
            this.Controls.Add(this.ramzor2);
            this.Controls.Add(this.Downloadbut);
            this.Controls.Add(this.QFileList);
            this.Controls.Add(this.msglbl);
            this.Controls.Add(this.ramzor);
            this.Controls.Add(this.okbut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WebAccess";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "iTrainer - Questions in Web";
            this.Load += new System.EventHandler(this.WebAccess_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ramzor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ramzor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox ramzor;
        private System.Windows.Forms.Button okbut;
        private System.Windows.Forms.Label msglbl;
        private System.Windows.Forms.ListView QFileList;
        private System.Windows.Forms.Timer loadtimer;
        private System.Windows.Forms.Button Downloadbut;
        private System.Windows.Forms.PictureBox ramzor2;
        private System.Windows.Forms.Label versionlbl;
    }
}
