/*
 * Two helpers for a step-by-step solving screen. SolutionSrv keeps the expected steps and the
 * learner's steps in two dictionaries keyed from 1, and mirrors the learner's steps as rows of a
 * ListView. AddValidStep loads the expected solution first. AddStep then appends learner steps in
 * order, copying the expected values and hint of the same position. CheckStepItem and CheckStep
 * compare the two sets by parameter name. QPictures keeps one base64 JPEG per question element in
 * an XmlDocument and saves it to a file; the file name and document must be set before any other
 * call.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

using iTrainerPics;
namespace InteractiveLearn
{
	public delegate void UpdateQFileHandler(string filename);
	
	internal class SolutionSrv
	{
		/// <summary>
		/// The view that shows one row per learner step; row i-1 belongs to dictionary key i.
		/// </summary>
		ListView m_List =null;  
		
		/// <summary>
		/// Learner steps, keyed 1..n in the order AddStep adds them.
		/// </summary>
		Dictionary<int,SolutionStep> m_steps = new Dictionary<int,SolutionStep>();
		/// <summary>
		/// Expected steps, keyed 1..n in the order AddValidStep adds them; the learner's next step
		/// is always compared with key m_steps.Count+1.
		/// </summary>
		Dictionary<int,SolutionStep> m_validsteps = new Dictionary<int,SolutionStep>();
		
		public SolutionSrv(ListView thelist)
		{
			m_List = thelist;
		}
		
		public int GetQuestionStepsNum()
		{
			return m_validsteps.Count;
		}
		
		public void AddParamPair(SolutionStep sp,string name,string value,string lbl,string imagename )
		{
			StepParam paramc = new StepParam(name,"",value,lbl,imagename);
			sp.pList.Add(paramc);
		}
		
		public void AddUserParamPair(SolutionStep sp,string name,string value,string lbl,string imagename )
		{
			StepParam paramc = new StepParam(name,value,"",lbl,imagename);
			sp.pList.Add(paramc);		
		}
				
		/// <summary>
		/// Returns one letter: 'A' moved forward by the current number of learner steps, and stepid
		/// is not read. With two learner steps, 65+2=67 gives "C".
		/// </summary>
		string CvtToString(int stepid)
		{
			byte bb = Convert.ToByte('A');
			bb += (byte)m_steps.Count;
			char cc = Convert.ToChar(bb);

			return cc.ToString();
		}
		
		
		//  return true if the type of the given step == the expected type of the next step
		bool StepIsCorrect(SolutionStep tstep)
		{
			// The next expected step has key m_steps.Count+1, so once all expected steps are used
			// up, no further step can match.
			if ( m_validsteps.Count < (m_steps.Count+1) )
				return false;
			
			return (tstep.type == m_validsteps[m_steps.Count+1].type);	
		}
		
		// return -1 if the step is not exists
		// return 0 if this step was solved
		// return 1+ for the number of steps ahead
		public int StepAheadIdOf(string steptype)
		{
			if ( m_validsteps.Count < (m_steps.Count+1) )
				return -1;
			
			// Scans only the expected steps not yet reached. With 1 learner step and the type at
			// key 3, it returns 3-1=2. A type found only among earlier keys, or not at all, gives
			// 0.
			for ( int ii = m_steps.Count+1 ; ii <= m_validsteps.Count ; ii++)
			{
				if (m_validsteps[ii].type == steptype)
					return (ii - m_steps.Count); 
			}
			
			return 0;
		}
		
		
		public void ShowGetStepProduct(int stepid)
		{
			// Dictionary keys start at 1 and list rows at 0, hence stepid-1; subitem 3 is the
			// product column made by InitSolutionView.
			if (m_validsteps[stepid].product != "")
				m_List.Items[stepid-1].SubItems[3].Text = m_validsteps[stepid].product;
		}	
		
		public string GetValidCorrectV(int stepid, string prmname)
		{
			// Finds the expected parameter by name; a name the expected step lacks gives "".
			for ( int ii = 0 ; ii < m_validsteps[stepid].pList.Count; ii++)
			{
				if (m_validsteps[stepid].pList[ii].name == prmname)
					return m_validsteps[stepid].pList[ii].correctv;
			}
			return "";
		}
		
		
		//checks whether the valid value is another step reference
		// e.g. if the param value is 'Step A'
		// WARNING: the correct param value property MUST be the first 'correct' option
		public bool IsValidStepParamValueIsOtherStep(StepParam sp)
		{
			if (sp.correctv == "")
				return false;
			
			int idx =0;
			// For two-character values such as "sB" the second character is tested, otherwise the
			// first, so both "C" and "sC" count as step references from A to F.
			if (sp.correctv.Length == 2)
				idx =1;
			char[] full_valuechr = sp.correctv.ToCharArray(idx, 1);
			if (full_valuechr[0] >= 'A' && full_valuechr[0] <= 'F')
				return true;
			else
				return false;
		}

		//checks what is the value type is.
		// if it is another step, if it is known variable name (t,v,x,a) or free number like 1,2...
		// WARNING:    If empty given - PType_IGNORE will be return
		public  PARAMTYPE GetStepParamValueType(StepParam sp)
		{
			if (sp.correctv == "")
				return PARAMTYPE.PType_IGNORE;
			int idx =0;
			if (sp.correctv.Length == 2)
				idx =1;
			char[] full_valuechr = sp.correctv.ToCharArray(idx, 1);
			// Upper-case step letters are tested before the known names t, v, x and a; anything
			// else, such as "12" (whose '2' is tested), is a number.
			if (full_valuechr[0] >= 'A' && full_valuechr[0] <= 'F')
				return PARAMTYPE.PType_OTHERSTEP;
			if (full_valuechr[0]=='t' || full_valuechr[0]=='v' || full_valuechr[0]=='x' || full_valuechr[0] =='a')
				return PARAMTYPE.PType_KNOWNPARAM;
			return PARAMTYPE.PType_NUMBER;
		}
		

		public  bool IsValidStepsContainStep(int stepid,string stepname)
		{
			// A step built in editing mode past the expected ones has no key: all its parameters count.
			if (!m_validsteps.ContainsKey(stepid))
				return true;
			for ( int ii = 0 ; ii < m_validsteps[stepid].pList.Count; ii++)
			{
				if (m_validsteps[stepid].pList[ii].name == stepname)
					return true;
			}
			return false;
		}
		
		
		// check if the userinput is one or more of the relevant inputs (true)
		public bool IsUserValueRelevant(string uservalue, string validCSV)
		{
			// An empty entry counts as relevant. Matching is exact per comma-separated item with
			// no trimming, so " 2" in "1, 2" does not match "2".
			if (uservalue == "")
				return true;
			
			foreach (string ws in validCSV.Split(','))
			{
				if (ws == uservalue)
					return true;
			}
			return false;
		}
		
		
		//check param name begins with 's' - which indicates a link(reference) to another step
		//e.g. sA or s... any param name that begins with 's'
		public bool IsVStepTypeIsOtherStep(string paramname)
		{
			if (paramname.Length ==0)
				return false;
			if (paramname.Substring(0,1) == "s")
				return true;
			
			return false;
		}
		
		public bool AddStep(string lbl,string imgname,string tname,SolutionStep tstep,string ttooltip,bool editing_mode,string stateLabel)
		{
			// Outside editing mode a step is accepted only when its type equals the next expected
			// step's type.
			if (!editing_mode && !StepIsCorrect(tstep) )
			{
				return false;
			}
			
			SolutionStep ss = new SolutionStep();
			ss.type = tname;
			ss.name = CvtToString(m_steps.Count);

				foreach (StepParam sp in tstep.pList)
				{
					// Writes the expected value into the caller's own StepParam objects before
					// copying them, so tstep is changed too.
					if (!editing_mode )
						sp.correctv = GetValidCorrectV(m_steps.Count+1, sp.name);
					ss.AddParam(sp.name, "", sp.correctv, sp.label, sp.imgname);
				}
			// Hint of the expected step at the same position, or null when there is none.
			ss.hint = GetValidStepHint(m_steps.Count+1);
			
			
			// Keyed by the row count plus one, which stays equal to the step count as long as
			// steps and rows are only added together here.
			m_steps.Add ( m_List.Items.Count+1, ss);
						
			ListViewItem litem = new ListViewItem();
			litem.Text = lbl;
			litem.ImageKey = imgname;
			// keep control type name string
			litem.Name = tname;
			litem.ToolTipText = ttooltip;
			// Subitems follow the column order from InitSolutionView: step letter, state, then an
			// empty product.
			AddSubField2Step(litem,ss.name);
			AddSubField2Step(litem,stateLabel);
			AddSubField2Step(litem,"");
			m_List.Items.Add(litem);	
			return true;
			
		}


		//Get the STEP Hint at the valid solution step (solver will clone it but run only)
		public HintService.HintData GetValidStepHint(int stepid)
		{
			try
			{		
				// A missing key throws KeyNotFoundException, which the catch turns into null.
				if (m_validsteps[stepid].hint == null)
					return null;
			
				// Returns a clone so the learner's step cannot change the expected hint.
				return m_validsteps[stepid].hint.Clone();
			}
			catch
			{
				return null;
			}
			
		}
		
		
		public void AddValidStep(string ttype, SolutionStep tstep )
		{
			SolutionStep ss =  new SolutionStep();
			ss.type = ttype;
			ss.name = CvtToString(m_validsteps.Count  +1);
			ss.product = tstep.product;
			if (tstep.hint != null)
				ss.hint = tstep.hint.Clone();
			
			foreach (StepParam sp in tstep.pList)
			{
				// Only the expected value is kept: the learner value starts as "" and the image
				// name is dropped.
				ss.AddParam(sp.name,"",sp.correctv, sp.label, "");
			}
			
			m_validsteps.Add (m_validsteps.Count +1, ss);

		}
		
		public void UpdateSolutionField(int stepid,int fldid,string vv)
		{
			// stepid here is a 0-based row index, not a dictionary key.
			m_List.Items[stepid].SubItems[fldid].Text = vv;
		}
		
		public int GetNumberOfCompletedSteps()
		{
			int numofcompleted =0;
			foreach (ListViewItem item in m_List.Items) 
			{
				// A row counts as done only when its state column holds exactly this fixed marker
				// text.
				if (item.SubItems[2].Text == "בוצע")
					numofcompleted++;
			}
			return numofcompleted;
		}
		
		//init columns titles
		public void InitSolutionView()
		{
			// Four columns whose order must match the subitems added in AddStep: description, step
			// letter, state, product.
			AddSolutionColumn("תיאור",290);
			AddSolutionColumn("שלב",50);
			AddSolutionColumn("מצב",100);
			AddSolutionColumn("תוצר",220);
		}
		
		//modify the column titles (main language)
		public void UpdateStepsColumnTexts(string headerstr)
		{
			string[] hdList;
			hdList = headerstr.Split(',');
			// Headers are applied by position; more headers than columns makes Columns[ii] throw,
			// while fewer leave the remaining titles unchanged.
			for( int ii =0; ii < hdList.Length; ii++)
			   	m_List.Columns[ii].Text = hdList[ii];
		}
		
		//add a column for the steps view
		void AddSolutionColumn(string name,int ww)
		{
			var colhead = new ColumnHeader();
			colhead.Text = name;
			colhead.Width = ww;
			colhead.TextAlign = HorizontalAlignment.Center;
			m_List.Columns.Add(colhead);  
		}
		
		//add a column
		public void AddSubField2Step(ListViewItem litem,string vv)
		{
			litem.SubItems.Add(vv);
		}

		public string GetImageName(int stepid,string pName)
		{
			// GetStep indexes the dictionary, so an unknown stepid throws rather than returning
			// "".
			foreach (StepParam sp in GetStep(stepid).pList)
			{
				if (sp.name == pName)
					return sp.imgname;
			}
			return "";
		}

		public string GetStepValue(int stepid,int paramid)
		{
				SolutionStep ss = GetStep(stepid);
				if ( ss != null)
					return ss.pList[paramid].value;
				else
					return "";
		}
		
		public void SetStepValue(int stepid,int paramid,string v)
		{
				SolutionStep ss = GetStep(stepid);
				// A null value is stored as "", so later comparisons with "" still work.
				if ( v != null)
					ss.pList[paramid].value = v;
				else
					ss.pList[paramid].value = "";
		}
		
		public void SetStepUserValues( string stepname,SolutionStep usersp)
		{
			foreach (KeyValuePair<int, SolutionStep> kvpair in m_steps)
			{
				// Finds the first step whose letter name matches and copies values by position.
				if (kvpair.Value.name == stepname)
				{
					for (int ii =0; ii < kvpair.Value.pList.Count; ii++)
					{
							try
							{
								// When usersp has fewer parameters, the index throws and that
								// value is cleared to "".
								kvpair.Value.pList[ii].value = usersp.pList[ii].value;
							}
							catch
							{
								kvpair.Value.pList[ii].value = "";
							}

					}
					return;
				}
						
			} 
		}
		
		
		public CheckStepItemResult CheckStepItem(int stepindex,int paramid)
		{
			// Steps added in editing mode beyond the expected ones have no key and report
			// noanswer.
			if (!m_validsteps.ContainsKey(stepindex))
					return CheckStepItemResult.noanswer;
				
			foreach (StepParam sp in m_validsteps[stepindex].pList)
			{
				// Matches by name, so parameter order may differ between expected and learner
				// steps.
				if (sp.name == m_steps[stepindex].pList[paramid].name)
				{
					// With nothing expected, an empty learner value gives novalidvalue and any
					// entry is an error. Expected "5": "5" is correct, "4" is an error and "" is
					// noanswer.
					if (sp.correctv =="")
					{
						if (m_steps[stepindex].pList[paramid].value=="")
							return  CheckStepItemResult.novalidvalue;
						else
							return CheckStepItemResult.error;
					}
					if (m_steps[stepindex].pList[paramid].value == sp.correctv )
					{
						return CheckStepItemResult.correct;
					}
					else
					{
						if (m_steps[stepindex].pList[paramid].value != "")
						{
							return CheckStepItemResult.error;
						}
						else
						{
							return CheckStepItemResult.noanswer;
						}
					}
				}
			}	
			return CheckStepItemResult.noanswer;
		}
		
		// return true when step is completed
		public bool CheckStep(int stepindex)
		{
			// A step with no expected one, built in editing mode, is never complete.
			if (!m_validsteps.ContainsKey(stepindex))
				return false;
			bool cmpl = true;
			// Walks as many positions as the expected step has and stops at the first error or
			// noanswer; correct and novalidvalue both let the step count as complete.
			for (int ii =0; ii < m_validsteps[stepindex].pList.Count && cmpl != false ; ii++)
			{
				if (CheckStepItem(stepindex,ii) == CheckStepItemResult.error || CheckStepItem(stepindex,ii) == CheckStepItemResult.noanswer)
				   cmpl = false;
			}

			return cmpl;
		}
		
		public SolutionStep GetStep(int index)
		{		
			return m_steps[index];
		}
		
		// check if the given step id as param of the given param name
		// has numeric value and does't refers to another step
		public bool IsParamExistsAndValueIsAnumber(int stepid, string nm)
		{
			foreach (StepParam sp in m_steps[stepid].pList)
			{
				if ( sp.name == nm )
				{
					// "Number" here means anything that is not a step reference, so known names
					// like t pass as well.
					if (IsValidStepParamValueIsOtherStep(sp))
						return false;
					else
						return true;
				}
					
			}
			return false;
		}

		public List<SolutionStep> GetStepList()
		{
			List<SolutionStep> lst = new List<SolutionStep>(); 
			foreach (KeyValuePair<int, SolutionStep> kvpair in m_steps)
			{
				// Clones each step so callers cannot change the stored steps through the list.
				lst.Add(kvpair.Value.Clone());
			}
			return lst;
		}

		public void CleanList()
		{
			// Clearing all three together keeps row positions and keys aligned, and the next step
			// gets key 1 again.
			m_List.Items.Clear();
			m_steps.Clear();
			m_validsteps.Clear();
		}			
		
	}
}
namespace iTrainerPics
{
	/// <summary>
	/// This is a link for pictures for the questions list only
	/// </summary>
	
	class QPictures
	{
		private XmlDocument picsxml;

		bool SaveToFile()
		{
			// Any save failure is reported only as false.
			try
			{
				picsxml.Save(GetDBFileName());
			}
			catch
			{
				return false;
			}
			return true;
		}

		// build an XPath string literal that stays valid whatever quotes the value holds
		static string XPathLiteral(string value)
		{
			// Picks the quote kind the value lacks. With both kinds present it builds a concat, so
			// it's gives concat('it',"'",'s').
			if (value == null)
				value = "";
			if (!value.Contains("'"))
				return "'" + value + "'";
			if (!value.Contains("\""))
				return "\"" + value + "\"";
			return "concat('" + value.Replace("'", "',\"'\",'") + "')";
		}

		public  bool RenamePicInXml(string oldname,string newname)
		{
			// A document with no nodes has no question elements to search.
			if (!picsxml.HasChildNodes)
				return false;

			XmlElement existingsec = picsxml.DocumentElement;
				
			string strc="question[@name=" + XPathLiteral(oldname) + "]";  
			XmlNode node =  existingsec.SelectSingleNode(strc);
			if (node == null)
				return false;

			// Only the first question with the old name is renamed.
			node.Attributes["name"].Value = newname;
			
			return SaveToFile();
		}
		
		// delete picture
		public  bool DeletePicInXml(string picname)
		{
			if (!picsxml.HasChildNodes)
				return false;

			XmlElement existingsec = picsxml.DocumentElement;
				
			string strc="question[@name=" + XPathLiteral(picname) + "]";  
			XmlNode node =  existingsec.SelectSingleNode(strc);
			if (node == null)
				return false;

			// Removes only the picture child; the question element itself stays. The result is the
			// save result even when no picture was there.
			XmlNode imgnode = node.SelectSingleNode("picture");

			if (imgnode != null)
				node.RemoveChild(imgnode);

			return SaveToFile();
		}
		
		
		public void LoadXmlFile()
		{
			if (picsxml == null)
				picsxml = new XmlDocument();
			
			try
			{
				// Only XmlException is caught and shown; file errors such as a missing file reach
				// the caller.
				picsxml.Load(GetDBFileName());
			}
			catch (XmlException eerr)
			{
				MessageBox.Show("Fail to load "+" XML. " + eerr.Message); 
			}

		}


		public  void SetXmlDoc(XmlDocument TheXml)
		{
			picsxml = TheXml;	
		}
		
		public List<string> GetQNames()
		{
			List<string> qnames = new  List<string>();
			
	       	XmlElement existingsec = picsxml.DocumentElement;
			foreach (XmlNode node1 in existingsec.ChildNodes)
			{
				XmlNode imgnode = node1.SelectSingleNode("picture");
				if (imgnode != null)
					qnames.Add(node1.Attributes["name"].Value + ".[pic]");
				else
					qnames.Add(node1.Attributes["name"].Value);
			}
			
			return qnames;
		}

		
		public  bool AddPictureToXml( string qname,Image pImage )
		{
			if (!picsxml.HasChildNodes)
				return false;

			XmlElement existingsec = picsxml.DocumentElement;
				
			string strc="question[@name=" + XPathLiteral(qname) + "]";  
			XmlNode node =  existingsec.SelectSingleNode(strc);
			if (node == null)
				return false;
			XmlNode imgnode = node.SelectSingleNode("picture");

			// Any earlier picture is replaced, so a question holds at most one.
			if (imgnode != null)
				node.RemoveChild(imgnode);
			
			var imgel =  picsxml.CreateElement("picture");
			// Always stored as JPEG, whatever format the source image had.
			imgel.InnerText = ImageToBase64(pImage,System.Drawing.Imaging.ImageFormat.Jpeg);
			node.AppendChild(imgel);
				
			return SaveToFile();
		}

		string m_xmlfilename= "";
		public void SetXmlFileName(string xmlname)
		{
			m_xmlfilename = xmlname;
		} 
		
		private string GetDBFileName()
		{
		  	return m_xmlfilename; 
		}
		
		public  bool IsHavePicture(string qname)
		{
	       	XmlElement existingsec = picsxml.DocumentElement;
				
			string strc="question[@name=" + XPathLiteral(qname) + "]";  
			XmlNode node =  existingsec.SelectSingleNode(strc);
			if (node == null)
				return false;
			XmlNode imgnode = node.SelectSingleNode("picture");
			if (imgnode == null)
				return false;
			
			return true;
		} 
		
		public  void CentrelizeImageInRect(System.Drawing.Size rect, PictureBox DestImg) 
		{ 
			if (DestImg.Image == null) 
				return; 
			//look for a 100-based ratio  
			int ratio = 100*rect.Height/DestImg.Image.Height; 
			if (ratio > 100) 
				ratio = 100; 
			
			//calculate posotions 
			DestImg.Height = (DestImg.Image.Height * ratio) / 100; 
			DestImg.Width = (DestImg.Image.Width * ratio) / 100;
			// Only the horizontal position is centred; Top is left as it was.
			int iLeft = (rect.Width - DestImg.Width)/2; 
			DestImg.Left = iLeft; 
		} 
			
		public  void ShowSelectedImage( string qname, PictureBox DestImg) 
		{ 					
			
			if (!picsxml.HasChildNodes)
				return;
			
	        XmlElement existingsec = picsxml.DocumentElement;
						
			string strc="question[@name=" + XPathLiteral(qname) + "]";  
			XmlNode node =  existingsec.SelectSingleNode(strc);
			if (node == null)
				return;
			
			XmlNode imgnode = node.SelectSingleNode("picture");
			if (imgnode == null)
				return;
								
			string v_base64 = imgnode.InnerText;
				
			try
			{
				DestImg.Image = Base64ToImage(v_base64);
			}
			catch // if image string is not good - don't show it 
			{}
		} 
		
		
		public Image Base64ToImage(string base64String)
		{
		    byte[] imageBytes = Convert.FromBase64String(base64String);
		    System.IO.MemoryStream ms = new System.IO.MemoryStream(imageBytes, 0, imageBytes.Length);

		    ms.Write(imageBytes, 0, imageBytes.Length);
		    // The stream is not disposed: an Image made by FromStream needs its stream open for as
		    // long as the image is used.
		    Image image = Image.FromStream(ms, true);

		    return image;
	 	}
		
		public string ImageToBase64(Image image,System.Drawing.Imaging.ImageFormat format)
		{
	  		using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
	  		{
	    		// Convert Image to byte[]
	    		image.Save(ms, format);
	    		// Encodes in the given format; AddPictureToXml passes JPEG.
	    		byte[] imageBytes = ms.ToArray();

	    		// Convert byte[] to Base64 String
	    		string base64String = Convert.ToBase64String(imageBytes);
	    		return base64String;
	  		}
		}		
	}
	
}
