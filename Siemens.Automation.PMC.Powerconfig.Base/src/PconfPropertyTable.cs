using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using log4net;

using Siemens.Automation.PMC.Base.Interfaces;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Collection of custom PropertySpec objects.
	/// </summary>
	[TypeConverter(typeof(Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertyConverter))]
	internal class PconfPropertyTable : PropertyCollection
	{
		/// <summary>
		/// Values are keyed by the property spec's Key; a value may itself be a nested
		/// PconfPropertyTable holding a node's own properties.
		/// </summary>
		Hashtable propValues;
		IDeviceParameterProvider provider;

		
		private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


		/// <summary>
		/// Initializes a new instance of the PropertyTable class.
		/// </summary>
		/// <param name="provider">A service provider.</param>
        public PconfPropertyTable(IDeviceParameterProvider provider)
		{
			this.provider = provider;
			this.propValues = new Hashtable();
		}

		public IDeviceParameterProvider Provider
		{
			get { return provider;}
        }

        /// <summary>
        /// Releases the hashtable containing Pconf Properties.
        /// </summary>
        public void Release()
        {
            // Enumerating a Hashtable yields DictionaryEntry items, so the type test only guards
            // the cast.
            foreach (object element in propValues)
            {
                if (element is DictionaryEntry)
                {
                    // nested hash tables are possible for node properties
                    // (each node contains it's own set of properties at the
                    //  branch of the main table)
                    PconfPropertyTable table = ((DictionaryEntry)element).Value as PconfPropertyTable;

                    if (table != null)
                        table.Release();
                }
            }

            // Clearing after the recursion lets nested tables empty themselves first; calling
            // Release again on an empty table does nothing.
            propValues.Clear();
        }

        /// <summary>
        /// Releases resources occupied by this property table instance. 
        /// </summary>
        ~PconfPropertyTable()
        {
            // The finalizer runs on the finalizer thread and may reach nested tables that are
            // already being finalized themselves.
            Release();
        }

		/// <summary>
		/// Gets or sets a property value.
		/// </summary>
		public object this[string key]
		{
			get { return this.propValues[key]; }
			set { this.propValues[key] = value; }
		}

		/// <summary>
		/// Converts to string.
		/// </summary>
		/// <returns>String presentation of the object (properties).</returns>
		public override string ToString()
		{
			string str=string.Empty;

			// Output joins entries with "; " and appends ": value" only when a value is set, e.g.
			// two specs A=1 and B unset give "A: 1; B".
			for(int i=0; i<this.Properties.Count; i++)
			{
				if (str!=string.Empty) str += "; ";
				str += this.Properties[i].Name;

				if(propValues[this.Properties[i].Key]!=null)
					str+=": "+propValues[this.Properties[i].Key].ToString();
			}
			return str;
		}

		protected override void OnGetValue(Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertySpecEventArgs e)
		{
			// The value is read before calling the base class, so its handlers see the stored
			// value.
			e.Value = propValues[e.Property.Key];
			base.OnGetValue(e);
		}


		protected override void OnSetValue(Siemens.Automation.PMC.Client.Base.Gui.Workbench.PanelViews.PropertySpecEventArgs e)
		{
			// Nothing is written to propValues here, so edits made through the grid reach this
			// table only through the base class or the indexer.
			base.OnSetValue(e);
		}

	}
}
