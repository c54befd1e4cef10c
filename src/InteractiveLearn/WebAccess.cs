/*
 * A modal dialog that fetches an XML list of question files from a web host, shows them in a list,
 * and saves the chosen one as an .xml file in the current directory. Load only shows a waiting
 * message and starts a timer. The first tick does the fetch, which blocks the UI thread. Later
 * ticks animate two stacked pictures that grow in turn. The caller must set m_lbls before showing
 * the dialog and should open it through ShowQfiles, because a successful download calls the
 * handler stored there.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Xml;
using InteractiveLearn.Properties;

namespace InteractiveLearn
{
    public partial class WebAccess : Form
    {   
        /// <summary>
        /// Load and the other handlers use this without a null check, so it must be assigned before
        /// the dialog is shown.
        /// </summary>
        public labels m_lbls;
        /// <summary>
        /// 0 means the list has not been fetched yet, 1 means ramzor2 is growing, and 2 means
        /// ramzor is growing.
        /// </summary>
        private int m_loadstat;
        private string m_hostname = "http://www.questions.example";
        private XmlDocument Qlist = new XmlDocument(); 
        private UpdateQFileHandler m_QFileHandler;

        public WebAccess()
        {
            InitializeComponent();
        }

        public void ShowQfiles(UpdateQFileHandler qfHandler)
        {
            // The handler is stored before ShowDialog, because Downloadbut_Click later calls it
            // with the saved file's full path.
            m_QFileHandler = qfHandler;
            ShowDialog();
        }

        private void WebAccess_Load(object sender, EventArgs e)
        {
            Icon = ActiveForm.Icon;
            CenterToScreen();
            // Both pictures share one spot, and the animation makes them alternate by changing
            // which one is on top.
            ramzor2.Location = ramzor.Location;
            ramzor2.BringToFront();
            InitListView();
            QFileList.Items.Clear();
            if (m_lbls.GetCurrentLang() == (int)labels.LBL_LANGUAGE.HEBREW)
                msglbl.RightToLeft = RightToLeft.Yes;
            else
                msglbl.RightToLeft = RightToLeft.No;
            msglbl.Text = m_lbls.GetLabel(labels.LBL_IDS.MSG_WAITING_FOR_WEBSITE);
            // State 0 makes the first tick do the fetch. Because it runs from the timer rather
            // than here, the form and its waiting message get shown before the blocking request
            // starts.
            m_loadstat = 0;
            loadtimer.Interval = 400;
            Downloadbut.Enabled = false;
            loadtimer.Enabled = true;
        }

        private void LoadQlistFromWeb()
        {
            string fname = "", qLang = "", qLabel = "";
            string lines = GetWebSiteResponse("GetQs.asp", m_hostname);
            // Responses that are not XML, including exception messages and replies too short to
            // hold the declaration, are shown as errors.
            if (lines.Length < 7 || !lines.Substring(1, 6).Contains("xml")) {
                msglbl.Text = m_lbls.GetLabel(labels.LBL_IDS.MSG_ERROR_IN_WEBACCESS)
                    + Environment.NewLine + lines;
                return;
            }
            try { Qlist.LoadXml(lines); }
            catch (XmlException e) {
                msglbl.Text = m_lbls.GetLabel(labels.LBL_IDS.MSG_ERROR_IN_WEBACCESS)
                    + Environment.NewLine + e.Message;
                return;
            }
            XmlElement root = Qlist.DocumentElement;
            // The default is used when the root element has no applastversion attribute.
            string appver = GetSafeAttrFromXML(root, "applastversion", "0.3.9");
            versionlbl.Text = "Last App Version on Web: " + appver;
            // Each child of the root adds one row, and missing attributes become empty cells.
            foreach (XmlNode xn in root.ChildNodes)
            {
                fname = GetSafeAttrFromXML(xn, "name", "");
                qLang = GetSafeAttrFromXML(xn, "language", "");
                qLabel = GetSafeAttrFromXML(xn, "label", "");
                AddQFileToList(fname, qLabel, qLang);
            }
            // The count includes every row added, including rows whose cells are empty.
            msglbl.Text = m_lbls.GetLabel(labels.LBL_IDS.MSG_NUMBER_OF_FILES_FOUND) + " " + QFileList.Items.Count.ToString();
        }
        private string GetSafeAttrFromXML(XmlNode xn, string attname, string dflt)
        {
            try {
                // Nodes with no Attributes collection fail here with an exception, and the catch
                // below turns that into the default.
                if (xn.Attributes[attname] == null)
                    return dflt;
                return xn.Attributes[attname].Value;
            }
            catch {
                return dflt;
            }
        }
        private void InitListView()
        {
            // Load clears only the items, so this check keeps the columns from being added again
            // if Load runs a second time.
            if (QFileList.Columns.Count > 1)
                return;
            AddFilesColumn(m_lbls.GetLabel(labels.LBL_IDS.LBL_FILES_TABLE_FILENAME), 130);
            AddFilesColumn(m_lbls.GetLabel(labels.LBL_IDS.LBL_FILES_TABLE_SUBJECT), 140);
            AddFilesColumn(m_lbls.GetLabel(labels.LBL_IDS.LBL_FILES_TABLE_LANGUAGE), 100);
        }

        /// <summary>
        /// The cell order (file name, subject, language) must match the columns added in
        /// InitListView.
        /// </summary>
        private void AddQFileToList(string fname, string label, string lang) 
        {
            ListViewItem litem = new ListViewItem();
            litem.Text = fname;
            litem.SubItems.Add(label);
            litem.SubItems.Add(lang);
            QFileList.Items.Add(litem);
        }

        private void AddFilesColumn(string name, int ww)
        {
            ColumnHeader colhead = new ColumnHeader();
            colhead.Text = name;
            colhead.Width = ww;
            colhead.TextAlign = HorizontalAlignment.Center;
            QFileList.Columns.Add(colhead);
        }

        /// <summary>
        /// This returns the response body on success or the exception's message on any failure, so
        /// callers can tell them apart only by looking at the content.
        /// </summary>
        private string GetWebSiteResponse(string pagename, string myURL)
        {
            string lines = "";
            try
            {
                string query = myURL + "/" + pagename;
                WebRequest orequest = WebRequest.Create(query);
                // An open response keeps its connection, and the next requests wait for one, so it
                // is closed even when reading it fails.
                using (WebResponse oResponse = orequest.GetResponse())
                using (StreamReader sr = new StreamReader(oResponse.GetResponseStream()))
                {
                    lines = sr.ReadToEnd();
                }
                return lines;
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        private void okbut_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void loadtimer_Tick(object sender, EventArgs e)
        {
            switch (m_loadstat)
            {
                case 0:
                    LoadQlistFromWeb();
                    m_loadstat = 1;
                    // After the fetch, the timer keeps running at 100 ms only to drive the
                    // animation.
                    loadtimer.Interval = 100;
                    // Download is enabled only when at least one file was listed, and the first
                    // row is preselected so the button has a selection to use.
                    if (QFileList.Items.Count > 0)
                    {
                        QFileList.Items[0].Selected = true;
                        Downloadbut.Enabled = true;
                    }
                    break;
                case 1:
                    // ramzor2 starts at the designer height of 59, which is already at least 48,
                    // so the first tick in state 1 switches straight to state 2. After that, each
                    // picture grows from 2 to 48 in 23 ticks of 2 px, about 2.3 s, before the
                    // other takes over.
                    if (ramzor2.Height >= 48)
                    {
                        m_loadstat = 2;
                        ramzor.Height = 2;
                        ramzor.BringToFront();
                    }
                    else
                        ramzor2.Height += 2;
                    break;
                case 2:
                    if (ramzor.Height >= 48)
                    {
                        m_loadstat = 1;
                        ramzor2.Height = 2;
                        ramzor2.BringToFront();
                    }
                    else
                        ramzor.Height += 2;
                    break;
            }
        }

        private bool DownloadQFile(string fname)
        {
            // The selected file name is sent as the qname query parameter, and the same content
            // check as the list fetch is applied to the reply.
            string lines = GetWebSiteResponse("GetQs.asp?qname=" + fname, m_hostname);

            if (lines.Length < 7 || !lines.Substring(1, 6).Contains("xml")) {
                msglbl.Text = "בעיה בגישה לאתר." + Environment.NewLine + lines;
                return false;
            }
            // The reply body is written exactly as received, under the list name plus ".xml".
            return SaveQxmlToFile(fname + ".xml", lines);
        }
        /// <summary>
        /// Returns false, with the reason shown in the dialog, when the file could not be written.
        /// </summary>
        private bool SaveQxmlToFile(string fname, string xmlbody)
        {
            try
            {
                string fpath = GetPathInCurrentDirectory(fname);
                // A null path means the name resolves outside the current directory, and false is
                // returned with no message.
                if (fpath == null)
                    return false;
                using (StreamWriter sw = new StreamWriter(fpath))
                {
                    sw.Write(xmlbody);
                }
                return true;
            }
            catch (Exception e)
            {
                msglbl.Text = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the full path of fname under the current directory, or null if it resolves
        /// elsewhere or resolving throws. The trailing separator stops a base like C:\app from
        /// matching C:\app2\q.xml.
        /// </summary>
        private static string GetPathInCurrentDirectory(string fname)
        {
            try
            {
                string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
                if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    baseDir += Path.DirectorySeparatorChar;
                string full = Path.GetFullPath(Path.Combine(baseDir, fname));
                if (!full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                    return null;
                return full;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Downloadbut_Click(object sender, EventArgs e)
        {
            if (QFileList.SelectedItems.Count == 0)
                return;

            string fname = QFileList.SelectedItems[0].Text;
            // This is the same path SaveQxmlToFile will compute, so the existence check and the
            // handler both refer to the file that gets written.
            string fpath = GetPathInCurrentDirectory(fname + ".xml");
            if (fpath == null)
            {
                msglbl.Text = m_lbls.GetLabel(labels.LBL_IDS.MSG_ERROR_IN_WEBACCESS);
                return;
            }
            // An existing file is never overwritten; the user is warned and the dialog stays open.
            if (File.Exists(fpath))
            {
                MessageBox.Show(m_lbls.GetLabel(labels.LBL_IDS.MSG_QFILE_EXISTS),
                                "iTrainer - file exists", MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                return;
            }
            // On failure, msglbl already holds the reason and the dialog stays open for another
            // try.
            if (DownloadQFile(fname))
            {
                m_QFileHandler(fpath);
                Close();
            }
        }

    }
}
