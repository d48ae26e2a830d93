/*
 * Reads schema details from an Oracle database and hands them back as DataTables for the code
 * builder. Each query goes through GetDataTable, which opens a fresh connection built from
 * DataBaseName, UserName and Password, fills a table and closes the connection again, so those
 * properties must be set before any query runs. GetTables merges the user's tables and views into
 * one list. GetColumns runs three queries bound to the same table name and joins their results by
 * column name into one row per column, carrying a C# type, a description, a key flag and editable
 * flags.
 */
using System.Data;
using System.Data.OracleClient;


namespace PelraRo.CodeBuilder
{
	/// <summary>
	/// Oracle数据库连接工具，用于获取表、视图、列信息及执行查询
	/// </summary>
	public class OracleDBUtil : IDBUtil
	{
		#region 成员
		//服务器
		private string m_server;
		//数据库
		private string m_database;
		//用户名
		private string m_userName;
		//密码
		private string m_password;

		public string Server
		{
			get{return m_server;}
			set{m_server=value;}
		}

		public string DataBaseName
		{
			get{return m_database;}
			set{m_database=value;}
		}
		public string UserName
		{
			get{return m_userName;}
			set{ m_userName=value;}
		}
		public string Password
		{
			get{return m_password;}
			set{m_password=value;}
		}
		#endregion

		#region 内部函数
		/// <summary>
		/// 返回连接字符串
		/// </summary>
		private string GetConnectionString()
		{
			string connString="";
			// Values are joined with semicolons, the last one without, e.g. DataBaseName ORCL,
			// user u and password p give "Data source=ORCL;User ID=u;Password=p".
			connString += @"Data source=" + this.DataBaseName +";";
			connString += @"User ID=" + this.UserName + ";";
			connString += @"Password=" + this.Password;
			return connString;
		}
		/// <summary>
		/// 创建数据库连接
		/// </summary>
		/// <returns>数据库连接</returns>
		private OracleConnection OpenConnection()
		{
			OracleConnection conn;
			try
			{
				// The caller owns the opened connection and must close it; GetDataTable does so in
				// its finally block.
				conn = new OracleConnection();
				conn.ConnectionString = GetConnectionString();	
				if(conn.State != ConnectionState.Open)
					conn.Open();
			}
			catch(System.Exception ex)
			{
				conn = null;
				throw ex;
			}
			return conn;
		}

		/// <summary>
		/// 创建表名参数
		/// </summary>
		/// <param name="tableName">表名</param>
		private OracleParameter[] TableNameParameter(string tableName)
		{
			OracleParameter par = new OracleParameter("tableName", OracleType.VarChar);
			// A null name binds DBNull, and since a comparison with NULL is never true in SQL,
			// "table_name=:tableName" then matches no row and the query returns an empty table.
			par.Value = tableName == null ? (object)System.DBNull.Value : tableName;
			// Each query of GetColumns calls this separately, so no parameter object is shared
			// between commands.
			return new OracleParameter[] { par };
		}
		#endregion
		#region 取表
		/// <summary>
		/// 取表或视图
		/// </summary>
		public DataTable GetTables()
		{
			// user_tables and user_views list only objects owned by the connecting user.
			string sql = "select table_name from sys.user_tables";

			DataTable dtTable = GetDataTable(sql);
			sql = "select view_name from sys.user_views";
			DataTable dtView = GetDataTable(sql);
			// Tables are added before views, and desc is always empty here, so tree nodes built
			// from this list carry an empty description.
			DataTable dt = new DataTable();
			dt.Columns.Add("table_name",typeof(string));
			dt.Columns.Add("table_type",typeof(string));
			dt.Columns.Add("desc",typeof(string));
			DataRow drowNew;
			foreach(DataRow dr in dtTable.Rows)
			{
				drowNew = dt.NewRow();
				drowNew["table_name"] = dr["table_name"].ToString();
				drowNew["table_type"] = "TABLE";
				drowNew["desc"] = "";
				dt.Rows.Add(drowNew);
			}

			foreach(DataRow dr in dtView.Rows)
			{
				drowNew = dt.NewRow();
				drowNew["table_name"] = dr["view_name"].ToString();
				drowNew["table_type"] = "VIEW";
				drowNew["desc"] = "";
				dt.Rows.Add(drowNew);
			}

			return dt;
		}
		/// <summary>
		/// 取表结构
		/// </summary>
		/// <param name="tableName"></param>
		public DataTable GetTable(string tableName)
		{
			return null;
		}

