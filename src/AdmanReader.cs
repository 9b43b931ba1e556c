/// <summary>
/// Cells of the ads sheet.
/// </summary>
public static class AdmanReader {

	/// <summary>
	/// A one-based sheet cell, row first.
	/// </summary>
	public class Position {
		public int row;
		public int column;

		public Position(int _row, int _column){
			row = _row;
			column = _column;
		}

		public bool IsEqual(Position other){
			return row == other.row && column == other.column;
		}
	}
}
