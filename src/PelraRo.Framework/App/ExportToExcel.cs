/*
 * Writes DataTables as CSV text with every field quoted, either to a gb2312 file or as a download
 * in the page response, and reads one Excel sheet back through the Jet OLE DB provider. Both
 * export paths build the whole text in memory first. Rows come from the table's DefaultView, so
 * its sort and filter apply. Output holds either all columns with their captions or the columns
 * listed in a ColumnMap array.
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Data.OleDb;

using PelraRo.Framework.Common;

namespace PelraRo.Framework.App
{
	public class ExportToExcel
	{
		public const int EXCEL2000_MAXROW = 65535;
		public static int maxRowCount = 0;//0-不限制


		/// <summary>
		/// Doubling a quote is how CSV escapes it inside a quoted field, e.g. 5"x becomes 5""x.
		/// </summary>
		private static string SpecialChar(string s)
		{
			return s.Replace("\"","\"\"");//对于"字符进行替换
		}

		private ExportToExcel()
		{
		}

		private static string GetSVString(DataTable dt, string colComma)
		{
			StringBuilder sb = new StringBuilder(10240); // 10kb
			int i;
			
			// the title row
			int colCount = dt.Columns.Count-1;
			// colCount is the index of the last column; the loop writes the other columns each
			// followed by the separator, and the last column ends the line with CRLF instead.
			for(i=0;i<colCount;i++)
			{
				sb.Append("\"" + SpecialChar(dt.Columns[i].Caption) + "\"" + colComma);
			}
			sb.Append("\"" + SpecialChar(dt.Columns[i].Caption) + "\""+"\r\n");

			// the data rows
			foreach(DataRowView drv in dt.DefaultView)
			{
				DataRow dr = drv.Row;
				for(i=0;i<colCount;i++)
					sb.Append("\"" + SpecialChar(dr[i].ToString()) + "\"" + colComma);
				sb.Append("\"" + SpecialChar(dr[i].ToString()) + "\""+"\r\n");
			}
			return sb.ToString();
		}
		private static string GetSVString(DataTable dt, ColumnMap[] maps, string colComma)
		{
			StringBuilder sb = new StringBuilder(10240); // 10kb
			int i;
			
			// the title row
			int colCount = maps.Length-1;
			for(i=0;i<colCount;i++)
			{
				sb.Append("\"" + SpecialChar(maps[i].caption) + "\"" + colComma);
			}
			sb.Append("\"" + SpecialChar(maps[colCount].caption) + "\""+"\r\n");

			// the data rows
			int rowCount = 0;//导出EXECEL_MAXROW条数
			foreach(DataRowView drv in dt.DefaultView)
			{
				DataRow dr = drv.Row;
				for(i=0;i<colCount;i++)
				{
					if(maps[i].usingColumnName)
						sb.Append("\"" + SpecialChar(dr[maps[i].columnName].ToString()) + "\"" + colComma);
					else
						sb.Append("\"" + SpecialChar(dr[maps[i].columnIndex].ToString()) + "\"" + colComma);
				}
				
				if(maps[colCount].usingColumnName)
					sb.Append("\"" + SpecialChar(dr[maps[colCount].columnName].ToString())  + "\""+"\r\n");
				else
					sb.Append("\"" + SpecialChar(dr[maps[colCount].columnIndex].ToString())  + "\""+"\r\n");
				//maxrowcount判断
				if(maxRowCount>0)
				{
					// rowCount counts written rows, so with maxRowCount 3 the loop stops right
					// after the third row; a value of 0 or less writes every row, and only this
					// mapped overload applies the limit.
					if((++rowCount)>=maxRowCount)
						break;
				}
			}
			return sb.ToString();
		}
		private static void Export2File(string filepath, string s)
		{
			// The file is created or overwritten in gb2312, never appended to.
			StreamWriter sr = new StreamWriter(filepath,false,System.Text.Encoding.GetEncoding("gb2312"));		
			sr.Write(s);
			sr.Close();
		}
		public static void DataTableToCSV(DataTable dt, string filepath, bool bOverwrite)
		{
			// An existing file is reported through ErrorHandler.ThrowBusinessError unless
			// overwriting was requested.
			if(File.Exists(filepath) && !bOverwrite)
				ErrorHandler.ThrowBusinessError(filepath+"文件已存在。");

			Export2File(filepath,GetSVString(dt,","));
		}

		public static void DataTableToCSV(DataTable dt, ColumnMap[] maps, string filepath, bool bOverwrite)
		{
			if(File.Exists(filepath) && !bOverwrite)
				ErrorHandler.ThrowBusinessError(filepath+"文件已存在。");

			Export2File(filepath,GetSVString(dt,maps,","));
		}
		
		private static void Export2Page(Page page, string s, string filename)
		{
			// The response is cleared and buffered, and Content-Length is the byte count after
			// gb2312 encoding rather than the character count; Response.End ends the request, so
			// page code after the export does not run.
			byte[] bytes = System.Text.Encoding.GetEncoding("gb2312").GetBytes(s);
			page.Response.Clear();
			page.Response.ClearHeaders();
			page.Response.Buffer = true;
			page.Response.AppendHeader("Content-Disposition", "attachment;filename=" + filename);
			page.Response.AppendHeader("Content-Length", bytes.Length.ToString());
			page.Response.OutputStream.Write(bytes, 0, bytes.Length );
			page.Response.Flush();
			page.Response.End();
		}
		private static string GetFileName(string filename)
		{
			// An empty name gets the first eight characters of a new GUID, and the .csv extension
			// is always appended, e.g. report becomes report.csv.
			if((filename==null) || (filename==""))
				filename =  Guid.NewGuid().ToString().Substring(0,8);
			filename = filename+ ".csv";
			return filename;
		}
		public static string DataTableToCSV(DataTable dt, Page page, string filename)
		{//export by browser
			//get file name
			filename = GetFileName(filename);
			Export2Page(page,GetSVString(dt,","),filename);
			return filename;
		}

		public static string DataTableToCSV(DataTable dt, ColumnMap[] maps, Page page, string filename)
		{//export by browser
			//get file name
			filename = GetFileName(filename);		
			Export2Page(page,GetSVString(dt,maps,","),filename);
			return filename;
		}

		public static DataTable ImportExcel(string filePath, string sheetName)
		{
			DataTable res = new DataTable();
			//open connection
			OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder();
			builder.Provider = "Microsoft.Jet.OLEDB.4.0";
			builder.DataSource = filePath ?? string.Empty;
			builder["Extended Properties"] = "Excel 5.0;";
			OleDbConnection conn = new OleDbConnection(builder.ConnectionString);
			// The sheet name is checked before the connection opens; a ] would end the bracketed
			// table name early in the query, and a valid name such as Sheet1 becomes [Sheet1$].
			if (sheetName == null || sheetName.Length <= 0)
			{
                throw new ArgumentException("sheetName MUST not be empty");
			}
			if (sheetName.IndexOf(']') >= 0)
			{
                throw new ArgumentException("sheetName contains an invalid character");
			}

			conn.Open();

			//get data
			string sqlString = string.Format("SELECT * FROM [{0}$]", sheetName);
			OleDbCommand command = new OleDbCommand(sqlString, conn);
			OleDbDataAdapter adapter = new OleDbDataAdapter(command);
			try
			{
				adapter.Fill(res);
			}
			finally
			{
				//close connection, also when Fill throws
				adapter.Dispose();
				command.Dispose();
				conn.Close();
			}

			return res;
		}
	}
}