		/// <summary>
		/// 取列
		/// </summary>
		/// <param name="tableName"></param>
		public DataTable GetColumns(string tableName)
		{
			// The match is exact and case-sensitive; names taken from GetTables come straight from
			// the dictionary and so match as stored.
			string sql = "select * from sys.user_tab_columns where table_name=:tableName";
			DataTable dtColumns = GetDataTable(sql, TableNameParameter(tableName));
			// Only the columns of the table's primary key constraint (type P) count as key columns,
			// not those of its unique or foreign keys.
			sql = "select c.* from sys.user_cons_columns c, sys.user_constraints k where c.table_name=:tableName and k.table_name=c.table_name and k.constraint_name=c.constraint_name and k.constraint_type='P'";
			DataTable dtPK = GetDataTable(sql, TableNameParameter(tableName));
			sql = "select * from sys.user_col_comments where table_name=:tableName";
			DataTable dtColComments = GetDataTable(sql, TableNameParameter(tableName));
			// The loop below reads the sorted view rather than dtColumns, so rows come out in
			// COLUMN_ID order, the order of the table definition.
			DataView dv = dtColumns.DefaultView;
			dv.Sort = "COLUMN_ID ASC";

			DataTable dtNew = new DataTable();
			dtNew.Columns.Add("字段类型",typeof(string));
			dtNew.Columns.Add("字段名称",typeof(string));
			dtNew.Columns.Add("实体名称",typeof(string));
			dtNew.Columns.Add("字段描述",typeof(string));
			dtNew.Columns.Add("主键",typeof(bool));
			dtNew.Columns.Add("查询",typeof(bool));
			dtNew.Columns.Add("插入",typeof(bool));
			dtNew.Columns.Add("更新",typeof(bool));
			DataRow dr;
			for(int i=0;i<dv.Count;i++)
			{
				dr = dtNew.NewRow();
				dr["字段类型"] = GetDataType(dv,i);
				dr["字段名称"] = dv[i]["COLUMN_NAME"].ToString();
				// The entity name starts out equal to the column name.
				dr["实体名称"] = dv[i]["COLUMN_NAME"].ToString();
				dr["字段描述"] = GetDescription(dtColComments,dv[i]["COLUMN_NAME"].ToString());
				dr["主键"] = IsPK(dtPK,dv[i]["COLUMN_NAME"].ToString());
				// Every column starts out selected for query, insert and update.
				dr["查询"] = true;
				dr["插入"] = true;
				dr["更新"] = true;
				dtNew.Rows.Add(dr);
			}

			return dtNew;
		}

		private string GetDescription(DataTable dt,string colName)
		{
			// Falls back to the column name only when no comment row exists; a row whose COMMENTS
			// is null yields "" because DBNull converts to an empty string.
			string desc = colName;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(dt.Rows[i]["COLUMN_NAME"].ToString() == colName)
				{
					desc = dt.Rows[i]["COMMENTS"].ToString();
					break;
				}
			}
			return desc;
		}

		private bool IsPK(DataTable dt,string colName)
		{
			// Each column of a composite primary key finds its own row in dtPK, so every one of
			// them is marked as a key.
			bool bIsPK = false;
			for(int i=0;i<dt.Rows.Count;i++)
			{
				if(dt.Rows[i]["COLUMN_NAME"].ToString() == colName)
				{
					bIsPK = true;
					break;
				}
			}
			return bIsPK;
		}
		/// <summary>
		/// 取数据类型
		/// </summary>
		/// <param name="dv"></param>
		/// <param name="i"></param>
		private string GetDataType(DataView dv,int i)
		{
			string dataType = dv[i]["DATA_TYPE"].ToString();
			if(dataType == "NUMBER")
			{
				// A NUMBER of scale 0 holds integers and maps to int; any other scale, or none as in
				// a plain NUMBER, may hold fractions and maps to double, e.g. NUMBER(10) and
				// NUMBER(10,0) give int, NUMBER and NUMBER(10,2) give double.
				if(dv[i]["DATA_SCALE"].ToString() == "0")
					dataType = "int";
				else
					dataType = "double";
			}
			// Types with no case here, such as FLOAT or TIMESTAMP(6), are returned unchanged,
			// spelled as Oracle reports them.
			switch(dataType)
			{
				case "VARCHAR2":
					dataType = "string";
					break;
				case "NVARCHAR2":
					dataType = "string";
					break;
				case "CHAR":
					dataType = "string";
					break;
				case "int":
					dataType = "int";
					break;
				case "double":
					dataType = "double";
					break;
				case "decimal":
					dataType = "decimal";
					break;
				case "DATE":
					dataType = "DateTime";
					break;
			}
			return dataType;
		}

		#endregion

		#region 取数据
		/// <summary>
		/// 根据SQL取数据表
		/// </summary>
		/// <param name="sql">SQL</param>
		public DataTable GetDataTable(string sql)
		{
			// An empty array makes the parameter loop add nothing.
			return GetDataTable(sql, new OracleParameter[0]);
		}

		/// <summary>
		/// 根据带参数的SQL取数据表
		/// </summary>
		/// <param name="sql">SQL</param>
		/// <param name="parameters">参数</param>
		private DataTable GetDataTable(string sql, OracleParameter[] parameters)
		{
			DataTable dt = new DataTable();
			OracleDataAdapter da = new OracleDataAdapter();
			OracleCommand cmd = new OracleCommand();
			try
			{
				// If OpenConnection throws, Connection is never assigned and stays null, so the
				// finally block skips Close.
				cmd.Connection = OpenConnection();
				cmd.CommandText = sql;
				cmd.CommandType = CommandType.Text;
				foreach(OracleParameter par in parameters)
					cmd.Parameters.Add(par);
				da.SelectCommand = cmd;
				// Fill leaves an already open connection open; the finally block closes it whether
				// or not Fill succeeds.
				da.Fill(dt);
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(cmd.Connection != null)
					cmd.Connection.Close();
				da = null;
				cmd = null;

			}
			return dt;

		}
		#endregion
	}
}
