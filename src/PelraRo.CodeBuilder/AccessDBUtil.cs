/*
 * Reads table, view and column metadata from an Access (Jet) database file through OLE DB for the
 * code generator. Each public method opens its own connection via OpenConnection, reads schema
 * rows, closes the connection and copies the needed fields into a new DataTable with fixed column
 * names. GetColumns also loads a schema-only DataSet to learn the primary key. It then checks each
 * column against that key with IsPK and turns its type code into a C# type name with GetDataType.
 */
namespace PelraRo.CodeBuilder
{
	using System;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.OleDb;
	using System.Data.SqlClient;

	public class AccessDBUtil:IDBUtil
	{
		#region IDBUtil成员
		private string m_server;
		public string Server
		{
			set{this.m_server = value;}
			get{ return this.m_server;}
		}

		private string m_database;
		public string DataBaseName
		{
			set{this.m_database = value;}
			get{return m_database;}
		}

		private string m_userName;
		public string UserName
		{
			set{this.m_userName = value;}
			get{return this.m_userName;}
		}

		private string m_password;
		public string Password
		{
			set{this.m_password = value;}
			get{return this.m_password;}
		}

		/// <summary>
		/// DataBaseName is written into Data source, so it carries the path of the database file;
		/// UserName and Password are appended as given.
		/// </summary>
		private string GetConnectionString()
		{
			string connectString="";

			connectString = connectString + "Provider=Microsoft.Jet.OLEDB.4.0;" ;
			connectString = connectString +"Data source="+DataBaseName+";";
			connectString = connectString +"User ID="+UserName+";";
			connectString = connectString +"Password="+Password +";";
				
			return connectString;
		}

		/// <summary>
		/// Returns a connection that is already open, and the caller owns it and must close it. Any
		/// failure while opening is rethrown to the caller.
		/// </summary>
		private OleDbConnection OpenConnection()
		{
			OleDbConnection conn;
			try
			{
				conn = new OleDbConnection();
				conn.ConnectionString = GetConnectionString();
				if(conn.State!=ConnectionState.Open)
				{
					conn.Open();
				}
			}
			catch(Exception ex)
			{
				conn = null; 
				throw ex;
			}
			return conn;
		}
		#region 获得所有的表
		/// <summary>
		/// 获得所有的表
		/// </summary>
		public DataTable GetTables()
		{ 
			OleDbConnection conn = OpenConnection();
			// A Tables schema query returns rows of every table-like type, and the loop below
			// keeps only TABLE and VIEW rows.
			System.Data.DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
			conn.Close();
			conn = null;
			DataTable newDT = new DataTable();
			newDT.Columns.Add("table_name",typeof(string));
			newDT.Columns.Add("table_type",typeof(string));
			newDT.Columns.Add("desc",typeof(string));
			DataRow newRow;
			foreach(DataRow row in dt.Rows)
			{
				if (row["TABLE_TYPE"].ToString()=="TABLE" ||
					row["TABLE_TYPE"].ToString()=="VIEW")
				{
					newRow = newDT.NewRow();
					newRow["table_name"] = row["TABLE_NAME"].ToString();
					newRow["table_type"] = row["TABLE_TYPE"].ToString();
					newRow["desc"] = row["DESCRIPTION"].ToString();
					newDT.Rows.Add(newRow);
				}
			}
			return newDT;
		}
		#endregion
		#region 根据表名获得表
		/// <summary>
		/// Gives the same three-column shape as GetTables but keeps only rows whose name equals
		/// tableName exactly, of any table type. An unknown name yields an empty table.
		/// </summary>
		public DataTable GetTable(string tableName)
		{ 
			OleDbConnection conn = OpenConnection();
			DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, null);
			conn.Close();
			conn = null;
			DataTable newDT = new DataTable();
			newDT.Columns.Add("table_name",typeof(string));
			newDT.Columns.Add("table_type",typeof(string));
			newDT.Columns.Add("desc",typeof(string));
			DataRow newRow;
			foreach(DataRow row in dt.Rows)
			{
				if (row["TABLE_NAME"].ToString()==tableName)
				{
					newRow = newDT.NewRow();
					newRow["table_name"] = row["TABLE_NAME"].ToString();
					newRow["table_type"] = row["TABLE_TYPE"].ToString();
					newRow["desc"] = row["DESCRIPTION"].ToString();
					newDT.Rows.Add(newRow);
				}
			}
			return newDT;
		}
		#endregion

