using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Automation.PMC.Client.Base.Gui.Workbench;

namespace Siemens.Automation.PMC.Powerconfig.Base
{
	/// <summary>
	/// Represents the content for the site page.
	/// </summary>
	public class PconfMainView : ContentViewControl
	{
		#region Designer generated code
		/// <summary>
		/// Designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		#endregion

		#region Constructors
		/// <summary>
		/// Initialize a new instance of 'PconfMainView' class.
		/// </summary>
		public PconfMainView()
		{
			// Required for Designer support.
			InitializeComponent();
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Dispose the used resources.
		/// </summary>
		/// <param name="disposing">True to release both managed and unmanaged resources; False to release only unmanaged resources.</param>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit Dispose, never from a finaliser.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

      #region Component Designer generated code
      /// <summary>
		/// This method is required for Windows Form Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PconfMainView));
			this.SuspendLayout();
			// 
			// ContentViewControl
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			resources.ApplyResources(this, "$this");
			this.Name = "ContentViewControl";
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region Public Methods
		#region Settings
		/// <summary>
		/// Save the layout settings in the location 'layoutDir'.
		/// </summary>
		/// <param name="layoutDir">The path to the layour directory.</param>
		public override void SaveSettings(string layoutDir)
		{
		}


		/// <summary>
		/// Load the layout settings in the location 'layoutDir'.
		/// </summary>
		/// <param name="layoutDir">The path to the layour directory.</param>
		public override void LoadSettings(string layoutDir)
		{
		}
		#endregion


		#endregion


		#region Public methods
			/// <summary>
			/// Update the changes of a view.
			/// </summary>
			/// <returns>Return true when the changes can be updated.</returns>
			public override bool UpdateChanges()
			{
				// Always reports success, since this view holds no editable data to store.
				return true;
			}

		
			/// <summary>
			/// Populates all fields in the controls.
			/// </summary>
			public void PopulateAllFields()
			{
			}

		
			/// <summary>
			/// Stores all fields in the controls.
			/// </summary>
			public void StoreAllFields()
			{
			}
		#endregion
	}
}
