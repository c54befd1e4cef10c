using System.Collections.Generic;

using HintService;

namespace InteractiveLearn
{
	/// <summary>
	/// Starts at 1, so a default value of 0 matches none of these results.
	/// </summary>
	public  enum CheckStepItemResult
	{
		correct =1,  // the given value is correct
		error,   // this is an error - the user inserted incorrect value
		noanswer,// the user haven't given yet an answer
		novalidvalue  // there is no valid answer (no valid value to compare for correctmess)
	}
	
	public  enum PARAMTYPE
	{
		PType_OTHERSTEP =1,
		PType_KNOWNPARAM,
		PType_NUMBER,
		PType_IGNORE
	}
	
	
	/// <summary>
	/// One parameter of a step: the learner's value beside the expected one.
	/// </summary>
	public class StepParam
	{
		public string name;      // the parameter name, as the tool lists it (v, x, t, s1, parameter...)
		public string value;     // the learner's value
		public string correctv;  // the expected value, "" when none is checked
		public string label;     // the text shown in the parameters grid
		public string imgname;   // the step image shown when this parameter is the chosen value
		
		public StepParam(string pname,string pvalue,string pcorrectv,string plabel,string pimgname)
		{
			name = pname;
			value = pvalue;
			correctv = pcorrectv;
			label = plabel;
			imgname = pimgname;
		}
	}
	
	public class SolutionStep
	{
		
		/// <summary>
		/// Set from the count of steps already held, so the first step is "A".
		/// </summary>
		public string name;     // according the position: A,B,C,
		public string type;		// the operator
		public List<StepParam> pList = new List<StepParam>();  // for every item: user_val =? correct_val
		
		public string product = "";   // the product of the step execution
		
		public HintService.HintData hint;   // can be null if not exists
		
		public void AddParam(string pname,string puserval,string correctv,string lbl, string imgname)
		{
			StepParam sp = new StepParam(pname,puserval,correctv,lbl,imgname);
			pList.Add(sp);
		}
		
		public SolutionStep Clone()
		{
			SolutionStep ss =  new SolutionStep();
			ss.name = name;  
			ss.type = type;
			ss.product = product;
			if (hint != null)
				ss.hint = hint.Clone();
				
			foreach (StepParam sp in pList)
			{
				// Each parameter is copied into a new object, so changing values on the clone
				// leaves this step unchanged.
				ss.pList.Add(new StepParam (sp.name, sp.value,sp.correctv,sp.label, sp.imgname));
			}
			return ss;
		}
	}
}
