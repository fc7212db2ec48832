using System.Drawing;
using System.Windows.Forms;

namespace Siemens.Automation.PMC.PowerConfig.Helpers
{
	/// <summary>
	/// The renderer of the program's tool strips and menus: the professional look in the
	/// program's colours, with a flat selection frame.
	/// </summary>
	internal class SiemensRenderer : ToolStripProfessionalRenderer
	{
		internal SiemensRenderer()
			: base(new SiemensColorTable())
		{
			RoundedEdges = false;
		}

		private class SiemensColorTable : ProfessionalColorTable
		{
			private static readonly Color s_Petrol = Color.FromArgb(0, 153, 153);
			private static readonly Color s_PetrolLight = Color.FromArgb(204, 235, 235);

			public override Color MenuItemSelected => s_PetrolLight;

			public override Color MenuItemBorder => s_Petrol;

			public override Color MenuItemSelectedGradientBegin => s_PetrolLight;

			public override Color MenuItemSelectedGradientEnd => s_PetrolLight;

			public override Color ButtonSelectedHighlight => s_PetrolLight;

			public override Color ButtonSelectedBorder => s_Petrol;
		}
	}
}