		#region 获得所有的列
		public DataTable GetColumns(string tableName)
		{
			OleDbConnection conn = OpenConnection();
			// The select command is enlisted in this transaction, which is committed only after
			// every column row has been built.
			OleDbTransaction tran = conn.BeginTransaction();
			OleDbDataAdapter da = new OleDbDataAdapter();
			DataSet ds = new DataSet();
			// Wraps the name in brackets and doubles any closing bracket, so "a]b" becomes [a]]b]
			// and stays one identifier. A null name gives [].
			da.SelectCommand = new OleDbCommand("select * from ["+(tableName==null?"":tableName.Replace("]","]]"))+"]",conn,tran);
			try
			{
				// FillSchema reads structure only, not data, and sets PrimaryKey on the resulting
				// table, which IsPK consults.
				da.FillSchema(ds,SchemaType.Mapped,tableName);
			}
			catch
			{
				// A failed read leaves no transaction or connection open.
				tran.Rollback();
				conn.Close();
				throw;
			}
			DataTable tableSchema = ds.Tables[0];

			// The third restriction value limits the result to tableName's columns. Sorting the
			// view by ORDINAL_POSITION emits them in their declared order.
			DataTable columnSchema = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] {null,null,tableName,null});
			DataView dv = columnSchema.DefaultView;
			dv.Sort = "ORDINAL_POSITION ASC"; 
			DataTable dt = new DataTable();
			dt.Columns.Add("字段类型",typeof(string));
			dt.Columns.Add("字段名称",typeof(string));
			dt.Columns.Add("实体名称",typeof(string));
			dt.Columns.Add("字段描述",typeof(string));
			dt.Columns.Add("主键",typeof(bool));
			dt.Columns.Add("查询",typeof(bool));
			dt.Columns.Add("插入",typeof(bool));
			dt.Columns.Add("更新",typeof(bool));
			DataRow newRow;
			for(int i=0;i<dv.Count;i++)
			{
				newRow = dt.NewRow();
				newRow["字段类型"] = GetDataType(dv[i]["DATA_TYPE"].ToString());
				newRow["字段名称"] = dv[i]["COLUMN_NAME"].ToString();
				newRow["实体名称"] = dv[i]["COLUMN_NAME"].ToString();
				newRow["字段描述"] = dv[i]["DESCRIPTION"].ToString();
				newRow["主键"] = IsPK(tableSchema,dv[i]["COLUMN_NAME"].ToString());
				// The query, insert and update flags start as true for every column; only the key
				// flag comes from the schema.
				newRow["查询"] = true;
				newRow["插入"] = true;
				newRow["更新"] = true;
				dt.Rows.Add(newRow);
			}
			tran.Commit();
			conn.Close();
			tran = null;
			conn = null;
			return dt;
		}
		/// <summary>
		/// 判断某个列是不是主键
		/// </summary>
		private bool IsPK(System.Data.DataTable dt,string colName)
		{
			bool isPK = false;
			for(int i=0;i<dt.PrimaryKey.Length;i++)
			{
				if (dt.PrimaryKey[i].ColumnName == colName)
				{
					isPK = true;
					break;
				}
			}
			return isPK;
		}
		/// <summary>
		/// 在解决不同数据库数据类型时，要转换为C#语言的数据类型
		/// </summary>
		private string GetDataType(string typeID)
		{
			// Only six codes are mapped, and any other code is returned unchanged, so "11" comes
			// back as the text "11".
			string tempType = typeID;
			//全部类型定义
			switch (typeID)
			{
				case "130":
					tempType = "string";
					break;
				case "3":
					tempType = "int";
					break;
				case "5":
					tempType = "double";
					break;
				case "6":
					tempType = "decimal";
					break;
				case "7":
					tempType = "DateTime";
					break;
				case "128":
					tempType = "object";
					break;
				default:
					break;
			}
			return tempType;
		}
		#endregion
		#endregion
	}
}
