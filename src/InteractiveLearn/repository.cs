/*
 * Loads, edits and saves two XML documents: a question file holding questions, their text and
 * solution steps, and a per-user learner file under the roaming application-data folder holding
 * layout, settings and answers. ReadFromFile must run first: it creates the learner file if
 * missing, loads it, takes the question-file path from it and then loads the questions. Question
 * edits change only memory until SaveToFile; most public learner setters save at once, but
 * SetStudentAnswer does not. Attribute reads go through two helpers that turn missing nodes,
 * missing attributes and bad numbers into defaults.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using HintService;
using System.Drawing;
namespace InteractiveLearn
{
    /// <summary>
    /// What the learner's state file holds for one question: its error count and whether it is solved.
    /// </summary>
    class StudentAnswer
    {
        public int errnum;
        public bool state;
        public StudentAnswer(int errnum, bool state)
        {
            this.errnum = errnum;
            this.state = state;
        }
    }
    class Repository
    {
        const string FILENAME = "EQuestions.xml";
        const string STUDENTFILENAME = "EStudent.xml";

        /// <summary>
        /// Question document: a root of question elements, each with a text child (CDATA, key
        /// attribute) and a steps child holding step elements with param children.
        /// </summary>
        XmlDocument chainxml;
        /// <summary>
        /// Learner document: a student root with one laststates element, whose attributes hold
        /// settings and layout, and one answers element of answer children.
        /// </summary>
        XmlDocument studentxml;
        string m_DBFileName = "";
        public Repository()
        {
            chainxml = new XmlDocument();
            studentxml = new XmlDocument();
            // Until ReadFromFile reads the stored path, the question file is EQuestions.xml in the
            // current working directory.
            m_DBFileName = GetDefaultDBFileName();
        }
        public void AddChain(string name)
        {
        }
        public XmlDocument GetXmlDoc() { return chainxml; }
        /// <summary>
        /// Returns each question's name attribute in document order, with "unknown" for a question
        /// that has none.
        /// </summary>
        public List<string> GetQuestions()
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath= "question";

            XmlNodeList xnList = root.SelectNodes(xpath);
            List<string> result = new List<string>();

            foreach (XmlNode xn in xnList)
            {
                result.Add(GetSafeAttrFromXML(xn, "name", "unknown"));
            }
            return result;
        }
        /// <summary>
        /// Quotes a value for use inside an XPath expression: O'Neil becomes "O'Neil", and a value
        /// holding both quote kinds, such as a'b"c, becomes concat('a',"'",'b"c'). Null is treated
        /// as empty.
        /// </summary>
        string XPathLiteral(string value)
        {
            if (value == null) value = "";
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }
        public string GetQuestionText(string qname)
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath = ("question[@name=" + XPathLiteral(qname) + "]/text");

            XmlNode xn = root.SelectSingleNode(xpath);
            if (xn != null)
                return xn.InnerText;
            else
            return "";
        }
        /// <summary>
        /// Reads the key attribute of the question's text element; a missing question and a missing
        /// attribute both give an empty string.
        /// </summary>
        public string GetQuestionTextKey(string qname)
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath = ("question[@name=" + XPathLiteral(qname) + "]/text");

            XmlNode xn = root.SelectSingleNode(xpath);
            if (xn != null)
                return GetSafeAttrFromXML(xn, "key", "");
            else
                return "";
        }
        public string GetQuestionLabel(string qname)
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath = ("question[@name=" + XPathLiteral(qname) + "]");

            XmlNode xn = root.SelectSingleNode(xpath);
            // When the question is missing, xn is null; the null access inside GetSafeAttrFromXML
            // is caught and the fixed default label is returned.
            return GetSafeAttrFromXML(xn, "label", "חסר שם");
        }
        
        public void UpdateQuestion(List<SolutionStep> lsteps, string qname, string qtxt, string key)
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath = ("question[@name=" + XPathLiteral(qname) + "]");
            XmlNode xqnode = root.SelectSingleNode(xpath);
            if (xqnode == null) return;

            // An empty qtxt leaves the text unchanged, and a null lsteps leaves the steps
            // unchanged; replaced elements are appended after the remaining children, so child
            // order can change.
            if (qtxt != "")
            {
                XmlNode xn = xqnode.SelectSingleNode("text");
                xqnode.RemoveChild(xn);
                AppendQTextNode((XmlElement)xqnode, qtxt, key);
            }
            if (lsteps != null)
            {
                XmlNode xn = xqnode.SelectSingleNode("steps");
                xqnode.RemoveChild(xn);

                AppendQStepsNode((XmlElement)xqnode, lsteps);
            }
        }
        public void AddQuestion(List<SolutionStep> lsteps, string qname, string qlbl, string qtxt, string key) 
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath = ("question[@name=" + XPathLiteral(qname) + "]");
            XmlNode xqnode = root.SelectSingleNode(xpath);
            // If a question with the same name exists, nothing is added, so names stay unique.
            if (xqnode != null) return;


            XmlElement qElement = chainxml.CreateElement("question");
            AddAttrToNode(qElement, "name", qname);
            AddAttrToNode(qElement, "label", qlbl);

            AppendQTextNode(qElement, qtxt,key);

            AppendQStepsNode(qElement, lsteps);

            root.AppendChild(qElement);
        }
        void AppendQStepsNode(XmlElement QElement, List<SolutionStep> lsteps)
        {
            XmlElement stepsNode = chainxml.CreateElement("steps");
            // stepsnum records the list size; the steps follow as step elements in list order.
            AddAttrToNode(stepsNode, "stepsnum", lsteps.Count.ToString());
            
            QElement.AppendChild(stepsNode);


            foreach (SolutionStep stp in lsteps)
            {
                AddStepXmlNode(stepsNode, stp);
            }
            QElement.AppendChild(stepsNode);
        }
        void AppendQTextNode(XmlElement QElement, string qtxt, string key)
        {
            XmlElement te = chainxml.CreateElement("text");
            XmlCDataSection td = chainxml.CreateCDataSection(qtxt);
            te.AppendChild(td);
            AddAttrToNode(te, "key", key);
            QElement.AppendChild(te);
        }
        /// <summary>
        /// Writes only type, name and parameter values (as correctv), so steps written here carry
        /// no product or hint, even though GetQuestionSteps reads both.
        /// </summary>
        void AddStepXmlNode(XmlElement StepsNode, SolutionStep stp)
        {
            XmlElement xe = chainxml.CreateElement("step");
            AddAttrToNode(xe, "type", stp.type);
            AddAttrToNode(xe, "name", stp.name);
            foreach (StepParam par in stp.pList)
            {
                AddParamXmlNode(xe, par.name, par.value,"");
            }
            StepsNode.AppendChild(xe);
        }
        /// <summary>
        /// Same layout as AddStepXmlNode, but created in the learner document, with each parameter
        /// stored as value instead of correctv.
        /// </summary>
        void AddStepXmlNodeForAnswer(XmlElement StepsNode, SolutionStep stp)
        {
            XmlElement xe = studentxml.CreateElement("step");
            AddAttrToNode(xe, "type", stp.type);
            AddAttrToNode(xe, "name", stp.name);
            foreach (StepParam par in stp.pList)
            {
                AddParamXmlNode(xe, par.name, "", par.value);
            }
            StepsNode.AppendChild(xe);
        }
            
        void AddParamXmlNode(XmlElement StepNode, string pnm, string pcv, string pv)
        {
            // Using the step's OwnerDocument lets one helper serve both documents; an empty pcv or
            // pv leaves that attribute out.
            XmlElement xe = StepNode.OwnerDocument.CreateElement("param");
            AddAttrToNode(xe, "name", pnm);
            if (pcv!="") AddAttrToNode(xe, "correctv", pcv);
             if (pv!="")AddAttrToNode(xe, "value", pv);

            StepNode.AppendChild(xe);
        }

        void AddAttrToNode(XmlElement xe, string name, string vv) { xe.SetAttribute(name, vv); }

        public List<SolutionStep> GetQuestionSteps(string qname)
        {
            XmlElement root = chainxml.DocumentElement;

            string xpath = ("question[@name=" + XPathLiteral(qname) + "]/steps/step");

            XmlNodeList xnList = root.SelectNodes(xpath);
            List<SolutionStep> result = new List<SolutionStep>();

            foreach (XmlNode xn in xnList)
            {
                SolutionStep sp = new SolutionStep();
                sp.type = GetSafeAttrFromXML(xn, "type", "unknown");
                sp.name = GetSafeAttrFromXML(xn, "name", "unknown");
                sp.product=GetSafeAttrFromXML(xn, "product", "");

                // Param children become parameters carrying the correctv attribute; any other
                // child is read as the step's hint, and when there are several, the last one read
                // wins.
                foreach (XmlNode xc in xn.ChildNodes)
                {
                    if (xc.Name == "param")
                    {
                        StepParam stp = new StepParam(GetSafeAttrFromXML(xc, "name", "unknown"), "",
                                    GetSafeAttrFromXML(xc, "correctv", ""),
                                    "","");
                        sp.pList.Add(stp);
                    }
                    else
                        ReadHintFromXmlStepNode(xc, ref sp);
                }
                result.Add(sp);
            }
            return result;
        }
        /// <summary>
        /// A missing or non-numeric x or y defaults to 1; a missing text defaults to empty.
        /// </summary>
        void ReadHintFromXmlStepNode(XmlNode pnode, ref SolutionStep sp)
        {
            sp.hint = new HintData();
            sp.hint.text = GetSafeAttrFromXML(pnode, "text", "");
            sp.hint.picpos.X = GetSafeIntAttrFromXML(pnode, "x",1);
            sp.hint.picpos.Y = GetSafeIntAttrFromXML(pnode, "y",1);
        }

        string GetDefaultDBFileName()
        {
            string filepath = Directory.GetCurrentDirectory() + "\\" + FILENAME;
            return filepath;
        }
        /// <summary>
        /// Changing the path also records it in the learner file and saves that file.
        /// </summary>
        public void SetDBFileName(string path)
        {
            m_DBFileName = path;
            SaveStudentQfileName(path);
        }
        public string GetDBFileName()
        {
            return m_DBFileName;
        }
        /// <summary>
        /// The iTrainer folder inside the current user's roaming application-data folder.
        /// </summary>
        string GetTrainerAppDataDirName()
        {
            string filepath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                                + "\\iTrainer";
            return filepath;
        }
        string GetStudentFileName()
        {
            string filepath = GetTrainerAppDataDirName() + "\\" + STUDENTFILENAME;
            return filepath;
        }
        public int GetStudentLanguage()
        {
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("laststates");

            // A missing attribute gives language 1, and a value that is not an integer gives 0.
            string larr = GetSafeAttrFromXML(xn, "language", "1");
            try { return Convert.ToInt32(larr); }
            catch { return 0; }

        }
        /// <summary>
        /// On failure, the exception message goes to err and false is returned; the document stays
        /// in memory.
        /// </summary>
        public bool SaveToFile(ref string err)
        {
            try { chainxml.Save(GetDBFileName()); }
            catch (Exception e) { err = e.Message; return false; }
            return true;
        }
        public void SaveStudentToFile()
        {
            // Write errors are swallowed, so callers get no signal when the learner file could not
            // be saved.
            try { studentxml.Save(GetStudentFileName()); }
            catch { }
        }
        /// <summary>
        /// Any exception, including one from a null node, yields dflt, so callers can pass the
        /// result of a SelectSingleNode that found nothing.
        /// </summary>
        string GetSafeAttrFromXML(XmlNode xn, string attname,string dflt)
        {
            try
            {
                if (xn.Attributes[attname] == null) return dflt;
                else return xn.Attributes[attname].Value;
            }
            catch { return dflt; }
        }
        /// <summary>
        /// Like GetSafeAttrFromXML, but a value that Convert.ToInt32 rejects also yields dflt; for
        /// example, "12px" gives the default.
        /// </summary>
        int GetSafeIntAttrFromXML(XmlNode xn, string attname, int dflt)
        {
            try
            {
                if (xn.Attributes[attname] == null)    return dflt;
                else return Convert.ToInt32(xn.Attributes[attname].Value);
            }
            catch { return dflt; }
        }
        public bool ReadFromFile(ref string err)
        {
            string completeFileName = GetStudentFileName();
            // First run: builds the empty learner skeleton and stores the default question path
            // and font only if the default question file exists; otherwise it returns false with
            // "noqs" without writing anything.
            if (!File.Exists(completeFileName))
            {
                CreateStudentXml();

                // The folder must exist before saving: without it, the save would fail silently
                // and the following Load would throw.
                if (!Directory.Exists(GetTrainerAppDataDirName()))
                    Directory.CreateDirectory(GetTrainerAppDataDirName());

                if (File.Exists(GetDefaultDBFileName()))
                {
                    UpdateStudentState("qfilename", GetDefaultDBFileName());
                    UpdateStudentState("font", "Arial,9,Italic");
                }
                else
                {
                    err = "noqs";
                    return false;
                }

                SaveStudentToFile();
                studentxml.Load(GetStudentFileName());
            }
            // The learner file is loaded on every call, including right after it was created.
            try { studentxml.Load(GetStudentFileName()); }
            catch (Exception e)
            {
                err = e.Message;
                return false;
            }

            // QFileNameSync must run before the existence check, so that the stored question path,
            // not the default, is tested and loaded.
            QFileNameSync();

            if (!File.Exists(GetDBFileName()))
            {
                err = "noqs";
                return false;
            }

            try { chainxml.Load(GetDBFileName()); }
            catch (Exception e) { err = e.Message; return false; }

            return true;
        }
        /// <summary>
        /// Takes qfilename from laststates, keeping the current m_DBFileName when the attribute is
        /// missing.
        /// </summary>
        void QFileNameSync()
        {
            if (studentxml == null) return;
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("laststates");

           m_DBFileName = GetSafeAttrFromXML(xn, "qfilename", m_DBFileName);
        }
        /// <summary>
        /// Replaces any stored answer for qname with a new one whose error count is the old count
        /// plus newerrors, and returns that total in newerrors; for example, 3 stored and 2 new
        /// gives 5. Nothing is written to disk here.
        /// </summary>
        public void SetStudentAnswer(string qname, List<SolutionStep> aSteps, ref int newerrors, bool qstate)
        {
            XmlElement root = studentxml.DocumentElement;
            //
            // remove prv question
            //

            XmlNode xn = root.SelectSingleNode("answers");
            string xpath = ("answer[@qname=" + XPathLiteral(qname) + "]");
            XmlNode xan = xn.SelectSingleNode(xpath);
            int errnum = 0;
            if (xan != null)
            {
                errnum = GetSafeIntAttrFromXML(xan, "errnum",0);
                xn.RemoveChild(xan);
            }

            errnum += newerrors;
            newerrors = errnum;
            XmlElement qElement = studentxml.CreateElement("answer");

            AddAttrToNode(qElement, "qname", qname);
            // stepnsum and the step children are written only when aSteps is given.
            if (aSteps != null)
                AddAttrToNode(qElement, "stepnsum", aSteps.Count.ToString());
            if (qstate)
                AddAttrToNode(qElement, "status", "done");
            else
                AddAttrToNode(qElement, "status", "partial");

            AddAttrToNode(qElement, "errnum", errnum.ToString());


            if (aSteps != null)
                foreach (SolutionStep stp in aSteps)
                {
                    AddStepXmlNodeForAnswer(qElement, stp);
                }

            xn.AppendChild(qElement);

        }
        /// <summary>
        /// With a rectangle height of zero or less, only qname (when non-empty) is stored. Bounds
        /// and splitter are stored only in the normal state; other states store just winstate, so
        /// the last normal bounds remain. The file is saved in every case.
        /// </summary>
        public void SaveStudentState(string qname,Rectangle wrect, int splitty, int[] StepsColumns,int[] ParamColumns, string wstate)
        {
            XmlElement root = studentxml.DocumentElement;
            XmlNode xn = root.SelectSingleNode("laststates");

          if(qname!="")  AddAttrToNode((XmlElement)xn, "qname", qname);
            if (wrect.Height > 0)
            {
                if (wstate == "normal")
                {
                    AddAttrToNode((XmlElement)xn, "top", wrect.Top.ToString());
                    AddAttrToNode((XmlElement)xn, "left", wrect.Left.ToString());
                    AddAttrToNode((XmlElement)xn, "height", wrect.Height.ToString());
                    AddAttrToNode((XmlElement)xn, "width", wrect.Width.ToString());
                    AddAttrToNode((XmlElement)xn, "splitter", splitty.ToString());
                    AddAttrToNode((XmlElement)xn, "winstate", wstate);
                }
                else AddAttrToNode((XmlElement)xn, "winstate", wstate);
                // Column widths are stored as StepsColumn0, StepsColumn1 and so on, one attribute
                // per array entry.
                for (int i = 0; i < StepsColumns.Length; i++)
                {
                    AddAttrToNode((XmlElement)xn, "StepsColumn" + i.ToString(), StepsColumns[i].ToString());
                }
                for (int i = 0; i < ParamColumns.Length; i++)
                {
                    AddAttrToNode((XmlElement)xn, "ParamsColumn" + i.ToString(), ParamColumns[i].ToString());
                }
            }
             SaveStudentToFile();
        }
        public void SaveStudentFontState(string fontstr)
        {
            UpdateStudentState("font", fontstr);
            SaveStudentToFile();
        }
        public void SaveStudentQfileName(string fname)
        {
            UpdateStudentState("qfilename", fname);
            SaveStudentToFile();
        }
        public void SaveStudentLanguageID(int lang)
        {
            UpdateStudentState("language", lang.ToString());
            SaveStudentToFile();
        }
        /// <summary>
        /// Sets one laststates attribute in memory only; the public Save wrappers write the file
        /// afterwards.
        /// </summary>
        void UpdateStudentState(string attrname, string value)
        {
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("laststates");

            AddAttrToNode((XmlElement)xn,attrname , value);
        }
        public string GetStudentFontState()
        {
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("laststates");
            // This default applies only when no font attribute exists; a learner file created
            // together with a found question file already holds one.
            return GetSafeAttrFromXML(xn, "font", "Microsoft Sans Serif,10.8");
        }
        /// <summary>
        /// The integer ref arguments serve as defaults and keep their values when an attribute is
        /// missing or not a number; qname and wstate fall back to empty.
        /// </summary>
        public void GetLastStudentStates(ref string qname, ref int top, ref int left, ref int H, ref int W, ref int splitty, ref string wstate)
        {
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("laststates");

            qname = GetSafeAttrFromXML(xn, "qname", "");
            top = GetSafeIntAttrFromXML(xn, "top", top);
            left = GetSafeIntAttrFromXML(xn, "left", left);
            H = GetSafeIntAttrFromXML(xn, "height", H);
            W = GetSafeIntAttrFromXML(xn, "width", W);
            splitty = GetSafeIntAttrFromXML(xn, "splitter", splitty);
            wstate=GetSafeAttrFromXML(xn, "winstate", "");
        }
        /// <summary>
        /// The list sizes decide how many columns are read, and each entry's current value is its
        /// default.
        /// </summary>
        public void GetLastStudentColumnsSizes(List<int>StepsColumns, List<int>ParamsColumns)
        {
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("laststates");
            for (int i = 0; i < StepsColumns.Count; i++ )
            {
                StepsColumns[i] = GetSafeIntAttrFromXML(xn, "StepsColumn" + i.ToString(),StepsColumns[i]);
            }
            for (int i = 0; i < ParamsColumns.Count; i++)
            {
                ParamsColumns[i] = GetSafeIntAttrFromXML(xn, "ParamsColumn" + i.ToString(), ParamsColumns[i]);
            }
        }
        
        void CreateStudentXml()
        {
            // Clears any loaded content, so the skeleton replaces it rather than being added to
            // it.
            studentxml.RemoveAll();

            XmlDeclaration xmldecl;
            xmldecl = studentxml.CreateXmlDeclaration("1.0", null, null);
            studentxml.AppendChild(xmldecl);

            XmlElement root = studentxml.CreateElement("student");
            studentxml.AppendChild(root);

            
            XmlElement qElement = studentxml.CreateElement("laststates");

            root.AppendChild(qElement);

            XmlElement ansNode = studentxml.CreateElement("answers");

            AddAttrToNode(ansNode, "num", "0");

            root.AppendChild(ansNode);
        }
        public Dictionary<string, StudentAnswer> GetAnswers()
        {
            Dictionary<string, StudentAnswer> dict = new Dictionary<string, StudentAnswer>();
            XmlElement root = studentxml.DocumentElement;

            XmlNode xn = root.SelectSingleNode("answers");

            bool qdone = false;StudentAnswer ans;
            foreach (XmlNode xnn in xn.ChildNodes)
            {

                qdone = GetSafeAttrFromXML(xnn, "status", "partial") == "done";
                ans = new StudentAnswer(GetSafeIntAttrFromXML(xnn, "errnum",0),qdone);

                // Dictionary.Add throws on a repeated qname; answers written by SetStudentAnswer
                // have one element per name because it removes the earlier one first. A missing
                // status counts as not done.
                dict.Add(GetSafeAttrFromXML(xnn, "qname",""), ans);
            }
            return dict;
        }
        
        public List<SolutionStep> GetAnswer(string qname)
        {
            XmlElement root = studentxml.DocumentElement;
            string xpath = ("answers/answer[@qname=" + XPathLiteral(qname) + "]/step");
            
            XmlNodeList xnList = root.SelectNodes(xpath);
            // Returns null, not an empty list, when the answer is missing or holds no steps; each
            // child of a step is read as a parameter from its value attribute.
            if( xnList==null || xnList.Count==0) return null;
            List<SolutionStep> result = new List<SolutionStep>();

            foreach (XmlNode xn in xnList)
            {
                SolutionStep sp = new SolutionStep();
                sp.type = GetSafeAttrFromXML(xn, "type","");
                sp.name = GetSafeAttrFromXML(xn, "name","");
                foreach (XmlNode xc in xn.ChildNodes)
                {
                    StepParam stp = new StepParam(GetSafeAttrFromXML(xc, "name",""), 
                        GetSafeAttrFromXML(xc, "value",""),"","","");
                    sp.pList.Add(stp);
                }
                result.Add(sp);
            }
            return result;
        }
    }
}
