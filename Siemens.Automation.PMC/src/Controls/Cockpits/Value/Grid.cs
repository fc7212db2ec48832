namespace Siemens.Automation.PMC.Controls.Cockpits.Value
{
	using System;
	using System.Collections.Generic;
	using Siemens.Automation.PMC.Business.Properties;

	public class CellCollection : List<Cell>
	{
		/// <summary>Initializes a new instance of the <see cref="CellCollection"/> class.</summary>
		public CellCollection()
		{
		}
	}

	public class Column
	{
		/// <summary>
		/// Default weight given to every new column. Only the ratio between weights matters, not
		/// the number itself.
		/// </summary>
		public const int StandardWeight = 100;

		/// <summary>Gets or sets the cells.</summary>
		/// <value>The cells.</value>
		public CellCollection Cells { get; set; }

		/// <summary>Gets or sets the table column.</summary>
		public TableColumn TableColumn { get; set; }

		/// <summary>Gets or sets the text.</summary>
		/// <value>The text.</value>
		public string Text { get; set; }

		/// <summary>Gets or sets a value indicating whether this <see cref="Column"/> is visible.</summary>
		/// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
		public bool Visible { get; set; }

		/// <summary>Gets or sets the weight.</summary>
		/// <value>The weight.</value>
		public int Weight { get; set; }

		/// <summary>Gets or sets the width.</summary>
		/// <value>The width.</value>
		public int Width { get; set; }

		/// <summary>Gets or sets the calculated x position.</summary>
		/// <value>The calculated x position.</value>
		public int X { get; set; }

		/// <summary>Initializes a new instance of the <see cref="Column"/> class.</summary>
		public Column()
		{
			// Weight is relative: a column's share of the width goes with its weight against the
			// others', so two columns left at the standard weight of 100 get equal widths.
			this.Weight = StandardWeight;
			this.Visible = true;
			// Cells starts as an empty collection so callers can add cells without checking for
			// null, but the setter still accepts null.
			this.Cells = new CellCollection();
			// Placeholder caption shown until the caller sets Text.
			this.Text = "Empty Column";
		}
	}

	public class ColumnCollection : List<Column>
	{
		/// <summary>Initializes a new instance of the <see cref="ColumnCollection"/> class.</summary>
		public ColumnCollection()
		{
		}
	}
	/// <summary>
	/// Raised when the user drags the border between two neighbouring columns. Index points at the
	/// left column, and Weight1 and Weight2 hold the new weights of the left and right column.
	/// </summary>
	public class ColumnWeightEventArgs : EventArgs
	{
		private ValueGridControl m_Grid;
		private int m_Index;
		private int m_Weight1;
		private int m_Weight2;

		/// <summary>Gets or sets the grid.</summary>
		/// <value>The grid.</value>
		public ValueGridControl Grid
		{
			get { return this.m_Grid; }
			set { this.m_Grid = value; }
		}

		/// <summary>Gets or sets the index.</summary>
		/// <value>The index.</value>
		public int Index
		{
			get { return this.m_Index; }
			set { this.m_Index = value; }
		}

		/// <summary>Gets or sets the weight of the left column.</summary>
		/// <value>The first weight.</value>
		public int Weight1
		{
			get { return this.m_Weight1; }
			set { this.m_Weight1 = value; }
		}

		/// <summary>Gets or sets the weight of the right column.</summary>
		/// <value>The second weight.</value>
		public int Weight2
		{
			get { return this.m_Weight2; }
			set { this.m_Weight2 = value; }
		}

		/// <summary>Initializes a new instance of the <see cref="ColumnWeightEventArgs"/> class.</summary>
		/// <param name="index">The index of the left part.</param>
		/// <param name="weight1">The weight of the left column.</param>
		/// <param name="weight2">The weight of the right column.</param>
		public ColumnWeightEventArgs(int index, int weight1, int weight2)
		{
			this.m_Index = index;
			this.m_Weight1 = weight1;
			this.m_Weight2 = weight2;
		}
	}
}
