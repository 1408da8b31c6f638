namespace Valbeza.Matrices
{
	/// <summary>
	/// A cell's row and column. Coordinates with the same row and column are equal, so one can key
	/// a dictionary.
	/// </summary>
	public struct TableCoordinate : IEquatable<TableCoordinate>
	{
		public TableCoordinate(int row, int column)
		{
			Row = row;
			Column = column;
		}

		public int Row { get; set; }
		public int Column { get; set; }

		public bool Equals(TableCoordinate other)
		{
			return Row == other.Row && Column == other.Column;
		}

		public override bool Equals(object obj)
		{
			return obj is TableCoordinate other && Equals(other);
		}

		public override int GetHashCode()
		{
			return Row * 397 ^ Column;
		}

		public override string ToString()
		{
			return $"({Row}, {Column})";
		}
	}

	/// <summary>
	/// A table's number of rows and columns.
	/// </summary>
	public struct TableSize
	{
		public int Rows { get; set; }
		public int Columns { get; set; }
	}

	/// <summary>
	/// A block of cells given by two opposite corners, kept as given.
	/// </summary>
	public struct DiscreteRect
	{
		public DiscreteRect(int row1, int column1, int row2, int column2)
		{
			Corner1 = new TableCoordinate(row1, column1);
			Corner2 = new TableCoordinate(row2, column2);
		}

		public TableCoordinate Corner1 { get; }
		public TableCoordinate Corner2 { get; }
	}
}
