/*
 * Describes one exported column: either a source column name or a zero-based index, chosen by the
 * constructor and reported by usingColumnName, plus the caption written in the header; the locator
 * that is not used keeps its default of a null name or index -1.
 */
namespace PelraRo.Framework.App
{
	/// <summary>
	/// contained the mapping of the datatable and the file
	/// </summary>
	public class ColumnMap
	{
		private bool _usingColumnName = true;

		private int _columnIndex = -1;
		private string _columnName = null;
		private string _caption = null;

		public ColumnMap(string columnName, string caption)
		{
			this._usingColumnName = true;
			this._columnName = columnName;
			this._caption = caption;
		}

		public ColumnMap(int columnIndex, string caption)
		{
			this._usingColumnName = false;
			this._columnIndex = columnIndex;
			this._caption = caption;
		}
		public bool usingColumnName
		{
			get
			{
				return _usingColumnName;
			}
		}
		public int columnIndex
		{
			get
			{
				return _columnIndex;
			}
		}

		public string caption
		{
			get
			{
				return _caption;
			}
		}

		public string columnName
		{
			get
			{
				return _columnName;
			}
		}
	}
}
