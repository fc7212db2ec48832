using System;
using Siemens.Automation.PMC.Base.Datatypes.Enums;

namespace Siemens.Automation.PMC.Base.DOM.Tasks
{
	
	/// <summary>
	/// Summarizes some additional settings for ReportTasks.
	/// </summary>
	public class ReportConfig 
	{
		#region Members
		protected TimeSpan timeSpan;
		protected string formulaString;
		protected FileOutputOptions outputOptions;
        #endregion

        #region (De-)Construction

        public ReportConfig()
		{   
		}

		#endregion

        #region Public Properties
        public string GlobalTitle
        {
             get{return "";}
            set{}
        }

		/// <summary>
		/// determines how and where I should save the file
		/// </summary>
		public FileOutputOptions OutputOptions
		{
			get
			{
				if(outputOptions == null) 
					outputOptions = new FileOutputOptions();
				return outputOptions;
			}
		}

		/// <summary>
		/// User configurable Formulas.
		/// </summary>
		public string FormulaString
		{
			get {return formulaString;}
			set{ formulaString = value;}
		}
		#endregion

	}//ReportConfig
}
