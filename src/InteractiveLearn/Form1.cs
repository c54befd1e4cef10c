/*
 * Main window of a step-by-step motion-problem trainer: the student picks a question, builds a
 * solution from a palette of tools, and fills each step's values in a grid. Form1_Load must run
 * first, because it creates m_SolSRV and m_Repos, reads the questions file, restores the saved
 * language, layout and font, and then selects the last question. A tool dropped or double-clicked
 * onto the steps list is checked by SolutionSrv against the question's expected steps. A value
 * typed or dropped into the grid is stored in the step, checked per cell and per step, and the
 * answer and its error count are saved through Repository. A marker typed into the question text
 * or a grid cell turns on edit mode, where the shown steps and text are written back to the
 * questions file as the answer key.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using iTrainerPics;
using System.Media;
using System.Collections.Generic;
using System.Resources;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Linq;
using Microsoft.Win32;
using HintService;

namespace InteractiveLearn
{
    /// <summary>
    /// Steps are held twice: solution_steps shows them, and SolutionSrv numbers them from 1, so
    /// every call that passes the zero-based m_currentstep or a list index adds 1.
    /// </summary>
    public class Form1 : Form
    {

        /// <summary>
        /// The step type strings become the Name of each tool item, and saved answers store them,
        /// so LoadAnswer can find a tool by tools.Items[type]. They must match the Name given to
        /// each tool in LoadTools.
        /// </summary>
        public const string STEP_TYPE_DISTBYSPEED = "xcalcbyspeed";
        public const string STEP_TYPE_DISTCALC = "distancecalc";
        public const string STEP_TYPE_EQAUTION = "equation";

        public const string STEP_TYPE_TIMEBYSPEED = "timebyspeed";
        public const string STEP_TYPE_SPEEBYACC = "speedbyacc";
        public const string STEP_TYPE_SUMMING = "summing";
        public const string STEP_TYPE_DV = "dv";
        public const string STEP_TYPE_VAVG = "vavg";
        


        /// <summary>
        /// Supplies every UI text in the current language. The constructor sets Hebrew, and
        /// Form1_Load switches to the language saved for the student.
        /// </summary>
        labels m_labels = new labels(2);


        /// <summary>
        /// Stays null until Form1_Load runs, which is why UpdateStepByParamsGrid checks it.
        /// </summary>
        SolutionSrv m_SolSRV;
        QPictures m_QPIC = new QPictures();
        Form2 m_form2 = new Form2();
        WebAccess m_webform = new WebAccess();
        HelpForm m_helpform = new HelpForm();

        /// <summary>
        /// Created in Form1_Load. It holds the questions file and the student's answers, errors,
        /// layout and settings.
        /// </summary>
        Repository m_Repos;
        /// <summary>
        /// Question names in the same order as the items in qslist, so a list index maps straight
        /// to a name.
        /// </summary>
        List<string> m_questions;
        
        /// <summary>
        /// Created at the end of Form1_Load. Handlers that show or hide hints use it without a null
        /// check.
        /// </summary>
        Hint m_hint;
        
        /// <summary>
        /// Zero-based index of the step shown in the grid, or -1 before any step is selected.
        /// </summary>
        int m_currentstep = -1;
        int m_width;
        int m_height;
        /// <summary>
        /// Height of the top tools panel. It starts at the designer height, is replaced by the
        /// saved value, and is updated each time the splitter moves.
        /// </summary>
        int m_splitY;
        /// <summary>
        /// The hint the hint button shows. LoadQuestionSteps sets it to a clone of the first hint
        /// found, and UpdateParamsByStepType copies the selected step's hint into it.
        /// </summary>
        HintData m_Qhint = null;
        

        /// <summary>
        /// Base sizes for proportional resizing. They are recorded after InitPanels has docked the
        /// panels, and HSplitUpdate refreshes them.
        /// </summary>
        Resizing.initialsizes m_initials = new Resizing.initialsizes();
        /// <summary>
        /// True while the pointer last rested on a number in the question text. cmenu_Opening
        /// cancels the menu when it is false.
        /// </summary>
        bool m_rightclickondigit;


        /// <summary>
        /// Number text found under the pointer in the question. cmenu_ItemClicked writes it into a
        /// grid value cell.
        /// </summary>
        string m_lastselectedtext = "";
        /// <summary>
        /// Index of the question loaded last. -1 makes the next selection load the question even if
        /// its index is unchanged.
        /// </summary>
        int m_idx = -1;
        ListViewItem m_doubleclickedtool;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox questiontxt;
        private System.Windows.Forms.ListView tools;
        private System.Windows.Forms.ImageList toolimagelist;
        private System.Windows.Forms.Label toolslbl;
        private System.Windows.Forms.Label qlbl;
        private System.Windows.Forms.Label qtxtlbl;
        private System.Windows.Forms.Label dbglbl;
        private System.Windows.Forms.TextBox edittxt;
        private System.Windows.Forms.Button settingsbut;
        private System.Windows.Forms.ListView qslist;
        private System.Windows.Forms.Panel stepspanel;
        private System.Windows.Forms.Label params_title;
        private System.Windows.Forms.DataGridView paramlist;
        private System.Windows.Forms.ListView solution_steps;
        private System.Windows.Forms.Label stepstitle;
        private System.Windows.Forms.ImageList smallimages;
        private System.Windows.Forms.TextBox editqlbltxt;
        private System.Windows.Forms.Button SaveQ;
        private System.Windows.Forms.Button UpdateQ;
        private System.Windows.Forms.Button updateQtest_but;
        private System.Windows.Forms.ContextMenuStrip cmenu;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paramname;
        private System.Windows.Forms.DataGridViewTextBoxColumn Paramval;
        private System.Windows.Forms.Timer SaveRectTimer;
        private System.Windows.Forms.Panel settingspanel;
        private System.Windows.Forms.Panel innerpanel;
        private System.Windows.Forms.Button closesettingsbut;
        private System.Windows.Forms.Label langlbl;
        private System.Windows.Forms.Panel settingsshadowpanel;
        private System.Windows.Forms.Label settingstitle;
        private System.Windows.Forms.Label settingsline;
        private System.Windows.Forms.PictureBox qpic;
        private System.Windows.Forms.Timer qtxttimer;
        private System.Windows.Forms.ComboBox langlist;
        private System.Windows.Forms.Panel qpanel;
        private System.Windows.Forms.Panel toolspanel;
        private System.Windows.Forms.Splitter hsplit;
        private System.Windows.Forms.Button hintbut;
        private System.Windows.Forms.Timer hinttimer;
        private System.Windows.Forms.ToolTip tooltips;
        private System.Windows.Forms.DataGridViewImageColumn state;
        private System.Windows.Forms.ImageList microimages;
        private System.Windows.Forms.PictureBox ok_pic;
        private System.Windows.Forms.Button fontbut;
        private System.Windows.Forms.Button qfilenamebut;
        private System.Windows.Forms.Button webbut;
        private System.Windows.Forms.Button helpbut;

        /// <summary>
        /// Frees the designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout and event wiring. Many positions and sizes set here are changed again by
        /// InitPanels, Form1_Load and the resize code.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.questiontxt = new System.Windows.Forms.RichTextBox();
            this.cmenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolimagelist = new System.Windows.Forms.ImageList(this.components);
            this.tools = new System.Windows.Forms.ListView();
            this.toolslbl = new System.Windows.Forms.Label();
            this.qlbl = new System.Windows.Forms.Label();
            this.qtxtlbl = new System.Windows.Forms.Label();
            this.dbglbl = new System.Windows.Forms.Label();
            this.edittxt = new System.Windows.Forms.TextBox();
            this.qslist = new System.Windows.Forms.ListView();
            this.smallimages = new System.Windows.Forms.ImageList(this.components);
            this.stepspanel = new System.Windows.Forms.Panel();
            this.ok_pic = new System.Windows.Forms.PictureBox();
            this.stepstitle = new System.Windows.Forms.Label();
            this.params_title = new System.Windows.Forms.Label();
            this.paramlist = new System.Windows.Forms.DataGridView();
            this.Paramname = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Paramval = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.state = new System.Windows.Forms.DataGridViewImageColumn();
            this.solution_steps = new System.Windows.Forms.ListView();
            this.editqlbltxt = new System.Windows.Forms.TextBox();
            this.SaveQ = new System.Windows.Forms.Button();
            this.UpdateQ = new System.Windows.Forms.Button();
            this.updateQtest_but = new System.Windows.Forms.Button();
            this.SaveRectTimer = new System.Windows.Forms.Timer(this.components);
            this.settingspanel = new System.Windows.Forms.Panel();
            this.innerpanel = new System.Windows.Forms.Panel();
            this.webbut = new System.Windows.Forms.Button();
            this.qfilenamebut = new System.Windows.Forms.Button();
            this.fontbut = new System.Windows.Forms.Button();
            this.settingstitle = new System.Windows.Forms.Label();
            this.langlist = new System.Windows.Forms.ComboBox();
            this.settingsline = new System.Windows.Forms.Label();
            this.closesettingsbut = new System.Windows.Forms.Button();
            this.langlbl = new System.Windows.Forms.Label();
            this.settingsshadowpanel = new System.Windows.Forms.Panel();
            this.qtxttimer = new System.Windows.Forms.Timer(this.components);
            this.qpanel = new System.Windows.Forms.Panel();
            this.toolspanel = new System.Windows.Forms.Panel();
            this.hsplit = new System.Windows.Forms.Splitter();
            this.hinttimer = new System.Windows.Forms.Timer(this.components);
            this.tooltips = new System.Windows.Forms.ToolTip(this.components);
            this.microimages = new System.Windows.Forms.ImageList(this.components);
            this.helpbut = new System.Windows.Forms.Button();
            this.hintbut = new System.Windows.Forms.Button();
            this.settingsbut = new System.Windows.Forms.Button();
            this.qpic = new System.Windows.Forms.PictureBox();
            this.stepspanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ok_pic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.paramlist)).BeginInit();
            this.settingspanel.SuspendLayout();
            this.innerpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qpic)).BeginInit();
            this.SuspendLayout();
            // 
            // questiontxt
            // 
            this.questiontxt.BackColor = System.Drawing.Color.White;
            this.questiontxt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.questiontxt.ContextMenuStrip = this.cmenu;
            this.questiontxt.EnableAutoDragDrop = true;
            this.questiontxt.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.questiontxt.Location = new System.Drawing.Point(363, 44);
            this.questiontxt.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.questiontxt.Name = "questiontxt";
            this.questiontxt.ReadOnly = true;
            this.questiontxt.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.questiontxt.Size = new System.Drawing.Size(230, 158);
            this.questiontxt.TabIndex = 0;
            this.questiontxt.Text = "רכבת א נוסעת במהירות 60 קמ\"ש. מתי תעבור 120 ק\"מ ?";
            this.questiontxt.DragEnter += new System.Windows.Forms.DragEventHandler(this.questiontxt_DragEnter);
            this.questiontxt.TextChanged += new System.EventHandler(this.questiontxt_TextChanged);
            this.questiontxt.MouseDown += new System.Windows.Forms.MouseEventHandler(this.questiontxt_MouseDown);
            this.questiontxt.MouseMove += new System.Windows.Forms.MouseEventHandler(this.questiontxt_MouseMove);
            this.questiontxt.MouseUp += new System.Windows.Forms.MouseEventHandler(this.questiontxt_MouseUp);
            // 
            // cmenu
            // 
            this.cmenu.Name = "cmenu";
            this.cmenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cmenu.Size = new System.Drawing.Size(61, 4);
            this.cmenu.Text = "kukuk";
            this.cmenu.Opening += new System.ComponentModel.CancelEventHandler(this.cmenu_Opening);
            this.cmenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmenu_ItemClicked);
            // 
            // toolimagelist
            // 
            this.toolimagelist.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolimagelist.ImageStream")));
            this.toolimagelist.TransparentColor = System.Drawing.Color.Transparent;
            this.toolimagelist.Images.SetKeyName(0, "vdxdt");
            this.toolimagelist.Images.SetKeyName(1, "xspeedcalc");
            this.toolimagelist.Images.SetKeyName(2, "equation");
            this.toolimagelist.Images.SetKeyName(3, "smily");
            this.toolimagelist.Images.SetKeyName(4, "qs_done.JPG");
            this.toolimagelist.Images.SetKeyName(5, "speedbyacceleration_a");
            this.toolimagelist.Images.SetKeyName(6, "speedbyacceleration_t");
            this.toolimagelist.Images.SetKeyName(7, "dv");
            this.toolimagelist.Images.SetKeyName(8, "timebyspeed_t");
            this.toolimagelist.Images.SetKeyName(9, "timebyspeed_v");
            this.toolimagelist.Images.SetKeyName(10, "timebyspeed_x");
            this.toolimagelist.Images.SetKeyName(11, "summing");
            this.toolimagelist.Images.SetKeyName(12, "vavg");
            this.toolimagelist.Images.SetKeyName(13, "distancexx");
            this.toolimagelist.Images.SetKeyName(14, "speedbyacceleration");
            // 
            // tools
            // 
            this.tools.AllowDrop = true;
            this.tools.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.tools.FullRowSelect = true;
            this.tools.LargeImageList = this.toolimagelist;
            this.tools.Location = new System.Drawing.Point(9, 44);
            this.tools.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.tools.Name = "tools";
            this.tools.ShowItemToolTips = true;
            this.tools.Size = new System.Drawing.Size(350, 158);
            this.tools.SmallImageList = this.toolimagelist;
            this.tools.TabIndex = 3;
            this.tools.UseCompatibleStateImageBehavior = false;
            this.tools.SelectedIndexChanged += new System.EventHandler(this.tools_SelectedIndexChanged);
            this.tools.DragEnter += new System.Windows.Forms.DragEventHandler(this.tools_DragEnter);
            this.tools.DoubleClick += new System.EventHandler(this.tools_DoubleClick);
            this.tools.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tools_MouseDown);
            // 
            // toolslbl
            // 
            this.toolslbl.Location = new System.Drawing.Point(9, 29);
            this.toolslbl.Margin = new System.Windows.Forms.Padding(0);
            this.toolslbl.Name = "toolslbl";
            this.toolslbl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.toolslbl.Size = new System.Drawing.Size(349, 15);
            this.toolslbl.TabIndex = 7;
            this.toolslbl.Text = "כלים";
            this.toolslbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // qlbl
            // 
            this.qlbl.Location = new System.Drawing.Point(590, 28);
            this.qlbl.Margin = new System.Windows.Forms.Padding(0);
            this.qlbl.Name = "qlbl";
            this.qlbl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.qlbl.Size = new System.Drawing.Size(222, 16);
            this.qlbl.TabIndex = 8;
            this.qlbl.Text = "בחר שאלה:";
            this.qlbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // qtxtlbl
            // 
            this.qtxtlbl.Location = new System.Drawing.Point(363, 29);
            this.qtxtlbl.Margin = new System.Windows.Forms.Padding(0);
            this.qtxtlbl.Name = "qtxtlbl";
            this.qtxtlbl.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.qtxtlbl.Size = new System.Drawing.Size(220, 15);
            this.qtxtlbl.TabIndex = 11;
            this.qtxtlbl.Text = "פרטי השאלה";
            this.qtxtlbl.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // dbglbl
            // 
            this.dbglbl.AutoSize = true;
            this.dbglbl.Location = new System.Drawing.Point(588, 7);
            this.dbglbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.dbglbl.Name = "dbglbl";
            this.dbglbl.Size = new System.Drawing.Size(0, 13);
            this.dbglbl.TabIndex = 12;
            this.dbglbl.Click += new System.EventHandler(this.dbglbl_Click);
            // 
            // edittxt
            // 
            this.edittxt.Location = new System.Drawing.Point(55, 7);
            this.edittxt.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.edittxt.Name = "edittxt";
            this.edittxt.Size = new System.Drawing.Size(113, 20);
            this.edittxt.TabIndex = 15;
            this.edittxt.Visible = false;
            // 
            // qslist
            // 
            this.qslist.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.qslist.FullRowSelect = true;
            this.qslist.HideSelection = false;
            this.qslist.Location = new System.Drawing.Point(590, 44);
            this.qslist.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.qslist.MultiSelect = false;
            this.qslist.Name = "qslist";
            this.qslist.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.qslist.RightToLeftLayout = true;
            this.qslist.ShowItemToolTips = true;
            this.qslist.Size = new System.Drawing.Size(222, 356);
            this.qslist.SmallImageList = this.smallimages;
            this.qslist.TabIndex = 18;
            this.qslist.UseCompatibleStateImageBehavior = false;
            this.qslist.View = System.Windows.Forms.View.Details;
            this.qslist.SelectedIndexChanged += new System.EventHandler(this.qslist_SelectedIndexChanged_1);
            // 
            // smallimages
            // 
            this.smallimages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("smallimages.ImageStream")));
            this.smallimages.TransparentColor = System.Drawing.Color.Transparent;
            this.smallimages.Images.SetKeyName(0, "okicon.ico");
            this.smallimages.Images.SetKeyName(1, "Qmark.ico");
            this.smallimages.Images.SetKeyName(2, "pencil.ico");
            this.smallimages.Images.SetKeyName(3, "app22.ico");
            this.smallimages.Images.SetKeyName(4, "app23.ico");
            this.smallimages.Images.SetKeyName(5, "app24.ico");
            this.smallimages.Images.SetKeyName(6, "app25.ico");
            this.smallimages.Images.SetKeyName(7, "empty");
            this.smallimages.Images.SetKeyName(8, "qokicon");
            // 
            // stepspanel
            // 
            this.stepspanel.BackColor = System.Drawing.Color.Azure;
            this.stepspanel.Controls.Add(this.ok_pic);
            this.stepspanel.Controls.Add(this.stepstitle);
            this.stepspanel.Controls.Add(this.params_title);
            this.stepspanel.Controls.Add(this.paramlist);
            this.stepspanel.Controls.Add(this.solution_steps);
            this.stepspanel.Location = new System.Drawing.Point(10, 206);
            this.stepspanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.stepspanel.Name = "stepspanel";
            this.stepspanel.Size = new System.Drawing.Size(574, 193);
            this.stepspanel.TabIndex = 19;
            // 
            // ok_pic
            // 
            this.ok_pic.Image = global::InteractiveLearn.Properties.Resources.hint21;
            this.ok_pic.Location = new System.Drawing.Point(2, 2);
            this.ok_pic.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ok_pic.Name = "ok_pic";
            this.ok_pic.Size = new System.Drawing.Size(18, 20);
            this.ok_pic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.ok_pic.TabIndex = 20;
            this.ok_pic.TabStop = false;
            this.ok_pic.Visible = false;
            // 
            // stepstitle
            // 
            this.stepstitle.BackColor = System.Drawing.Color.Azure;
            this.stepstitle.Location = new System.Drawing.Point(9, 4);
            this.stepstitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.stepstitle.Name = "stepstitle";
            this.stepstitle.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.stepstitle.Size = new System.Drawing.Size(557, 19);
            this.stepstitle.TabIndex = 17;
            this.stepstitle.Text = "שלבי הפיתרון";
            this.stepstitle.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.stepstitle.Click += new System.EventHandler(this.stepstitle_Click);
            // 
            // params_title
            // 
            this.params_title.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.params_title.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.params_title.Location = new System.Drawing.Point(377, 24);
            this.params_title.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.params_title.Name = "params_title";
            this.params_title.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.params_title.Size = new System.Drawing.Size(189, 19);
            this.params_title.TabIndex = 18;
            this.params_title.Text = "נתונים של שלב: ";
            this.params_title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // paramlist
            // 
            this.paramlist.AllowDrop = true;
            this.paramlist.AllowUserToAddRows = false;
            this.paramlist.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.paramlist.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.paramlist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.paramlist.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Paramname,
            this.Paramval,
            this.state});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.paramlist.DefaultCellStyle = dataGridViewCellStyle2;
            this.paramlist.Location = new System.Drawing.Point(378, 44);
            this.paramlist.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.paramlist.MultiSelect = false;
            this.paramlist.Name = "paramlist";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.paramlist.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.paramlist.RowTemplate.Height = 24;
            this.paramlist.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.paramlist.Size = new System.Drawing.Size(189, 135);
            this.paramlist.TabIndex = 16;
            this.paramlist.RowHeadersWidthChanged += new System.EventHandler(this.paramlist_RowHeadersWidthChanged);
            this.paramlist.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.paramlist_CellContentClick);
            this.paramlist.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.paramlist_CellEndEdit);
            this.paramlist.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.paramlist_CellValueChanged);
            this.paramlist.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.paramlist_ColumnWidthChanged);
            this.paramlist.Click += new System.EventHandler(this.paramlist_Click);
            this.paramlist.DragDrop += new System.Windows.Forms.DragEventHandler(this.paramlist_DragDrop);
            this.paramlist.DragEnter += new System.Windows.Forms.DragEventHandler(this.paramlist_DragEnter);
            // 
            // Paramname
            // 
            this.Paramname.HeaderText = "Param1";
            this.Paramname.Name = "Paramname";
            this.Paramname.ReadOnly = true;
            this.Paramname.Width = 80;
            // 
            // Paramval
            // 
            this.Paramval.HeaderText = "Value";
            this.Paramval.Name = "Paramval";
            this.Paramval.Width = 50;
            // 
            // state
            // 
            this.state.HeaderText = "State";
            this.state.Name = "state";
            this.state.ReadOnly = true;
            // 
            // solution_steps
            // 
            this.solution_steps.AllowDrop = true;
            this.solution_steps.BackColor = System.Drawing.Color.White;
            this.solution_steps.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.solution_steps.GridLines = true;
            this.solution_steps.Location = new System.Drawing.Point(9, 24);
            this.solution_steps.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.solution_steps.MultiSelect = false;
            this.solution_steps.Name = "solution_steps";
            this.solution_steps.OwnerDraw = true;
            this.solution_steps.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.solution_steps.Size = new System.Drawing.Size(366, 155);
            this.solution_steps.SmallImageList = this.toolimagelist;
            this.solution_steps.TabIndex = 15;
            this.solution_steps.UseCompatibleStateImageBehavior = false;
            this.solution_steps.View = System.Windows.Forms.View.Details;
            this.solution_steps.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.solution_steps_ColumnWidthChanged);
            this.solution_steps.DrawColumnHeader += new System.Windows.Forms.DrawListViewColumnHeaderEventHandler(this.solution_steps_DrawColumnHeader);
            this.solution_steps.DrawSubItem += new System.Windows.Forms.DrawListViewSubItemEventHandler(this.solution_steps_DrawSubItem);
            this.solution_steps.SelectedIndexChanged += new System.EventHandler(this.solution_steps_SelectedIndexChanged);
            this.solution_steps.DragDrop += new System.Windows.Forms.DragEventHandler(this.solution_steps_DragDrop);
            this.solution_steps.DragEnter += new System.Windows.Forms.DragEventHandler(this.solution_steps_DragEnter);
            this.solution_steps.DoubleClick += new System.EventHandler(this.solution_steps_DoubleClick);
            // 
            // editqlbltxt
            // 
            this.editqlbltxt.Location = new System.Drawing.Point(171, 6);
            this.editqlbltxt.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.editqlbltxt.Name = "editqlbltxt";
            this.editqlbltxt.Size = new System.Drawing.Size(113, 20);
            this.editqlbltxt.TabIndex = 20;
            this.editqlbltxt.Visible = false;
            // 
            // SaveQ
            // 
            this.SaveQ.Location = new System.Drawing.Point(287, 6);
            this.SaveQ.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.SaveQ.Name = "SaveQ";
            this.SaveQ.Size = new System.Drawing.Size(56, 19);
            this.SaveQ.TabIndex = 21;
            this.SaveQ.Text = "Save Q";
            this.SaveQ.UseVisualStyleBackColor = true;
            this.SaveQ.Visible = false;
            this.SaveQ.Click += new System.EventHandler(this.SaveQ_Click);
            // 
            // UpdateQ
            // 
            this.UpdateQ.Location = new System.Drawing.Point(348, 6);
            this.UpdateQ.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.UpdateQ.Name = "UpdateQ";
            this.UpdateQ.Size = new System.Drawing.Size(100, 19);
            this.UpdateQ.TabIndex = 22;
            this.UpdateQ.Text = "Update Q steps";
            this.UpdateQ.UseVisualStyleBackColor = true;
            this.UpdateQ.Visible = false;
            this.UpdateQ.Click += new System.EventHandler(this.UpdateQ_Click);
            // 
            // updateQtest_but
            // 
            this.updateQtest_but.Location = new System.Drawing.Point(453, 6);
            this.updateQtest_but.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.updateQtest_but.Name = "updateQtest_but";
            this.updateQtest_but.Size = new System.Drawing.Size(100, 19);
            this.updateQtest_but.TabIndex = 23;
            this.updateQtest_but.Text = "Update Q text";
            this.updateQtest_but.UseVisualStyleBackColor = true;
            this.updateQtest_but.Visible = false;
            this.updateQtest_but.Click += new System.EventHandler(this.updateQtest_but_Click);
            // 
            // SaveRectTimer
            // 
            this.SaveRectTimer.Interval = 2000;
            this.SaveRectTimer.Tick += new System.EventHandler(this.SaveRectTimer_Tick);
            // 
            // settingspanel
            // 
            this.settingspanel.BackColor = System.Drawing.Color.Gray;
            this.settingspanel.Controls.Add(this.innerpanel);
            this.settingspanel.Location = new System.Drawing.Point(41, 3);
            this.settingspanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.settingspanel.Name = "settingspanel";
            this.settingspanel.Size = new System.Drawing.Size(200, 180);
            this.settingspanel.TabIndex = 24;
            this.settingspanel.Visible = false;
            // 
            // innerpanel
            // 
            this.innerpanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.innerpanel.Controls.Add(this.webbut);
            this.innerpanel.Controls.Add(this.qfilenamebut);
            this.innerpanel.Controls.Add(this.fontbut);
            this.innerpanel.Controls.Add(this.settingstitle);
            this.innerpanel.Controls.Add(this.langlist);
            this.innerpanel.Controls.Add(this.settingsline);
            this.innerpanel.Controls.Add(this.closesettingsbut);
            this.innerpanel.Controls.Add(this.langlbl);
            this.innerpanel.Location = new System.Drawing.Point(1, 1);
            this.innerpanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.innerpanel.Name = "innerpanel";
            this.innerpanel.Size = new System.Drawing.Size(193, 170);
            this.innerpanel.TabIndex = 3;
            // 
            // webbut
            // 
            this.webbut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.webbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.webbut.Location = new System.Drawing.Point(7, 137);
            this.webbut.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.webbut.Name = "webbut";
            this.webbut.Size = new System.Drawing.Size(178, 22);
            this.webbut.TabIndex = 11;
            this.webbut.Text = "Get Questions From Web";
            this.webbut.UseVisualStyleBackColor = true;
            this.webbut.Click += new System.EventHandler(this.webbut_Click);
            // 
            // qfilenamebut
            // 
            this.qfilenamebut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.qfilenamebut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.qfilenamebut.Location = new System.Drawing.Point(8, 89);
            this.qfilenamebut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.qfilenamebut.Name = "qfilenamebut";
            this.qfilenamebut.Size = new System.Drawing.Size(178, 42);
            this.qfilenamebut.TabIndex = 10;
            this.qfilenamebut.Text = "Questions file:";
            this.qfilenamebut.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.qfilenamebut.UseVisualStyleBackColor = true;
            this.qfilenamebut.Click += new System.EventHandler(this.qfilenamebut_Click);
            // 
            // fontbut
            // 
            this.fontbut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(192)))), ((int)(((byte)(128)))));
            this.fontbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fontbut.Location = new System.Drawing.Point(8, 62);
            this.fontbut.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.fontbut.Name = "fontbut";
            this.fontbut.Size = new System.Drawing.Size(178, 22);
            this.fontbut.TabIndex = 9;
            this.fontbut.Text = "Font:";
            this.fontbut.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.fontbut.UseVisualStyleBackColor = true;
            this.fontbut.Click += new System.EventHandler(this.fontbut_Click);
            // 
            // settingstitle
            // 
            this.settingstitle.Location = new System.Drawing.Point(13, 0);
            this.settingstitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.settingstitle.Name = "settingstitle";
            this.settingstitle.Size = new System.Drawing.Size(156, 18);
            this.settingstitle.TabIndex = 6;
            this.settingstitle.Text = "Settings";
            this.settingstitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // langlist
            // 
            this.langlist.FormattingEnabled = true;
            this.langlist.Items.AddRange(new object[] {
            "Hebrew",
            "English"});
            this.langlist.Location = new System.Drawing.Point(96, 37);
            this.langlist.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.langlist.Name = "langlist";
            this.langlist.Size = new System.Drawing.Size(92, 21);
            this.langlist.TabIndex = 8;
            this.langlist.SelectedIndexChanged += new System.EventHandler(this.langlist_SelectedIndexChanged);
            // 
            // settingsline
            // 
            this.settingsline.BackColor = System.Drawing.Color.Silver;
            this.settingsline.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.settingsline.Location = new System.Drawing.Point(7, 20);
            this.settingsline.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.settingsline.Name = "settingsline";
            this.settingsline.Size = new System.Drawing.Size(180, 3);
            this.settingsline.TabIndex = 7;
            // 
            // closesettingsbut
            // 
            this.closesettingsbut.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.closesettingsbut.FlatAppearance.BorderSize = 0;
            this.closesettingsbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closesettingsbut.Location = new System.Drawing.Point(173, 1);
            this.closesettingsbut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.closesettingsbut.Name = "closesettingsbut";
            this.closesettingsbut.Size = new System.Drawing.Size(19, 19);
            this.closesettingsbut.TabIndex = 5;
            this.closesettingsbut.Text = "X";
            this.closesettingsbut.UseVisualStyleBackColor = true;
            this.closesettingsbut.Click += new System.EventHandler(this.closesettingsbut_Click);
            // 
            // langlbl
            // 
            this.langlbl.AutoSize = true;
            this.langlbl.Location = new System.Drawing.Point(10, 37);
            this.langlbl.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.langlbl.Name = "langlbl";
            this.langlbl.Size = new System.Drawing.Size(54, 13);
            this.langlbl.TabIndex = 3;
            this.langlbl.Text = "language:";
            // 
            // settingsshadowpanel
            // 
            this.settingsshadowpanel.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.settingsshadowpanel.Location = new System.Drawing.Point(27, 102);
            this.settingsshadowpanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.settingsshadowpanel.Name = "settingsshadowpanel";
            this.settingsshadowpanel.Size = new System.Drawing.Size(124, 53);
            this.settingsshadowpanel.TabIndex = 25;
            this.settingsshadowpanel.Visible = false;
            // 
            // qtxttimer
            // 
            this.qtxttimer.Interval = 130;
            this.qtxttimer.Tick += new System.EventHandler(this.qtxttimer_Tick);
            // 
            // qpanel
            // 
            this.qpanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.qpanel.Location = new System.Drawing.Point(591, 9);
            this.qpanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.qpanel.Name = "qpanel";
            this.qpanel.Size = new System.Drawing.Size(201, 17);
            this.qpanel.TabIndex = 28;
            // 
            // toolspanel
            // 
            this.toolspanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.toolspanel.Location = new System.Drawing.Point(578, 12);
            this.toolspanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.toolspanel.MinimumSize = new System.Drawing.Size(2, 130);
            this.toolspanel.Name = "toolspanel";
            this.toolspanel.Size = new System.Drawing.Size(201, 130);
            this.toolspanel.TabIndex = 29;
            // 
            // hsplit
            // 
            this.hsplit.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.hsplit.Dock = System.Windows.Forms.DockStyle.Top;
            this.hsplit.Location = new System.Drawing.Point(0, 0);
            this.hsplit.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.hsplit.Name = "hsplit";
            this.hsplit.Size = new System.Drawing.Size(823, 2);
            this.hsplit.TabIndex = 30;
            this.hsplit.TabStop = false;
            this.hsplit.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.hsplit_SplitterMoved);
            // 
            // hinttimer
            // 
            this.hinttimer.Interval = 7000;
            this.hinttimer.Tick += new System.EventHandler(this.hinttimer_Tick);
            // 
            // microimages
            // 
            this.microimages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("microimages.ImageStream")));
            this.microimages.TransparentColor = System.Drawing.Color.Transparent;
            this.microimages.Images.SetKeyName(0, "SmallErrorIcon.ico");
            this.microimages.Images.SetKeyName(1, "SmallOkIcon.ico");
            // 
            // helpbut
            // 
            this.helpbut.FlatAppearance.BorderSize = 0;
            this.helpbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.helpbut.Image = global::InteractiveLearn.Properties.Resources.info1;
            this.helpbut.Location = new System.Drawing.Point(10, 66);
            this.helpbut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.helpbut.Name = "helpbut";
            this.helpbut.Size = new System.Drawing.Size(30, 37);
            this.helpbut.TabIndex = 32;
            this.helpbut.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.helpbut.UseVisualStyleBackColor = true;
            this.helpbut.Click += new System.EventHandler(this.helpbut_Click);
            // 
            // hintbut
            // 
            this.hintbut.FlatAppearance.BorderSize = 0;
            this.hintbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.hintbut.Image = global::InteractiveLearn.Properties.Resources.hint21;
            this.hintbut.Location = new System.Drawing.Point(10, 28);
            this.hintbut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.hintbut.Name = "hintbut";
            this.hintbut.Size = new System.Drawing.Size(30, 37);
            this.hintbut.TabIndex = 31;
            this.hintbut.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.hintbut.UseVisualStyleBackColor = true;
            this.hintbut.Click += new System.EventHandler(this.hintbut_Click);
            this.hintbut.MouseLeave += new System.EventHandler(this.hintbut_MouseLeave);
            this.hintbut.MouseMove += new System.Windows.Forms.MouseEventHandler(this.hintbut_MouseMove);
            // 
            // settingsbut
            // 
            this.settingsbut.FlatAppearance.BorderSize = 0;
            this.settingsbut.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.settingsbut.Image = global::InteractiveLearn.Properties.Resources.wheel5;
            this.settingsbut.Location = new System.Drawing.Point(10, 4);
            this.settingsbut.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.settingsbut.Name = "settingsbut";
            this.settingsbut.Size = new System.Drawing.Size(30, 37);
            this.settingsbut.TabIndex = 17;
            this.settingsbut.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.settingsbut.UseVisualStyleBackColor = true;
            this.settingsbut.Click += new System.EventHandler(this.settingsbut_Click);
            // 
            // qpic
            // 
            this.qpic.Location = new System.Drawing.Point(364, 135);
            this.qpic.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.qpic.Name = "qpic";
            this.qpic.Size = new System.Drawing.Size(75, 66);
            this.qpic.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.qpic.TabIndex = 27;
            this.qpic.TabStop = false;
            this.qpic.Visible = false;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(823, 414);
            this.Controls.Add(this.settingspanel);
            this.Controls.Add(this.toolslbl);
            this.Controls.Add(this.helpbut);
            this.Controls.Add(this.edittxt);
            this.Controls.Add(this.hintbut);
            this.Controls.Add(this.hsplit);
            this.Controls.Add(this.settingsbut);
            this.Controls.Add(this.updateQtest_but);
            this.Controls.Add(this.UpdateQ);
            this.Controls.Add(this.SaveQ);
            this.Controls.Add(this.editqlbltxt);
            this.Controls.Add(this.qpic);
            this.Controls.Add(this.settingsshadowpanel);
            this.Controls.Add(this.stepspanel);
            this.Controls.Add(this.qslist);
            this.Controls.Add(this.qtxtlbl);
            this.Controls.Add(this.qlbl);
            this.Controls.Add(this.dbglbl);
            this.Controls.Add(this.tools);
            this.Controls.Add(this.questiontxt);
            this.Controls.Add(this.toolspanel);
            this.Controls.Add(this.qpanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.MinimumSize = new System.Drawing.Size(766, 452);
            this.Name = "Form1";
            this.Text = "iTrainer";
            this.MaximumSizeChanged += new System.EventHandler(this.Form1_MaximumSizeChanged);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResizeBegin += new System.EventHandler(this.Form1_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.stepspanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ok_pic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.paramlist)).EndInit();
            this.settingspanel.ResumeLayout(false);
            this.innerpanel.ResumeLayout(false);
            this.innerpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.qpic)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public Form1()
        {
            InitializeComponent();
            m_labels.SetCurrentLang((int)labels.LBL_LANGUAGE.HEBREW);
            // With the text box as its parent, the question picture is drawn inside the text area.
            // Its Top and Left are then relative to the box, as CenterlizeImage expects.
            qpic.Parent = questiontxt;
            // Form1_Load moves the hint button again, placing it after the help button.
            hintbut.Top = settingsbut.Top;
            hintbut.Left = settingsbut.Left + settingsbut.Width + 4;
            // Keeps the settings content above the gray settings panel that frames it.
            innerpanel.BringToFront();
        }
        /// <summary>
        /// Sets the grid's header texts in the current language and prepares the state column.
        /// Setting the null value to null makes an empty state cell show nothing instead of the
        /// image column's default placeholder.
        /// </summary>
        private void InitParamGrid()
        {
            paramlist.Columns[0].HeaderText = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMCOLH_PARAM);
            paramlist.Columns[1].HeaderText = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMCOLH_VALUE);
            paramlist.Columns[2].HeaderText = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMCOLH_STATE);

            DataGridViewImageColumn imgc = (DataGridViewImageColumn)(paramlist.Columns[2]);
            imgc.ValuesAreIcons = false;
            imgc.Icon = null;
            imgc.Image = null;

            imgc.DefaultCellStyle.NullValue =null;
        }
        /// <summary>
        /// Rebuilds the tool palette. Each item's Name is its step type and its Tag is a template
        /// SolutionStep with empty values, which AddStep copies into new steps. ChangeLang calls it
        /// again so the tool texts follow the language.
        /// </summary>
        private void LoadTools()
        {
            tools.Items.Clear();

            // This tool uses the overload without text or tooltip; SetToolsTexts fills both in
            // afterwards. Its parameter labels are the raw names x1 and x2.
            LoadTool("distancexx", STEP_TYPE_DISTCALC, "x1,x2", "x1,x2", "");

            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_DV), STEP_TYPE_DV, STEP_TYPE_DV, m_labels.GetLabel(labels.LBL_IDS.TIP_TOOL_DV), "v1,v2", "v1,v2", "");
            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_TIMEBYSPEED_ACCEL), "xspeedcalc", STEP_TYPE_DISTBYSPEED, m_labels.GetLabel(labels.LBL_IDS.TIP_TOOL_xspeedcalc), "x,t,v,a,parameter", m_labels.GetLabel(labels.LBL_IDS.TOOL_TIMEBYSPEED_PARAMLBLS), "");
            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_EQUATION), STEP_TYPE_EQAUTION, STEP_TYPE_EQAUTION, m_labels.GetLabel(labels.LBL_IDS.TIP_TOOL_equation), "s1,s2,parameter", m_labels.GetLabel(labels.LBL_IDS.TOOL_EQUATION_PARAMSLBL), "");
            // The image list is paired with the parameters by position: v, x and t each get an
            // image key and parameter gets none. GetImageName can use these keys to change a
            // step's icon from the value the user picks.
            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_TIMEBYSPEED), "timebyspeed_x", "timebyspeed", m_labels.GetLabel(labels.LBL_IDS.TOOL_TIMEBYSPEED), "v,x,t,parameter", m_labels.GetLabel(labels.LBL_IDS.TOOL_TIMEBYSPEED2_PARAMLBLS), "timebyspeed_v,timebyspeed_x,timebyspeed_t");
            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_SPEED_BY_ACC), "speedbyacceleration", STEP_TYPE_SPEEBYACC, m_labels.GetLabel(labels.LBL_IDS.TIP_TOOL_xspeedcalc), "a,t,v,parameter", m_labels.GetLabel(labels.LBL_IDS.TOOL_SPEED_BY_ACC_PARAMSLBL), "speedbyacceleration_a,speedbyacceleration_t,speedbyacceleration");
            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_SUMMNIG), STEP_TYPE_SUMMING, STEP_TYPE_SUMMING, m_labels.GetLabel(labels.LBL_IDS.TIP_TOOL_SUMMING), "s1,s2,s3,parameter", m_labels.GetLabel(labels.LBL_IDS.TOOL_SUMMIN_PARAMLBLS), "");
            LoadTool(m_labels.GetLabel(labels.LBL_IDS.TOOL_VAVG), STEP_TYPE_VAVG, STEP_TYPE_VAVG, m_labels.GetLabel(labels.LBL_IDS.TIP_TOOL_VAVG), "v1,v2,dt", "v1,v2,dt", "");
            SetToolsTexts();


        }
        /// <summary>
        /// Gives the distance tool its localized text and tooltip after it has been added.
        /// </summary>
        private void SetToolsTexts()
        {
            SetToolLabelAndTip(STEP_TYPE_DISTCALC, labels.LBL_IDS.TOOL_DISTANCXX,labels.LBL_IDS.TIP_TOOL_DISTANCXX);
        }
        /// <summary>
        /// Builds a template step from comma lists that are matched by position. For
        /// "v,x,t,parameter" with labels "a,b,c,d" and images "i1,i2,i3", params 0 to 2 get the
        /// images and param 3 gets "". The label list needs at least as many entries as the param
        /// list, because arr2[i] is read without a bounds check.
        /// </summary>
        private void LoadTool(string lbl,string iconkey,string type,string ttip,string lparams,string labels,string imagenames)
        {
            string[] arr, arr2,arr3;
            int i;
            SolutionStep newStep = new SolutionStep();
            arr = lparams.Split(',');
            arr2 = labels.Split(',');
            arr3 = imagenames.Split(',');
            for (i = 0; i < arr.Length; i++)
            {
                // An empty image string still splits into one empty entry, so it is tested by
                // itself to give every param an empty image name.
                if (imagenames != "" && arr3.Length > i)
                {
                    m_SolSRV.AddParamPair(newStep, arr[i], "", arr2[i], arr3[i]);
                }
                else
                {
                    m_SolSRV.AddParamPair(newStep, arr[i], "", arr2[i], "");
                }
            }
            newStep.type = type;

            AddTool(lbl, iconkey, type, ttip, newStep);
        }

        /// <summary>
        /// Same build as the overload above, but the tool item gets no text or tooltip.
        /// </summary>
        private void LoadTool(string iconkey, string type, string lparams, string labels, string imagenames)
        {
            string[] arr, arr2, arr3;
            int i;
            SolutionStep newStep = new SolutionStep();
            arr = lparams.Split(',');
            arr2 = labels.Split(',');
            arr3 = imagenames.Split(',');
            for (i = 0; i < arr.Length; i++)
            {
                if (imagenames != "" && arr3.Length > i)
                {
                    m_SolSRV.AddParamPair(newStep, arr[i], "", arr2[i], arr3[i]);
                }
                else
                {
                    m_SolSRV.AddParamPair(newStep, arr[i], "", arr2[i], "");
                }
            }
            newStep.type = type;

            AddTool(iconkey, type , newStep);
        }

        private void AddTool(string imgk, string tname, SolutionStep newstep)
        {
            ListViewItem newitem = new ListViewItem();
            newitem.ImageKey = imgk;
            newitem.Name = tname;
            newitem.Tag = newstep;
            tools.Items.Add(newitem);
        }

        /// <summary>
        /// Every list lookup by tool type depends on Name, and the drop and double-click paths read
        /// the template step from Tag.
        /// </summary>
        private void AddTool(string lbl,string imgk, string tname, string ttooltip, SolutionStep newstep)
        {
            ListViewItem newitem = new ListViewItem();
            newitem.Text = lbl;
            newitem.ImageKey = imgk;
            newitem.Name = tname;
            newitem.ToolTipText = ttooltip;
            newitem.Tag = newstep;
            tools.Items.Add(newitem);
        }

        /// <summary>
        /// Finds the tool by its Name key, so the tool must already be loaded. LBL_NULL leaves that
        /// text as it is.
        /// </summary>
        private void SetToolLabelAndTip(string toolname, labels.LBL_IDS LabelId, labels.LBL_IDS TipId)
        {
            ListViewItem item = tools.Items[toolname];
            if (LabelId != labels.LBL_IDS.LBL_NULL)
            {
                item.Text = m_labels.GetLabel(LabelId);
            }
            if (TipId != labels.LBL_IDS.LBL_NULL)
            {
                item.ToolTipText = m_labels.GetLabel(TipId);
            }
        }
        /// <summary>
        /// The new step is always appended, so the last item is the one just added. If AddStep
        /// refused the tool, this selects the last existing step instead. The grid is refreshed
        /// here directly, not left to the selection event.
        /// </summary>
        private void SelectNewItemInSolutionSteps()
        {
            if (solution_steps.Items.Count == 0)
            {
                return;
            }
            m_currentstep = solution_steps.Items.Count - 1;
            solution_steps.Items[m_currentstep].Selected = true;
            UpdateParamsByStepType(m_currentstep);
        }
        private void tools_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Adds the tool that tools_MouseDown found under the pointer. This runs on the button's
        /// release: a dialog opened during the press would keep the release from the list, and
        /// Mono would then count its next press as a double click too.
        /// </summary>
        private void tools_DoubleClick(object sender, EventArgs e)
        {
            if (m_doubleclickedtool == null)
            {
                return;
            }
            string selected = m_doubleclickedtool.Name;
            // Cleared so that a DoubleClick not preceded by a two-click MouseDown on an item adds
            // nothing.
            m_doubleclickedtool = null;

            AddSelectedToolToSteps(selected);
            SelectNewItemInSolutionSteps();
        }

        private void tools_SelectedIndexChanged(object sender, EventArgs e)
        {
         }

        /// <summary>
        /// A double click keeps the tool under the pointer for tools_DoubleClick to add; the
        /// selection may not have moved to it yet. A single press on an item starts a drag
        /// that carries the tool Name, which solution_steps_DragDrop then looks up.
        /// </summary>
        private void tools_MouseDown(object sender, MouseEventArgs e)
        {

            ListView lv = (ListView)sender;
            ListViewItem item = lv.GetItemAt(e.X, e.Y);
            if (e.Clicks == 2)
            {
                m_doubleclickedtool = item;
                return;
            }
           
            if(item!=null)
            {
                // DoDragDrop returns only once the drop is done, so solution_steps_DragDrop
                // handles the dragged Name during this call.
                tools.DoDragDrop(item.Name, DragDropEffects.Copy);
            }
        }
        /// <summary>
        /// Any drag may enter; paramlist_DragDrop drops everything but text.
        /// </summary>
        private void paramlist_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Only text drops count. A value dropped on any cell of a row is written to its value cell
        /// and processed as a column-1 change.
        /// </summary>
        private void paramlist_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.Text))
                return;
            String valstr;
            valstr = (String)e.Data.GetData(typeof(String));
            valstr = valstr.Trim();

            Point NewPt = new Point(e.X, e.Y);
            // The drop point arrives in screen coordinates. The hit test needs client coordinates,
            // and it gives -1 for a header row or column, which the next check skips.
            Point RelativePt = paramlist.PointToClient(NewPt);
            DataGridView.HitTestInfo hti = paramlist.HitTest(RelativePt.X, RelativePt.Y);
            if (hti.RowIndex >= 0 && hti.ColumnIndex >= 0)
            {
                paramlist.Rows[hti.RowIndex].Cells[1].Value = valstr;
                ParamValueChange(hti.RowIndex, 1);
            }            
        }

        private void solution_steps_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }


        /// <summary>
        /// Shows the selected step's name column in the debug label; it assumes a step is selected.
        /// </summary>
        private void solution_steps_DoubleClick(object sender, EventArgs e)
        {
            dbglbl.Text="solution-dblklc "+solution_steps.SelectedItems[0].SubItems[1].Text;
        }

        private void solution_steps_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection event also fires while the old item is deselected, with nothing
            // selected yet; those calls are skipped.
            if (solution_steps.SelectedIndices == null) return;
            if (solution_steps.SelectedIndices.Count == 0) return;
            m_currentstep = solution_steps.SelectedIndices[0];
            UpdateParamsByStepType(m_currentstep);
        }
        private void solution_steps_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.Text))
                return;
            String itemname;
            // Text dragged from anywhere, such as a number from the question, also ends up here.
            // The ListView string indexer returns null for a name that is not a tool, so
            // AddSelectedToolToSteps ignores it.
            itemname = (String)e.Data.GetData(typeof(String));
            AddSelectedToolToSteps(itemname);
            SelectNewItemInSolutionSteps();


        }
        /// <summary>
        /// Appends the named tool as a step. When AddStep refuses it, StepAheadIdOf says where the
        /// tool belongs: -1 means no steps remain, 0 means it is wrong, 2 means it is close, and
        /// any other value means it fits later. That choice picks the message and the two image
        /// indexes shown with it. The tool then stays red until LoadQuestion resets the tool
        /// colors.
        /// </summary>
        private void AddSelectedToolToSteps(string sname)
        {
            ListViewItem item = tools.Items[sname];
            if (item != null)
            {
                int errnum = 0;
                if(!m_SolSRV.AddStep(item.Text,item.ImageKey, item.Name, (SolutionStep)item.Tag, "Step xxx", IsEditMode(),m_labels.GetLabel(labels.LBL_IDS.LBL_STEPWAITING)))
                {
                    int stepahead = m_SolSRV.StepAheadIdOf(((SolutionStep)item.Tag).type);
                    // Indexes into smallimages; case 2 switches to the 5 and 6 pair.
                    int okimg =3;
                    int erimg =4;
                    string errMessage="";
                    switch(stepahead)
                    {
                        case -1 :
                            errMessage = m_labels.GetLabel(labels.LBL_IDS.MSG_WRONG_TOOL_NOMORESTEPS);
                            break;
                        case 0:
                            errMessage = m_labels.GetLabel(labels.LBL_IDS.MSG_WRONG_TOOL);
                            break;
                        case 2:
                            errMessage = m_labels.GetLabel(labels.LBL_IDS.MSG_WRONG_TOOL_BUT_NEAR);
                            okimg = 5;
                            erimg = 6;
                            break;
                        default:
                            errMessage = m_labels.GetLabel(labels.LBL_IDS.MSG_WRONG_TOOL_BUT_LATER);  
                            break;

                    }


                    m_form2.ShowToolError(errMessage,toolimagelist.Images[item.ImageKey], smallimages.Images[okimg], smallimages.Images[erimg],m_labels.GetCurrentLang()==(int)labels.LBL_LANGUAGE.HEBREW);
                    item.ForeColor = System.Drawing.Color.Red;
                    errnum = 1;
                }
                if(qslist.SelectedIndices.Count > 0 || m_idx >= 0)
                {
                    // The answer is saved again with the steps on screen and the question's present
                    // state, adding the tool's error count; in edit mode the steps are the answer
                    // key, so none are saved. This runs even when the tool was accepted, so errnum
                    // 0 is passed in that case.
                    m_Repos.SetStudentAnswer(m_questions[GetSafeSelectedQuestionViewItem().Index], IsEditMode() ? null : m_SolSRV.GetStepList(), ref errnum, ok_pic.Visible);
                    
                }
                // The student file is saved even when no question is selected, so the error dialog
                // and list view are not the only record of the attempt.
                m_Repos.SaveStudentToFile();
                // errnum stays 0 for an accepted tool, so the error text changes only after a
                // refusal. If SetStudentAnswer ran, errnum now holds the total it returned rather
                // than 1.
                if(errnum>0)
                {
                    SetCurretQErrnum(errnum.ToString());
                }
            }
        }
        /// <summary>
        /// Builds the combo choices for "which earlier step" params. For each earlier step it adds
        /// the name and a negated form, so steps A and B give "A,-A,B,-B". The step being edited
        /// and those after it are left out, so a step can't refer to itself.
        /// </summary>
        private string PrepareStepsNamesAsStr()
        {
            string allnames;
            allnames = "";
            foreach (ListViewItem lvi in solution_steps.Items)
            {
                // Stops at the current step; for the first step the result is empty.
                if(lvi.Index == m_currentstep)
                {
                    return allnames;
                }
                // A comma goes before every entry except the first step's pair.
                if (lvi.Index > 0)
                {
                    allnames += ",";                 
                }
                allnames += lvi.SubItems[1].Text;
                allnames = allnames+",-" +lvi.SubItems[1].Text;
                
            }
            return allnames;
        }
        /// <summary>
        /// Rebuilds the grid for one step. A "parameter" row offers the kinds t, v, a, x; a row
        /// that refers to another step offers the earlier steps; every other param is a plain value
        /// row. Later handlers pass a grid row index to SolutionSrv as the param index, so the
        /// order in which rows are added matters.
        /// </summary>
        private void UpdateParamsByStepType(int stepid)
        {

            string[] obj;
            int i;
            PARAMTYPE pt;


            paramlist.Rows.Clear();
            // SolutionSrv numbers steps from 1.
            SolutionStep selectedStep = m_SolSRV.GetStep(stepid + 1);
            
            // The hint button is enabled per step. When a step has a hint, it is copied into
            // m_Qhint, the hint that the button shows.
            hintbut.Enabled = (selectedStep.hint != null);
            if(selectedStep.hint== null)
            {
                if (m_hint != null)
                {
                    m_hint.HideHint();
                }
            }
            else
            { 
                selectedStep.hint.CopyTo(m_Qhint);
            }

            // One array is reused for each plain row; Rows.Add copies its values into the new
            // row's cells.
            obj = new string[] { "", "" };
            foreach (StepParam sp in selectedStep.pList)
            {
                pt = m_SolSRV.GetStepParamValueType(sp);
                if (sp.name == "parameter" || pt == PARAMTYPE.PType_OTHERSTEP)
                {

                    if (sp.name == "parameter")
                    {
                        // This row is shown only when the question's expected step of this kind
                        // has a "parameter" entry.
                        if (m_SolSRV.IsValidStepsContainStep(stepid + 1, "parameter"))
                        {
                            i = paramlist.Rows.Add();
                            // Only a known-param type gets the combo of kinds. Otherwise the row
                            // is labelled with the generic column header and keeps a text cell.
                            if (pt == PARAMTYPE.PType_KNOWNPARAM)
                            {
                                paramlist.Rows[i].Cells[0].Value = sp.label;

                                SetParamValueCell(i, GetParamsCellListValues("t,v,a,x"));
                                paramlist.Rows[i].Cells[1].ToolTipText = m_labels.GetLabel(labels.LBL_IDS.TIP_PARAMGIRD_PRM_NEEDED);
                            }
                            else
                            {
                                paramlist.Rows[i].Cells[0].Value = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMCOLH_PARAM);
                            }
                            // A combo cell's value has to be one of its items. A stored value not
                            // among the choices is shown as empty.
                            if (m_SolSRV.IsUserValueRelevant(sp.value, "t,v,a,x"))
                            {
                                paramlist.Rows[i].Cells[1].Value = sp.value;
                            }
                            else
                            {
                                paramlist.Rows[i].Cells[1].Value = "";
                            }
                        }
                    }
                    else
                    {//step
                        // For a step reference, the choices are the earlier steps and their
                        // negated forms, so a reference can never point forward.
                        if (m_SolSRV.IsValidStepsContainStep(stepid + 1, sp.name))
                        {
                            i = paramlist.Rows.Add();
                            paramlist.Rows[i].Cells[0].Value = sp.label;
                            string allnames = PrepareStepsNamesAsStr();
                            SetParamValueCell(i, GetParamsCellListValues(allnames));
                            paramlist.Rows[i].Cells[1].ToolTipText = m_labels.GetLabel(labels.LBL_IDS.TIP_PARAMGIRD_SELECTSTEP);
                            if (m_SolSRV.IsUserValueRelevant(sp.value, allnames))
                            {
                                paramlist.Rows[i].Cells[1].Value = sp.value;
                            }
                            else
                            {
                                paramlist.Rows[i].Cells[1].Value = "";
                            }
                        }
                    }
                }
                else
                {
                    // A numeric param whose name is a step-reference type is labelled with the
                    // generic "value" header instead of its own label.
                    if (pt == PARAMTYPE.PType_NUMBER && m_SolSRV.IsVStepTypeIsOtherStep(sp.name) == true)
                    {
                        obj[0] = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMCOLH_VALUE);
                    }
                    else
                    {
                        obj[0] = sp.label;
                    }
                    obj[1] = sp.value;
                    paramlist.Rows.Add(obj);
                }
            }
            params_title.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMSTITLE)+ selectedStep.name;        

            // A full check over every row and every step updates the icons and the step count. The
            // errors it finds are dropped, so merely showing a step never adds to the student's
            // error count, and ParamListrowid -1 keeps it silent.
            int temp = 0;
            CheckUserAnswer(ref temp, -1, -1);
        }
        /// <summary>
        /// Puts the cell in the row's value column. Mono's cell collection inserts the new cell
        /// before the old one instead of replacing it, so the old one is taken out here.
        /// </summary>
        private void SetParamValueCell(int rowindex, DataGridViewCell cell)
        {
            DataGridViewRow row = paramlist.Rows[rowindex];
            row.Cells[1] = cell;
            if (row.Cells.Count > paramlist.Columns.Count)
            {
                // After the assignment, the old cell sits at index 2.
                row.Cells.RemoveAt(2);
            }
        }
        /// <summary>
        /// Each comma piece becomes one combo item. An empty string gives a single empty item, as
        /// for the first step, which has no earlier steps to choose.
        /// </summary>
        private DataGridViewComboBoxCell GetParamsCellListValues(String vls)
        {
            DataGridViewComboBoxCell dgvcb = new DataGridViewComboBoxCell();
            string[] itms;
            int i;
            itms = vls.Split(',');
            for (i = 0; i < itms.Length; i++)
            {
                dgvcb.Items.Add(itms[i]);
            }
            return dgvcb;
        }
        /// <summary>
        /// Picks the question list icon and error text from the saved answer: image 0 when the
        /// answer is marked done, 2 when it exists but is not, and 7 when the question has no
        /// answer yet. A zero error count shows as blank.
        /// </summary>
        private void GetListViewItemAddionalsByQname(string qname, Dictionary<string, StudentAnswer> answers, ref int imageid, ref string errnumstr)
        {

            try
            {
                if (answers[qname].state)
                {
                    imageid = 0;
                }
                else
                {
                    imageid = 2;
                }
                if (answers[qname].errnum > 0)
                {
                    errnumstr = answers[qname].errnum.ToString();
                }
                else
                {
                    errnumstr = "";
                }
            }
            catch (KeyNotFoundException)
            {
                imageid = 7;
                errnumstr = "";
            }
}

        /// <summary>
        /// Records the form size and each scaled control's rectangle as the baseline for
        /// UpdateResize. InitDone marks the data ready; until then UpdateResize does nothing.
        /// </summary>
        void init_AllControlsInitials()
        {
            m_initials.form1size = Size;          
            m_initials.Add(qpanel);
            m_initials.Add(qslist);
            m_initials.Add( stepspanel);
            m_initials.Add(solution_steps);
            m_initials.Add(paramlist);
            m_initials.Add(stepstitle);           
            m_initials.Add(tools);
            m_initials.Add(questiontxt);
            m_initials.Add(toolspanel);
            m_initials.InitDone();

        }
        /// <summary>
        /// The inner panel sits 1 px inside the gray panel, leaving a border. The shadow panel has
        /// the same size, is offset by 4 px and lies behind it in z-order, giving a drop shadow.
        /// </summary>
        void init_settingspanel()
        {
            innerpanel.Width = settingspanel.Size.Width-2;
            innerpanel.Height = settingspanel.Size.Height-2;
            innerpanel.Top = 1;
            innerpanel.Left = 1;
            settingsshadowpanel.Size = settingspanel.Size;
            settingsshadowpanel.Top = settingspanel.Top + 4;
            settingsshadowpanel.Left = settingspanel.Left + 4;
        }
        /// <summary>
        /// Docks the panel and moves the control and its caption into it. A right-docked panel
        /// takes the control's width; other docks take its bottom plus 8 px as the height. The
        /// caption goes to x = 0.
        /// </summary>
        private void InitPanel(System.Windows.Forms.Panel p, System.Windows.Forms.Label lbl,System.Windows.Forms.Control c,System.Windows.Forms.DockStyle ds)
        {
            p.Dock = ds;
            p.BorderStyle = System.Windows.Forms.BorderStyle.None;
            if (ds == System.Windows.Forms.DockStyle.Right)
            {
                p.Width = c.Width;
            }
            else
            {
                p.Height = c.Top + c.Height + 8;
            }
            p.Controls.Add(c);
            if (lbl != null)
            {
                p.Controls.Add(lbl);
                lbl.Left = 0;
            }
        }
        /// <summary>
        /// Moves the control to the panel's right edge with a 2 px margin and aligns its caption
        /// with it.
        /// </summary>
        private void Add2Panel(System.Windows.Forms.Panel p, System.Windows.Forms.Label lbl, System.Windows.Forms.Control c, System.Windows.Forms.Control FirstC,int bordersize_between_controls)
        {
            p.Controls.Add(c);
            c.Left = p.Width - 2 - c.Width;
            if (lbl != null)
            {
                p.Controls.Add(lbl);
                lbl.Left = c.Left;
            }
        }
        /// <summary>
        /// Builds the main layout: the question list docked right, tools and question text side by
        /// side in the top panel, the splitter under it, and the steps panel filling the rest.
        /// Docking follows z-order, so the final loop also fixes which panel takes space first.
        /// </summary>
        private void InitPanels()
        {
            
            InitPanel(qpanel, qlbl, qslist, System.Windows.Forms.DockStyle.Right);
            // The list is inset 8 px from the left, narrowed by 24 px, and stops 8 px above the
            // panel's bottom.
            qslist.Left = 8;
            qslist.Width -= 24;
            qslist.Height = qpanel.Height - 8 - qslist.Top;
            InitPanel(toolspanel, toolslbl, tools, System.Windows.Forms.DockStyle.Top);
            Add2Panel(toolspanel, qtxtlbl, questiontxt, tools, 8);

            hsplit.Dock = System.Windows.Forms.DockStyle.Top;
            stepspanel.Dock = System.Windows.Forms.DockStyle.Fill;
            // Under Mono a panel whose border changes gets a new window on top of the others;
            // this stacks the windows again in the order of the Controls collection.
            foreach (Control c in Controls.Cast<Control>().Reverse().ToList())
            {
                c.BringToFront();
            }
            
        }
        /// <summary>
        /// Startup order matters. The panels are laid out before their sizes are recorded.
        /// SolutionSrv must exist before LoadTools builds templates with it. The questions file is
        /// read before the language saved in it is applied. The tools are loaded before
        /// SelectQuestion, because loading an answer looks up tools by type. SelectQuestion runs
        /// before m_hint exists, so the grid refresh it triggers checks m_hint for null.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            InitPanels();
            m_SolSRV = new SolutionSrv(solution_steps);
            m_Repos = new Repository();
            m_questions = new List<string>();

            init_AllControlsInitials();
            init_settingspanel();

            m_SolSRV.InitSolutionView();

            questiontxt.BorderStyle = BorderStyle.FixedSingle;
            // Sorting would reorder rows, and the handlers treat a row index as a param index.
            paramlist.Columns[1].SortMode = DataGridViewColumnSortMode.NotSortable;
            paramlist.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            CenterToScreen();
            m_width = this.Width;
            m_height = this.Height;
            m_splitY = toolspanel.Height;
            InitQuestionsView();

            InitQuestionsFromXml();
            m_labels.SetCurrentLang(m_Repos.GetStudentLanguage());
            InitParamGrid();
            SetQlistComHeaderTexts();
            SetRTLMode(m_Repos.GetStudentLanguage());
            LoadTools();
            m_SolSRV.UpdateStepsColumnTexts(m_labels.GetLabel(labels.LBL_IDS.LBL_STEPS_HEADERS));
            InitCmenu();
            string qnm = LoadLastStates();
            // Applies the split height restored by LoadLastStates, or keeps the designer value.
            toolspanel.Height = m_splitY;
            HSplitUpdate();
            UpdateResize();
            InitFontForAll();
            SelectQuestion(qnm);
            LoadColumnsSizesFromXML();
            m_hint = new Hint(qpic, this,solution_steps.Font);
            m_hint.SetRTLMode(m_labels.GetCurrentLang() == (int)labels.LBL_LANGUAGE.HEBREW);

            SetTipTexts();

            SetCaptionsTexts();

            // Places the three round buttons in a row: settings, help, then hint. This replaces
            // the placement set in the constructor.
            ok_pic.Image = smallimages.Images["qokicon"];
            ok_pic.Left = 250;
            ok_pic.Top = 4;
            ok_pic.BringToFront();
            helpbut.Top = settingsbut.Top;
            helpbut.Left = settingsbut.Left + settingsbut.Width + 4;
            hintbut.Left = helpbut.Left + helpbut.Width + 4;
        }
        private void SetTipTexts()
        {   
            tooltips.SetToolTip(helpbut, m_labels.GetLabel(labels.LBL_IDS.TIP_HELPBUT));
            tooltips.SetToolTip(settingsbut, m_labels.GetLabel(labels.LBL_IDS.TIP_SETTINGS));
        }
        private void SetCaptionsTexts()
        {
            toolslbl.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_TOOLS);
            qtxtlbl.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_QTXT);
            qlbl.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_QLIST);
            params_title.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_PARAMSTITLE);
        }

        /// <summary>
        /// Reads the questions file through the repository. On failure it shows a warning and
        /// leaves the list empty: the code "noqs" becomes the localized message, and any other
        /// error text is shown as given. On success the picture service gets the same file name and
        /// XML document, and the list is filled.
        /// </summary>
        private void InitQuestionsFromXml()
        {

            string errval = "";
            if (!m_Repos.ReadFromFile(ref errval))
            {

                if(errval=="noqs")
                {
                    errval = m_labels.GetLabel(labels.LBL_IDS.MSG_NO_Q_FILE);
                }
                MessageBox.Show(errval,"iTrainer",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
           
            m_QPIC.SetXmlFileName(m_Repos.GetDBFileName());
            m_QPIC.SetXmlDoc(m_Repos.GetXmlDoc());
            LoadAllQuestions();
            
            
        }
        /// <summary>
        /// Restores the font saved as a string; SelectFont writes it.
        /// </summary>
        private void InitFontForAll()
        {
            Font newfont=GUIServices.CreateFontFromString(m_Repos.GetStudentFontState());
            SetAllWithFont(newfont);
            
        }
        /// <summary>
        /// Fills m_questions and qslist in the same order, each item with its status icon and error
        /// count. Only m_questions is cleared here, so callers that reload must clear qslist first,
        /// as ChangeLang and UpdateQFileHandler do.
        /// </summary>
        private void LoadAllQuestions()
        {

            Dictionary<string, StudentAnswer> answers = m_Repos.GetAnswers();

            List<string> quesions = m_Repos.GetQuestions();
            int imageid=0; //error and correct state.
            string errnumstr="";
            m_questions.Clear();
            foreach (string s in quesions)
            {
                GetListViewItemAddionalsByQname(s, answers, ref imageid, ref errnumstr);
                m_questions.Add(s);
                AddListViewItem(qslist, m_Repos.GetQuestionLabel(s), errnumstr, "", m_Repos.GetQuestionLabel(s),imageid);
            }

           
            
        }
        /// <summary>
        /// Selecting the item raises the list's selection event, which loads the question. A name
        /// that matches no question, such as an empty one on first run, selects nothing.
        /// </summary>
        void SelectQuestion(string qn)
        {
            
            for(int i=0;i<m_questions.Count;i++)
            {
                if(m_questions[i]==qn)
                {
                    qslist.Items[i].Selected = true;
                    break;
                }
            }           
        }
        /// <summary>
        /// The current widths go in as defaults, the repository may overwrite them with saved ones,
        /// and the result is applied. The grid list holds four values: three column widths followed
        /// by the row header width.
        /// </summary>
        void LoadColumnsSizesFromXML()
        {
            List<int> sizes_s, sizes_p;
            sizes_s = GetListViewColumnsSizes(solution_steps);
            sizes_p = GetGridViewColumnsSizes(paramlist);
            m_Repos.GetLastStudentColumnsSizes(sizes_s, sizes_p);
            SetListViewColumnsSizes(solution_steps, sizes_s);
            SetGridViewColumnsSizes(paramlist, sizes_p);
        }
        /// <summary>
        /// cols needs at least one entry per column.
        /// </summary>
        void SetListViewColumnsSizes(ListView lv,List<int> cols)
        {
            for (int i = 0; i < lv.Columns.Count;i++ )
            {
                lv.Columns[i].Width = cols[i];
            }            
        }
        void SetGridViewColumnsSizes(DataGridView lv, List<int> cols)
        {
            // Counts to Columns.Count + 1, so with three columns index 3 sets the row header
            // width, matching the extra entry GetGridViewColumnsSizes appends.
            for (int i = 0; i < lv.Columns.Count+1; i++)
            {
                if(i==3)
                {
                    lv.RowHeadersWidth = cols[i];
                }
                else
                {
                    lv.Columns[i].Width = cols[i];
                }
                
            }
        }
        List<int> GetListViewColumnsSizes(ListView lv)
        {
            List<int> retsz = new List<int>();
            foreach (ColumnHeader col in lv.Columns)
            {
                retsz.Add(col.Width);
            }
            return retsz;
        }
        List<int> GetGridViewColumnsSizes(DataGridView lv)
        {
            List<int> retsz = new List<int>();
            foreach (DataGridViewColumn col in lv.Columns)
            {
                retsz.Add(col.Width);
            }
            retsz.Add(lv.RowHeadersWidth);
            return retsz;
        }
        private void AddQuestionColumn(string name, int ww)
        {

            ColumnHeader colhead = new ColumnHeader();
            colhead.Text = name;
            colhead.Width = ww;            
            qslist.Columns.Add(colhead);
        }
        /// <summary>
        /// Two columns, for the question text and its error count; SetQlistComHeaderTexts sets
        /// their texts later.
        /// </summary>
        public void InitQuestionsView()
        {
            AddQuestionColumn("", 180);
            AddQuestionColumn("", 80);
        }

        private void SetQlistComHeaderTexts()
        {
            SetQColLabel(0, m_labels.GetLabel(labels.LBL_IDS.LBL_DESC_COL));
            SetQColLabel(1, m_labels.GetLabel(labels.LBL_IDS.LBL_ERRORS_COL));

        }
        private void SetQColLabel(int id,string lbl)
        {
            qslist.Columns[id].Text = lbl;
        }
        private void AddListViewItem(ListView lv,string lbl, string errtxt, string tname,string ttooltip,int imgid)
        {
            ListViewItem newitem = new ListViewItem();
            newitem.Text = lbl;
            newitem.ImageIndex = imgid;
            newitem.Name = tname;
            newitem.ToolTipText = ttooltip;
            m_SolSRV.AddSubField2Step(newitem, errtxt);
            lv.Items.Add(newitem);
            
        }


        private void Form1_ResizeBegin(object sender, EventArgs e)
        {
            m_width = this.Width;
            m_height = this.Height;
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Rescales the controls, then starts the save timer so the new geometry is written when
        /// SaveRectTimer fires.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            UpdateResize();
            m_width = this.Width;
            m_height = this.Height;
            SaveCurrentFormRect();
        }
        /// <summary>
        /// Window state as saved with the layout. LoadLastStates acts only on "max".
        /// </summary>
        private string GetWinState()
        {
            switch(WindowState)
            {
                case FormWindowState.Normal:
                    return "normal";
                
                case FormWindowState.Minimized:
                    return "min";
                case FormWindowState.Maximized:
                    return "max";
            }
            return "";
        }

        /// <summary>
        /// Scales each control from its recorded base, keeping its caption aligned. It does nothing
        /// until the base sizes exist and while qslist's recorded YsizeFactor is 0. If a picture is
        /// shown, it is centered again and an open hint is moved with it.
        /// </summary>
        private void UpdateResize()
        {
            if (!m_initials.IsReady()) return;
            if (m_initials.GetRect(qslist.Name).YsizeFactor == 0) return;
            m_initials.ResizeControl(toolspanel, null);
            m_initials.ResizeControl(qslist,qlbl);
            m_initials.ResizeControl(solution_steps,null);
             
            m_initials.ResizeControl(paramlist,params_title);
            m_initials.ResizeControl(stepstitle, null);
            
            m_initials.ResizeControl(tools,toolslbl);
            m_initials.ResizeControl(questiontxt, qtxtlbl);

            if (qpic.Visible == true)
            {
                CenterlizeImage();
                if (m_hint.IsHintShown() == true) 
                {   
                    m_hint.UpdateHint();
                }
            }
            
        }

        private void Form1_MaximumSizeChanged(object sender, EventArgs e)
        {
            
        }
        /// <summary>
        /// Loads the question's expected steps into SolutionSrv, each param's correct value stored
        /// as its value. Hints are cloned so that editing a step's hint does not change the
        /// repository copy, and the first hint found becomes the question hint. The title shows 0
        /// of the expected step count, and then the student's saved answer is loaded on top.
        /// </summary>
        private void LoadQuestionSteps(string qname)
        {
            m_Qhint =null;
            List<SolutionStep> SSList=m_Repos.GetQuestionSteps(qname);
            SolutionStep newStep;
            foreach (SolutionStep ss in SSList)
            {
                newStep = new SolutionStep();
                foreach (StepParam p in ss.pList)
                {
                    m_SolSRV.AddParamPair(newStep, p.name, p.correctv, p.label,"");
                }
                newStep.type = ss.type;
                newStep.name = ss.name;
                newStep.product = ss.product;
                if(ss.hint != null)
                {
                    newStep.hint = ss.hint.Clone();
                    if (m_Qhint == null)
                    {
                        m_Qhint = newStep.hint.Clone();
                    }
                }
                m_SolSRV.AddValidStep(ss.type, newStep);
            }

            stepstitle.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_STEPSTITLE) + GUIServices.BuildStringStepFromTotal(0, SSList.Count);
            LoadAnswer(qname);
        }
        /// <summary>
        /// Rebuilds the student's saved steps. Each one is added through its tool, found by its
        /// type, and then gets its saved values by step name. No saved answer means no steps. A
        /// non-null answer is expected to hold at least one step, since the first step is then
        /// selected, which also refreshes the grid.
        /// </summary>
        private void LoadAnswer(string qname)
        {
            ListViewItem item;
            List<SolutionStep> ssl=m_Repos.GetAnswer(qname);
            if (ssl == null)
                return;
            SolutionStep newSteep;
            foreach (SolutionStep ss in ssl)
            {
                newSteep = new SolutionStep();
                foreach (StepParam p in ss.pList)
                {
                    m_SolSRV.AddUserParamPair(newSteep, p.name, p.value, "", "");
                }

                newSteep.type = ss.type;
                newSteep.name = ss.name;

                item = tools.Items[ss.type];

                // The result is not checked here, so restoring a saved step never shows the
                // wrong-tool dialog.
                m_SolSRV.AddStep(item.Text, item.ImageKey, item.Name, (SolutionStep)item.Tag, "Step xxx", IsEditMode(),m_labels.GetLabel(labels.LBL_IDS.LBL_STEPWAITING));
                m_SolSRV.SetStepUserValues(ss.name, newSteep);
            }
            solution_steps.Items[0].Selected = true;


            int temp = 0;
            CheckUserAnswer(ref temp, -1,-1);
               
        }
        /// <summary>
        /// Edit mode only. Adds a new question with the shown steps as the answer key, the name and
        /// label from the edit boxes, the question text, and a key computed from that text, which
        /// LoadQuestion compares later.
        /// </summary>
        private void SaveQuestionStepsToXML()
        {
            List<SolutionStep> stepslist = m_SolSRV.GetStepList();
            
            m_Repos.AddQuestion(stepslist,edittxt.Text,editqlbltxt.Text,questiontxt.Text,CryptoSrv.GetEcnryptedMD5(questiontxt.Text));  
            SaveQuestionsFile();
        }
        /// <summary>
        /// Replaces only the question text and its key; null steps leave the steps as they are.
        /// </summary>
        private void UpdateQuestionTextToXML()
        {
            m_Repos.UpdateQuestion(null, edittxt.Text, questiontxt.Text, CryptoSrv.GetEcnryptedMD5(questiontxt.Text));  
            SaveQuestionsFile();
        }
        /// <summary>
        /// Replaces only the steps; the empty text and key arguments mean the text is not changed.
        /// </summary>
        private void UpdateQuestionStepsToXML()
        {
            List<SolutionStep> stepslist = m_SolSRV.GetStepList();
            m_Repos.UpdateQuestion(stepslist, edittxt.Text, "","");  
            SaveQuestionsFile();
        }
        /// <summary>
        /// Writes the questions file, and tells the author when it could not be written.
        /// </summary>
        private void SaveQuestionsFile()
        {
            string errval = "";
            if (!m_Repos.SaveToFile(ref errval))
            {
                MessageBox.Show(errval, "iTrainer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void paramlist_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
        }

        private void paramlist_Click(object sender, EventArgs e)
        {
            //Edit Cell , if clicked anywhere at the row (even not at the cell value).
            if (paramlist.SelectedRows.Count > 0 && paramlist.IsCurrentCellInEditMode == false)
            {
                paramlist.CurrentCell = paramlist.Rows[paramlist.SelectedRows[0].Index].Cells[1];
                paramlist.BeginEdit(true);
            }
        }

        private void paramlist_DoubleClick(object sender, EventArgs e)
        {
        }

        private void paramlist_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            
        }
        /// <summary>
        /// Handles a value change in a grid row. Header rows and the state column are ignored. A
        /// value containing a space is trimmed first, so " 60 " is stored as "60".
        /// </summary>
        private void ParamValueChange(int rowindex,int colindex)
        {
            if (rowindex < 0) return;
            if (colindex == 2) return;
            if(paramlist.Rows[rowindex].Cells[1].Value!= null && paramlist.Rows[rowindex].Cells[1].Value.ToString().Contains(" "))
            {
                paramlist.Rows[rowindex].Cells[1].Value = paramlist.Rows[rowindex].Cells[1].Value.ToString().Trim();
            }
            UpdateStepByParamsGrid(rowindex);
            return;
        }
        /// <summary>
        /// Stores the grid value in the current step and checks it. An unchanged value returns at
        /// once, which stops the loop between grid updates and checks. In edit mode the value is
        /// stored but not checked. Otherwise the step icon, this cell and the current step are
        /// checked, and the errors found are added to the question's saved count.
        /// </summary>
        private void UpdateStepByParamsGrid(int ParamListrowid)
        {
            if (m_SolSRV == null)
                return;
            string pvalue = m_SolSRV.GetStepValue(m_currentstep + 1, ParamListrowid);
            // An empty cell holds null, which is turned into "" so the comparison and the cast
            // below work.
            if (paramlist.Rows[ParamListrowid].Cells[1].Value == null)
            {
                paramlist.Rows[ParamListrowid].Cells[1].Value = "";
            }
            if (paramlist.Rows[ParamListrowid].Cells[1].Value.ToString() == pvalue)//without this, we can go to an endless loop in step check.
            {
                return;
            }

            m_SolSRV.SetStepValue(m_currentstep + 1, ParamListrowid, (string)paramlist.Rows[ParamListrowid].Cells[1].Value);


            if (IsEditMode()) return;
            UpdateStepImageByUserValue(ParamListrowid);

            int errnum=0;

            int newerrors=0;
            CheckUserAnswer(ref errnum, ParamListrowid,m_currentstep);

            newerrors = errnum;
            // The repository adds the errors found here to the question's count and gives back the
            // total. The list text is refreshed only when the count grows.
            m_Repos.SetStudentAnswer(m_questions[GetSafeSelectedQuestionViewItem().Index], m_SolSRV.GetStepList(), ref errnum, ok_pic.Visible);
            m_Repos.SaveStudentToFile();
            if (newerrors > 0)
            {
                SetCurretQErrnum(errnum.ToString());
            }


        }

        /// <summary>
        /// Asks SolutionSrv for an icon that matches the value. An empty name keeps the step's
        /// current icon.
        /// </summary>
        private void UpdateStepImageByUserValue(int ParamListrowid)
        {
            string imname = m_SolSRV.GetImageName(m_currentstep + 1, (string)paramlist.Rows[ParamListrowid].Cells[1].Value);
            if (imname != "")
            {
                solution_steps.Items[m_currentstep].ImageKey = imname;
            }            
        }
        /// <summary>
        /// Checks one row. An error turns the row red, shows microimages 0 and adds 1 to errnum. A
        /// correct value shows image 1. Any other result clears the icon.
        /// </summary>
        private void CheckUserAnswerParam(ref int errnum, int ParamListrowid)
        {
            CheckStepItemResult csir = m_SolSRV.CheckStepItem(m_currentstep+1, ParamListrowid);
            DataGridViewImageCell img;
            if (csir == CheckStepItemResult.error)
            {
                paramlist.Rows[ParamListrowid].DefaultCellStyle.ForeColor = System.Drawing.Color.Red;
                img = (DataGridViewImageCell)(paramlist.Rows[ParamListrowid].Cells[2]);
                img.Value = microimages.Images[0];
                errnum = errnum + 1;

            }
            else
            {
                paramlist.Rows[ParamListrowid].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
                img = (DataGridViewImageCell)(paramlist.Rows[ParamListrowid].Cells[2]);
                if (csir == CheckStepItemResult.correct)
                {
                    img.Value = microimages.Images[1];
                }
                else
                {
                    img.Value = null;
                }                
            }

        }

        /// <summary>
        /// A completed step gets this Hebrew text in column 2, whatever the language.
        /// solution_steps_DrawSubItem draws any column-2 text other than the waiting label as the
        /// smiley, so the literal itself never appears.
        /// </summary>
        private bool CheckStep(int stepid)
        {
            if (m_SolSRV.CheckStep(stepid + 1) == true)
            {
                m_SolSRV.UpdateSolutionField(stepid, 2, "בוצע");
                m_SolSRV.ShowGetStepProduct(stepid + 1);
                return true;
            }
            m_SolSRV.UpdateSolutionField(stepid, 2, m_labels.GetLabel(labels.LBL_IDS.LBL_STEPWAITING));
            return false;
        }
        /// <summary>
        /// ParamListrowid below 0 checks every grid row; stepid below 0 checks every step. The
        /// completed count is then compared with the expected total. For 2 of 3, the title shows
        /// BuildStringStepFromTotal(2, 3), the question icon becomes 2 and ok_pic hides. When all
        /// steps are done, icon 0 and ok_pic appear. Sounds play only for a single-cell check, so
        /// reloads stay silent.
        /// </summary>
        private void CheckUserAnswer(ref int errnum, int ParamListrowid,int stepid)
        {
            int i;
            if (ParamListrowid < 0)
            {
                for (i = 0; i < paramlist.RowCount; i++)
                {
                    CheckUserAnswerParam(ref errnum, i);
                    UpdateStepImageByUserValue(i);
                }
            }
            else
            {
                CheckUserAnswerParam(ref errnum, ParamListrowid);
            }
            bool issingle=false;
            if(stepid>=0)
            {
                issingle = CheckStep(stepid);
            }
            else
            {
                for (i = 0; i < solution_steps.Items.Count; i++)
                {
                    CheckStep(i);
                }
            }
           
            int donesteps = m_SolSRV.GetNumberOfCompletedSteps();
            stepstitle.Text = m_labels.GetLabel(labels.LBL_IDS.LBL_STEPSTITLE) + GUIServices.BuildStringStepFromTotal(donesteps, m_SolSRV.GetQuestionStepsNum());
            if (donesteps == m_SolSRV.GetQuestionStepsNum())
            {
                ok_pic.Visible = true;
                GetSafeSelectedQuestionViewItem().ImageIndex = 0;
                if(ParamListrowid >=0 )
                    play("qok");
            }
            else
            {
                GetSafeSelectedQuestionViewItem().ImageIndex = 2;
                ok_pic.Visible = false;
                if (issingle && ParamListrowid >= 0)
                {
                    play("stepok");
                }
            }

            
        }
        /// <summary>
        /// Returns the selected question item. During reselection, or after a click on the list's
        /// empty area, the ListView has nothing selected, so it falls back to the last loaded
        /// index m_idx, then to item 0.
        /// </summary>
        private ListViewItem GetSafeSelectedQuestionViewItem()
        {
            if (qslist.SelectedItems.Count > 0)
            {
                return qslist.SelectedItems[0];
            }
            if (m_idx >= 0)
            {
                return qslist.Items[m_idx];
            }
            return qslist.Items[0];           
        }
        /// <summary>
        /// Writes the new error count into the selected question's second column.
        /// </summary>
        private void SetCurretQErrnum(string errstr)
        {
            if (qslist.SelectedItems.Count > 0 || m_idx >= 0)
            {
                GetSafeSelectedQuestionViewItem().SubItems[1].Text = errstr;
            }
        }

        /// <summary>
        /// Turns on edit mode by showing the authoring controls; IsEditMode reads SaveQ.Visible.
        /// The steps and grid are cleared for building an answer key, and the question text becomes
        /// editable. No method here hides the controls again, so the mode lasts while the form is
        /// open.
        /// </summary>
        private void ChangeModeToEdit()
        {
            qlbl.Text = "edit";
            editqlbltxt.Visible = true;
            SaveQ.Visible = true;
            UpdateQ.Visible = true;
            updateQtest_but.Visible = true;
            edittxt.Visible = true;
            edittxt.Text = m_questions[GetSafeSelectedQuestionViewItem().Index];
            m_SolSRV.CleanList();
            paramlist.Rows.Clear();
            ok_pic.Visible = false;
            questiontxt.ReadOnly = false;

        }
        private bool IsEditMode()
        {
            return SaveQ.Visible;
        }
        /// <summary>
        /// Shows the question and resets the solving state. In student mode the text is shown only
        /// when its computed key matches the stored key; otherwise a fixed warning replaces it.
        /// Edit mode skips the check so the text can be written. The expected steps and saved
        /// answer are then loaded, the picture is shown or cleared, the hint button follows
        /// m_Qhint, and the question name is saved as the last one shown.
        /// </summary>
        private void LoadQuestion(int qid)
        {
           string qtxt=m_Repos.GetQuestionText(m_questions[qid]);
           if (!IsEditMode())
           {
               
               string keydoc=m_Repos.GetQuestionTextKey(m_questions[qid]);
               if( CryptoSrv.GetEcnryptedMD5(qtxt) ==keydoc)
               {
                   questiontxt.Text = "";
                   GUIServices.AddWhileColor(questiontxt, qtxt);
               }
               else
               {
                   questiontxt.Text = "Invalid Question Text!!!";
               }
           }
           else
           {
               questiontxt.Text = "";
               GUIServices.AddWhileColor(questiontxt, qtxt);
           }
            m_SolSRV.CleanList();
            paramlist.Rows.Clear();
            foreach (ListViewItem i in tools.Items)
            {
                i.ForeColor = System.Drawing.Color.Black;
            }
            ok_pic.Visible = false;
            LoadQuestionSteps(m_questions[qid]);
            if (m_QPIC.IsHavePicture(m_questions[qid]))
            {
                m_QPIC.ShowSelectedImage(m_questions[qid], qpic);
                CenterlizeImage();
                qpic.Visible = true;
            }
            else
            {
                qpic.Visible = false;
                qpic.Image = null;
                qpic.Left = 0;
            }
            hintbut.Enabled = (m_Qhint != null);
            SaveCurrentQ(m_questions[qid]);
        }
        /// <summary>
        /// Fits the picture into the space under the text. For a 158 px box whose text ends at 60
        /// px, the picture gets 158 - 60 - 8 = 90 px of height and its top is set to 60.
        /// </summary>
        private void CenterlizeImage()
        {
            int TxtHeight = GUIServices.GetBottomLocationOfRTFText(questiontxt);
            Size avilablesize = questiontxt.Size;
            avilablesize.Height -= TxtHeight + 8;
            m_QPIC.CentrelizeImageInRect(avilablesize, qpic);
            qpic.Top = TxtHeight;
        }

        /// <summary>
        /// Records the shown question name with the window state; the geometry arguments passed are
        /// all zero.
        /// </summary>
        private void SaveCurrentQ(string qnm)
        {
            int[] s = new int[1];
            int[] p = new int[1];
            Rectangle mainformrect=new Rectangle(0,0,0,0);
            m_Repos.SaveStudentState(qnm, mainformrect, 0, s, p, GetWinState());
        }
        /// <summary>
        /// Does nothing before Form1_Load creates the repository. Otherwise the save is left to
        /// SaveRectTimer, so a burst of resize events does not write the file each time.
        /// </summary>
        private void SaveCurrentFormRect()
        {
            if (m_Repos == null) return;
            SaveRectTimer.Enabled = true;
            
        }
        /// <summary>
        /// A saved height of 0 means no geometry was stored, so the form is centered. Otherwise the
        /// saved bounds and split height are applied, and "max" maximizes the window. Returns the
        /// last question's name for SelectQuestion.
        /// </summary>
        private string LoadLastStates()
        {
            string qnm = "";
            int t = 0, l = 0, h = 0, w = 0;
            int splitsizeh = 0;
            string maxstr = "";
            m_Repos.GetLastStudentStates(ref qnm, ref t, ref l, ref h, ref w, ref splitsizeh, ref maxstr);
            if (h == 0)
            {
                CenterToScreen();
            }
            else
            {
                Top = t;
                Left = l;
                Height = h;
                Width = w;
                m_splitY = splitsizeh;
                if(maxstr=="max")
                {
                    this.WindowState = FormWindowState.Maximized;
                }
                
            }
            return qnm;
        }
        /// <summary>
        /// Owner draw for the steps list. Column 3 text is word-wrapped and aligned to the bottom,
        /// right-to-left in Hebrew. In column 2 the waiting label is drawn as usual, and any other
        /// text is replaced by a smiley scaled to the row height.
        /// </summary>
        private void solution_steps_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.Header == solution_steps.Columns[3] && e.SubItem.Text != "")//text
            {
                TextFormatFlags flags;
                if (m_labels.GetCurrentLang() == (int)labels.LBL_LANGUAGE.HEBREW)
                {
                    flags = TextFormatFlags.Bottom | TextFormatFlags.Right |TextFormatFlags.RightToLeft | TextFormatFlags.WordBreak;
                }
                else
                {
                    flags = TextFormatFlags.Bottom | TextFormatFlags.WordBreak;                 
                }
                TextRenderer.DrawText(e.Graphics, e.SubItem.Text, solution_steps.Font, e.Bounds, SystemColors.ControlText, flags);
 
             }
            else
            {
                if (e.Header == solution_steps.Columns[2])//image
                {
                    if (e.SubItem.Text == m_labels.GetLabel(labels.LBL_IDS.LBL_STEPWAITING))
                    {

                        e.DrawDefault = true;
                        return;
                    }
                    e.DrawBackground();
                    Rectangle newrect = new Rectangle(e.Bounds.X, e.Bounds.Y, e.Bounds.Height, e.Bounds.Height);
                    // ImageList hands out a new bitmap on each read, so disposing it here leaves
                    // the list's image intact.
                    using (Image image = toolimagelist.Images["smily"]) e.Graphics.DrawImage(image, newrect);
                    return;                   
                }
            }

            e.DrawDefault = true;
        }

        private void solution_steps_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
        }

        /// <summary>
        /// Typing the marker text into the question box switches to edit mode.
        /// </summary>
        private void questiontxt_TextChanged(object sender, EventArgs e)
        {
            if (questiontxt.Text.Contains("<edit-mode-key>"))
            {
                ChangeModeToEdit();
            }
        }

        private void questiontxt_MouseUp(object sender, MouseEventArgs e)
        {
            m_rightclickondigit = false;
		}

        /// <summary>
        /// A right press over a number stores it for the context menu. A left press on a digit
        /// starts dragging the number's text, which paramlist_DragDrop accepts.
        /// </summary>
        private void questiontxt_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {

                if (GUIServices.IsMouseOVerDigit(questiontxt, e.Location))
                {
                    m_lastselectedtext = GUIServices.GetRTFTextInPosition(questiontxt, e.Location);
                    m_rightclickondigit = m_lastselectedtext != "";
                }
                else
                {
                    m_rightclickondigit = false;
                }
                return;
            }
            if (GUIServices.IsCharInPointIsDigit(questiontxt, e.Location))
            {
                GUIServices.HandleDragRTF(questiontxt, e.Location);

            }
        }

        private void questiontxt_DragEnter(object sender, DragEventArgs e)
        {

        }

        /// <summary>
        /// Hovering over a number opens the value menu 10 px below the pointer and starts
        /// qtxttimer, which closes the menu once the pointer is off both the number and the menu.
        /// </summary>
        private void questiontxt_MouseMove(object sender, MouseEventArgs e)
        {

            if (GUIServices.IsMouseOVerDigit(questiontxt, e.Location))
            {
                m_rightclickondigit = true;
                m_lastselectedtext = GUIServices.GetRTFTextInPosition(questiontxt, e.Location);
                Point mnupoint = e.Location;
                mnupoint.Y += 10;
                cmenu.Show(questiontxt,mnupoint);
                qtxttimer.Enabled = true;
            }
            else
            {
                if (cmenu.Visible == true)
                {
                    if (!GUIServices.IsMouseOverControl(Cursor.Position, cmenu))
                    {
                        cmenu.Hide();
                    }
                }
            }
        }
 
        private void pictureBox1_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Plays one of two embedded sounds. Any name other than "qok" plays the step sound.
        /// </summary>
        private void play(String voicename)
        {
            System.Media.SoundPlayer sp = new System.Media.SoundPlayer();

            if (voicename == "qok")
            {
                sp.Stream=Properties.Resources.Qok;
            }
            else
            {
                sp.Stream = Properties.Resources.stepok;
            }
            sp.Play();
            sp.Dispose();
           
        }

        private void dbglbl_Click(object sender, EventArgs e)
        {

        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Loads a question only when the selected index differs from m_idx, so reselecting the
        /// same item or a deselection does nothing. In edit mode the name box follows the
        /// selection.
        /// </summary>
        private void qslist_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            if (qslist.SelectedIndices.Count > 0)
            {
                if (m_idx != qslist.SelectedIndices[0])
                {
                    m_idx = qslist.SelectedIndices[0];
                    LoadQuestion(qslist.SelectedIndices[0]);
                    if (IsEditMode())
                    {
                        edittxt.Text = m_questions[qslist.SelectedIndices[0]];
                    }
                }
            }

        }

        private void SaveQ_Click(object sender, EventArgs e)
        {
            SaveQuestionStepsToXML();
        }

        private void UpdateQ_Click(object sender, EventArgs e)
        {
            UpdateQuestionStepsToXML();
        }

        private void updateQtest_but_Click(object sender, EventArgs e)
        {
            UpdateQuestionTextToXML();
        }

        /// <summary>
        /// Writes the stored number into the first row whose label equals the item's Tag, such as
        /// "v". Any edit in progress is ended first so the grid keeps the new value, which is then
        /// handled like a typed change.
        /// </summary>
        private void cmenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
         

            ToolStripItem tsmi = e.ClickedItem;
            foreach (DataGridViewRow row in paramlist.Rows)
            {
                if (row.Cells[0].Value.ToString() == tsmi.Tag.ToString())
                {
                    row.DataGridView.EndEdit();
                    try
                    {
                        row.Cells[1].Value = m_lastselectedtext.Trim();
                    }
                    catch(ArgumentOutOfRangeException)
                    {
                        row.Cells[1].Value ="";                        
                        break;
                    }
                    ParamValueChange(row.Index, 1);
                    break;
                }
            }
        }

        /// <summary>
        /// No menu opens when the grid is empty, when no number was under the pointer, or when the
        /// first row is a step-choice row (its label is the Hebrew or English word for step).
        /// Otherwise only the items whose tag names a numeric param of the current step are shown.
        /// </summary>
        private void cmenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (paramlist.Rows.Count == 0)
            {
                e.Cancel = true;
                return;
                   
            }
            if (m_rightclickondigit == false || paramlist.Rows[0].Cells[0].Value.ToString() == "שלב" || paramlist.Rows[0].Cells[0].Value.ToString() == "step")
            {
                e.Cancel = true;
                return;
            }
            e.Cancel = false;
            foreach (ToolStripMenuItem cmitem in cmenu.Items)
            {
                if (m_SolSRV.IsParamExistsAndValueIsAnumber(m_currentstep + 1, cmitem.Tag.ToString()) == true)
                {
                    cmitem.Visible = true;

                }
                else
                {
                    cmitem.Visible = false;
                }

            }


           
        }

        private void settingsbut_Click(object sender, EventArgs e)
        {
            ShowSettings();
        }
        /// <summary>
        /// Toggles the settings panel and its shadow. Syncing the language combo while opening does
        /// nothing more, because ChangeLang returns false for the current language.
        /// </summary>
        private void ShowSettings()
        {
            settingspanel.Visible = !settingspanel.Visible;
            settingsshadowpanel.Visible = settingspanel.Visible;
            if(settingspanel.Visible==true)
            {
                langlist.SelectedIndex = m_labels.GetCurrentLang();
            }
            fontbut.Text = "Font: " + questiontxt.Font.Name + "  " + questiontxt.Font.Size.ToString() + " " +questiontxt.Font.Style ;
            SetqFileNameButtonText();
            
        }
        /// <summary>
        /// The button shows only the file name; its tooltip shows the full path.
        /// </summary>
        private void SetqFileNameButtonText()
        {
            string path="";
            string fname="";
            GUIServices.SplitPathToDirFilePair(m_Repos.GetDBFileName(), ref path, ref fname);
            tooltips.SetToolTip(qfilenamebut, m_Repos.GetDBFileName());
            qfilenamebut.Text = "Questions File Name: " + fname;
        }

        /// <summary>
        /// Writes the layout once and stops the timer. The arrays follow the order
        /// LoadColumnsSizesFromXML reads: four step column widths, then three grid column widths
        /// and the row header width. The question name is left empty.
        /// </summary>
        private void SaveRectTimer_Tick(object sender, EventArgs e)
        {
            Rectangle mainformrect = new Rectangle(this.Left, this.Top, this.Width, this.Height);
            int[] s = {solution_steps.Columns[0].Width, solution_steps.Columns[1].Width, solution_steps.Columns[2].Width, solution_steps.Columns[3].Width };
            int[] p = {paramlist.Columns[0].Width, paramlist.Columns[1].Width, paramlist.Columns[2].Width, paramlist.RowHeadersWidth};
            m_Repos.SaveStudentState("", mainformrect,toolspanel.Height,s,p,GetWinState());
            SaveRectTimer.Enabled = false;
        }

        private void closesettingsbut_Click(object sender, EventArgs e)
        {
            settingspanel.Visible = false;
            settingsshadowpanel.Visible = false;
        }

        /// <summary>
        /// Column width changes are saved through the same delayed timer.
        /// </summary>
        private void solution_steps_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            SaveRectTimer.Enabled = true;
        }

        private void paramlist_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {

            
            SaveRectTimer.Enabled = true;
        }

        /// <summary>
        /// Runs every 130 ms while the value menu is open.
        /// </summary>
        private void qtxttimer_Tick(object sender, EventArgs e)
        {
            Point p = questiontxt.PointToClient(Cursor.Position);
            if (!GUIServices.IsMouseOverControl(Cursor.Position, cmenu) && !GUIServices.IsMouseOVerDigit(questiontxt, p))
            {
                cmenu.Hide();
                qtxttimer.Enabled = false;
            }
        }

        private void vToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// If ChangeLang declines, the combo is set back. That raises this event again, but
        /// ChangeLang returns false for the current language, so no new prompt appears.
        /// </summary>
        private void langlist_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ChangeLang(langlist.SelectedIndex) == false)
            {
                langlist.SelectedIndex = m_labels.GetCurrentLang();
            }
            else
            {
                settingspanel.Visible = false;
                settingsshadowpanel.Visible = false;
            }
        }
        /// <summary>
        /// After the user confirms, everything shown in the old language is rebuilt: labels,
        /// reading direction, tools, captions, menu, grid headers, hint direction, column texts and
        /// the question list. The choice is saved, and the first question is loaded again.
        /// </summary>
        private bool ChangeLang(int idx)
        {
            if (m_labels.GetCurrentLang() == idx)
            {
                return false;
            }
            if (MessageBox.Show(m_labels.GetLabel(labels.LBL_IDS.MSG_CHANGELANG), "iTrainer", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                m_labels.SetCurrentLang(langlist.SelectedIndex);
                qslist.Items.Clear();
                SetRTLMode(langlist.SelectedIndex);
                m_Repos.SaveStudentLanguageID(langlist.SelectedIndex);
                LoadTools();
                SetCaptionsTexts();
                InitCmenu();
                InitParamGrid();

                m_hint.SetRTLMode(m_labels.GetCurrentLang() == (int)labels.LBL_LANGUAGE.HEBREW);

                SetQlistComHeaderTexts();
                
                m_SolSRV.UpdateStepsColumnTexts(m_labels.GetLabel(labels.LBL_IDS.LBL_STEPS_HEADERS));  
               
                LoadAllQuestions();
                // The question is loaded again in the new language even when it is the one
                // shown before. Assumes the question list isn't empty after reloading.
                m_idx = -1;
                qslist.Items[0].Selected = true;                    
                return true;
                
            }
            return false;       
        }
        /// <summary>
        /// Item tags are param names; cmenu_ItemClicked matches them against grid row labels and
        /// cmenu_Opening against the current step's params.
        /// </summary>
        private void InitCmenu()
        {
            cmenu.Items.Clear();
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_v),"v");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_t), "t");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_x), "x");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_a), "a");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_dX), "dx");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_x1), "x1");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_x2), "x2");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_v1), "v1");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_v2), "v2");
            AddCMenuItem(m_labels.GetLabel(labels.LBL_IDS.LBL_MENU_dT), "dt");
        }
        private void AddCMenuItem(string lbl,string iTag)
        {
            ToolStripMenuItem tsmi = new ToolStripMenuItem();
            // Shown as the tag followed by its localized name, for example "v (" + label + ")".
            tsmi.Text = iTag + " (" + lbl + ")";
            tsmi.Tag = iTag;
            cmenu.Items.Add(tsmi);
        }
        /// <summary>
        /// Only Hebrew gives right-to-left; the other controls keep their designer setting.
        /// </summary>
        private void SetRTLMode(int langid)
        {
            RightToLeft rtl = System.Windows.Forms.RightToLeft.Yes;
            if (langid != (int)labels.LBL_LANGUAGE.HEBREW)
            {
                rtl = System.Windows.Forms.RightToLeft.No;
            }
            questiontxt.RightToLeft = rtl;
            qslist.RightToLeft = rtl;
            stepstitle.RightToLeft = rtl;  
        }
        /// <summary>
        /// After the split moves, the tools list and question text are stretched to the new top
        /// panel height less 8 px, and the steps lists to the resized steps panel. Each new size is
        /// recorded as the base for later scaling.
        /// </summary>
        private void HSplitUpdate()
        {
            m_initials.Update(toolspanel);
            tools.Height = toolspanel.Height - 8 - tools.Top;
            questiontxt.Height = tools.Height;
            m_initials.Update(tools);
            m_initials.Update(questiontxt);
            {
                m_initials.Update(stepspanel);

                solution_steps.Height = stepspanel.Height - 8 - solution_steps.Top;
                paramlist.Height = stepspanel.Height - 8 - paramlist.Top;

                m_initials.Update(solution_steps);
                m_initials.Update(paramlist);
                if (qpic.Visible == true)
                {
                    CenterlizeImage();
                    if (m_hint.IsHintShown() == true)
                    {
                        m_hint.UpdateHint();
                    }
                }
            }
        }

        /// <summary>
        /// Hides an open hint, because the splitter move shifts the picture it is placed over.
        /// </summary>
        private void hsplit_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if(m_Qhint != null)
            {
                m_hint.HideHint();
            }
            HSplitUpdate();
            m_splitY = toolspanel.Height;
            SaveCurrentFormRect();
        }

        /// <summary>
        /// Toggles the hint. When shown, hinttimer hides it after 7 seconds unless the pointer is
        /// over the hint label.
        /// </summary>
        private void hintbut_Click(object sender, EventArgs e)
        {

            if(m_hint.IsHintShown())
            {
                m_hint.HideHint();
                hinttimer.Enabled = false;
                return;
            }
            hinttimer.Interval = 7000;
            m_hint.ShowHint(m_Qhint);
            hinttimer.Enabled = true;
        }

        /// <summary>
        /// Each tick the pointer is tested again; the hint stays while the pointer is on it.
        /// </summary>
        private void hinttimer_Tick(object sender, EventArgs e)
        {
            if (!m_hint.IsMouseOverHintLabel(Cursor.Position))
            {
                hinttimer.Enabled = false;
                m_hint.HideHint();
            }            
        }

        private void paramlist_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (paramlist.Rows[e.RowIndex].Cells[e.ColumnIndex].Value != null && paramlist.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString().Contains("<edit-mode-key>"))
            {
                // The grid is still ending the edit, so its rows are cleared only after it has.
                BeginInvoke(new MethodInvoker(ChangeModeToEdit));
                return;
            }
            ParamValueChange(e.RowIndex, e.ColumnIndex);
        }

        private void stepstitle_Click(object sender, EventArgs e)
        {

        }

        private void fontbut_Click(object sender, EventArgs e)
        {
            SelectFont();
         }
        /// <summary>
        /// The chosen font is applied everywhere and saved as "name,size,style", for example
        /// "Sans,9,Bold", the string InitFontForAll reads back.
        /// </summary>
        private void SelectFont()
        {
            FontDialog fd = new FontDialog();
            fd.Font = questiontxt.Font;
            fd.AllowScriptChange = false;
            fd.ShowColor = false;
            fd.ShowEffects = false;
            fd.ShowApply = false;
            DialogResult dr=fd.ShowDialog();
            if (dr == DialogResult.OK)
            {
                Font newfont = fd.Font;
                fontbut.Text = "Font: " + newfont.Name + "  " + newfont.Size.ToString() + " " + newfont.Style;
                SetAllWithFont(newfont);
                string saveit = newfont.Name + "," + newfont.Size + "," + newfont.Style;
                m_Repos.SaveStudentFontState(saveit);

            }
        }
        private void SetAllWithFont(Font font)
        {
            questiontxt.Font = font;
            tools.Font = font;
            paramlist.Font = font;
            solution_steps.Font = font;
            qslist.Font = font;
        }

        /// <summary>
        /// Either way the settings panel closes once the dialog returns.
        /// </summary>
        private void qfilenamebut_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = "iTrainer Questions(*.xml)|*.xml";
            openFileDialog.Multiselect = false;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.UpdateQFileHandler(openFileDialog.FileName);
            }
            settingspanel.Visible = false;
            settingsshadowpanel.Visible = false;
        }
        /// <summary>
        /// Switches to another questions file and loads its first question. The web form also calls
        /// it with the file it fetches.
        /// </summary>
        public void UpdateQFileHandler(string fname)
        {

            m_Repos.SetDBFileName(fname);
            SetqFileNameButtonText();
            qslist.Items.Clear();
            InitQuestionsFromXml();
            // The list now holds another file's questions, so its first one is loaded even when
            // the index is the one shown before.
            m_idx = -1;
            if (qslist.Items.Count > 0)
            {
                qslist.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Hovering over an enabled hint button shows the hint; leaving it hides the hint.
        /// </summary>
        private void hintbut_MouseMove(object sender, MouseEventArgs e)
        {
            if( hintbut.Enabled == true && !m_hint.IsHintShown())
            {
                m_hint.ShowHint(m_Qhint);
            }
        }

        private void hintbut_MouseLeave(object sender, EventArgs e)
        {
            m_hint.HideHint();
        }

        /// <summary>
        /// Gives the web form the current labels and this form's file handler as the callback.
        /// </summary>
        private void webbut_Click(object sender, EventArgs e)
        {

            m_webform.m_lbls = m_labels;
            m_webform.ShowQfiles(this.UpdateQFileHandler);
        }

        /// <summary>
        /// The flag asks the help window for right-to-left layout when the language is Hebrew.
        /// </summary>
        private void helpbut_Click(object sender, EventArgs e)
        {
            m_helpform.ShowDialogEx(m_labels.GetCurrentLang()==(int)labels.LBL_LANGUAGE.HEBREW);
        }

        /// <summary>
        /// A row header width change is saved through the same delayed timer.
        /// </summary>
        private void paramlist_RowHeadersWidthChanged(object sender, EventArgs e)
        {

            SaveRectTimer.Enabled = true;
        }

    }
}
