/*
 * Reads SQL Server catalog tables to list the tables and views of a database and to describe a
 * table's columns as rows that map each column to a .NET type name for code generation. The four
 * connection properties are read afresh by GetConnectionString every time GetDataTable runs a
 * query, so they must be set before GetTables or GetColumns is called. Every query opens its own
 * connection through OpenConnection, fills a DataTable and closes the connection. GetTables and
 * GetColumns then copy the raw results into new tables with fixed column names.
 */
using System;
using System.Data;

namespace PelraRo.CodeBuilder
{
	/// <summary>
	/// SQL Server数据库的访问
	/// </summary>
	public class SQLServerDBUtil : IDBUtil
	{
		/// <summary>
		/// Backing fields for the connection properties; a change takes effect on the next query,
		/// because no connection is kept between calls.
		/// </summary>
		private string m_server;
		
		/// <summary>
		/// 数据库所在服务器名
		/// </summary>
		public string Server
		{
			get { return m_server;} 
			set { m_server = value;}
		}
		
		private string m_database;
		
		/// <summary>
		/// 数据库名
		/// </summary>
		public string DataBaseName
		{
			get { return m_database;} 
			set { m_database = value;}
		}
		
		private string m_userName;

		/// <summary>
		/// 数据库验证用户名
		/// </summary>
		public string UserName
		{
			get { return m_userName;} 
			set { m_userName = value;}
		}
		
		private string m_password;

		/// <summary>
		/// 数据库验证密码
		/// </summary>
		public string Password
		{
			get { return m_password;} 
			set { m_password = value;}
		}

		/// <summary>
		/// 获取数据库连接字符串
		/// </summary>
		/// <returns></returns>
		private string GetConnectionString()
		{
			// Builds "server=...;database=...;uid=...;pwd=...;" from the properties, e.g.
			// "server=srv;database=db;uid=u;pwd=p;"; a null property yields an empty value such as
			// "pwd=;".
			string connectionString="";
			connectionString=connectionString+"server="+Server+";";
			connectionString=connectionString+"database="+DataBaseName+";";
			connectionString=connectionString+"uid="+UserName+";";
			connectionString=connectionString+"pwd="+Password+";";
		
			return connectionString;
		}
		/// <summary>
		/// 创建一个SQLConnection对象
		/// </summary>
		/// <returns></returns>
		private System.Data.SqlClient.SqlConnection OpenConnection()
		{
			System.Data.SqlClient.SqlConnection conn;
			try
			{
				// A new connection is made and opened on every call; the caller owns it and must
				// close it, as GetDataTable does in its finally block.
				conn=new System.Data.SqlClient.SqlConnection();				
				conn.ConnectionString=GetConnectionString();
				if(conn.State!=ConnectionState.Open)
					conn.Open();
			}
			catch (Exception e)
			{
				conn=null;
				throw e;
			}
			return conn;
		}

		public DataTable GetTables()
		{
			//获取表名
			string sql="select name from sysobjects where xtype='U'";
			// Two separate queries, each on its own connection: user tables (xtype 'U') first,
			// then views (xtype 'V').
			DataTable dt=GetDataTable(sql);

			//获取视图名
			sql="select name from sysobjects where xtype='V'";
			
			DataTable dtView=GetDataTable(sql);


			// The result lists all tables before all views, each row tagged "TABLE" or "VIEW",
			// with "desc" always an empty string.
			DataTable dtTable=new DataTable();
			dtTable.Columns.Add("table_name",typeof(string));
			dtTable.Columns.Add("table_type",typeof(string));
			dtTable.Columns.Add("desc", typeof(string));
			DataRow newRow;
			foreach(DataRow row in dt.Rows)
			{
				//添加一个表名
				newRow=dtTable.NewRow();
				newRow["table_name"]=row["name"].ToString();
				newRow["table_type"]="TABLE";
				newRow["desc"]="";
				dtTable.Rows.Add(newRow);
			}
			foreach(DataRow row in dtView.Rows)
			{
				//添加一个视图名
				newRow=dtTable.NewRow();
				newRow["table_name"]=row["name"].ToString();
				newRow["table_type"]="VIEW";
				newRow["desc"]="";
				dtTable.Rows.Add(newRow);
			}
			return dtTable;
		}

		public DataTable GetTable(string tableName)
		{
			return null;
		}

		/// <summary>
		/// Returns one row per column of the object named in '{0}', ordered by column position,
		/// with 'pk' as 'true' or 'false' depending on whether the column belongs to an index of a
		/// PK object, and 'scale' defaulting to 0.
		/// </summary>
		private const string GET_TABLE_COMMAND="\r\n\t\t\t\t\t\t\tSELECT \r\n\t\t\t\t\t\t\t(case when a.colorder=1 then d.name else '' end) 'table_name',\r\n\t\t\t\t\t\t\ta.colorder N'字段序号',\r\n\t\t\t\t\t\t\ta.name 'field_name',\r\n\t\t\t\t\t\t\t(case when COLUMNPROPERTY( a.id,a.name,'IsIdentity')=1 then '√'else '' end) N'标识',\r\n\t\t\t\t\t\t\t(case when (SELECT count(*)\r\n\t\t\t\t\t\t\tFROM sysobjects\r\n\t\t\t\t\t\t\tWHERE (name in\r\n\t\t\t\t\t\t\t\t\t(SELECT name\r\n\t\t\t\t\t\t\t\t\tFROM sysindexes\r\n\t\t\t\t\t\t\t\t\tWHERE (id = a.id) AND (indid in\r\n\t\t\t\t\t\t\t\t\t\t\t\t(SELECT indid\r\n\t\t\t\t\t\t\t\t\t\t\tFROM sysindexkeys\r\n\t\t\t\t\t\t\t\t\t\t\tWHERE (id = a.id) AND (colid in\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\t(SELECT colid\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\tFROM syscolumns\r\n\t\t\t\t\t\t\t\t\t\t\t\t\t\tWHERE (id = a.id) AND (name = a.name))))))) AND\r\n\t\t\t\t\t\t\t\t\t(xtype = 'PK'))>0 then 'true' else 'false' end) 'pk',\r\n\t\t\t\t\t\t\tb.name 'field_type',\r\n\t\t\t\t\t\t\ta.length N'占用字节数',\r\n\t\t\t\t\t\t\tCOLUMNPROPERTY(a.id,a.name,'PRECISION') as 'length',\r\n\t\t\t\t\t\t\tisnull(COLUMNPROPERTY(a.id,a.name,'Scale'),0) as 'scale',\r\n\t\t\t\t\t\t\t(case when a.isnullable=1 then '√'else '' end) N'允许空',\r\n\t\t\t\t\t\t\tisnull(e.text,'') N'默认值',\r\n\t\t\t\t\t\t\tisnull(g.[value],'') AS N'desc'\r\n\t\t\t\t\t\t\t--into ##tx\r\n\r\n\t\t\t\t\t\t\tFROM  syscolumns  a left join systypes b \r\n\t\t\t\t\t\t\ton  a.xtype=b.xusertype\r\n\t\t\t\t\t\t\tinner join sysobjects d \r\n\t\t\t\t\t\t\ton a.id=d.id and d.name<>'dtproperties'\r\n\t\t\t\t\t\t\tleft join syscomments e\r\n\t\t\t\t\t\t\ton a.cdefault=e.id\r\n\t\t\t\t\t\t\tleft join sysproperties g\r\n\t\t\t\t\t\t\ton a.id=g.id AND a.colid = g.smallid  \r\n\t\t\t\t\t\t\twhere d.name='{0}'\r\n\t\t\t\t\t\t\torder by object_name(a.id),a.colorder";
		public DataTable GetColumns(string tableName)
		{
			string strSql=GET_TABLE_COMMAND;
			// Single quotes are doubled before the name goes into the quoted literal, so O'Brien
			// becomes O''Brien; a null name is formatted as an empty string, matches no object and
			// gives a table with the eight columns but no rows.
			strSql=string.Format(strSql,tableName==null?null:tableName.Replace("'","''"));

			DataTable dt=this.GetDataTable(strSql);
			DataView dv=dt.DefaultView;
			DataTable newDataTable=new DataTable();
			
			newDataTable.Columns.Add("字段类型",typeof(string));
			newDataTable.Columns.Add("字段名称",typeof(string));
			newDataTable.Columns.Add("实体名称",typeof(string));
			newDataTable.Columns.Add("字段描述",typeof(string));
			// The key column is typed bool; the three flags after it are set to true for every
			// column.
			newDataTable.Columns.Add("主键",typeof(bool));
			newDataTable.Columns.Add("查询",typeof(bool));
			newDataTable.Columns.Add("插入",typeof(bool));
			newDataTable.Columns.Add("更新",typeof(bool));
			//数据行
			DataRow row;
			for(int i=0;i<dv.Count;i++)
			{
				row=newDataTable.NewRow();
				row["字段类型"]=GetDataType(dv,i);
				row["字段名称"]=dv[i]["field_name"].ToString();
				row["实体名称"]=dv[i]["field_name"].ToString();
				row["字段描述"]=dv[i]["desc"].ToString();
				// Any value other than "false" counts as a key, so "true" gives true.
				row["主键"]=dv[i]["pk"].ToString()=="false"?false:true;
				row["查询"]=true;
				row["插入"]=true;
				row["更新"]=true;
				newDataTable.Rows.Add(row);
			}
			return newDataTable;
		}

		/// <summary>
		/// Returns the C# type name for row i of the column query; a type matching no case is
		/// returned unchanged but upper-cased, e.g. "uniqueidentifier" becomes "UNIQUEIDENTIFIER".
		/// </summary>
		private string GetDataType(System.Data.DataView dv,int i)
		{
			//SQLSERVER数据类型映射到.net数据类型
			//底层类型
			string type=dv[i]["field_type"].ToString().ToUpper();
			// Any nonzero scale, but a datetime's, maps to double before the switch. For example,
			// numeric(10,2) has scale 2 and becomes double, while numeric(10,0) becomes decimal.
			if(dv[i]["scale"].ToString()!="0" && type!="DATETIME")
				type="double";
			// Cases are matched against the upper-cased name, except "double", which is what the
			// scale check above may set; e.g. money with scale 4 becomes double before the switch.
			switch(type)
			{
				case "VARCHAR":
					type="string";
					break;
				case "VARCHAR2":
					type="string";
					break;
				case "NVARCHAR":
					type="string";
					break;
				case "NCHAR":
					type="string";
					break;
				case "NVARCHAR2":
					type="string";
					break;
				case "CHAR":
					type="string";
					break;
				case "NTEXT":
					type="string";
					break;
				case "TEXT":
					type="string";
					break;
				case "IMAGE":
					type="object";
					break;
				case "TINYINT":
					type="int";
					break;
				case "SMALLINT":
					type="int";
					break;
				case "INT":
					type="int";
					break;
				case "BIGINT":
					type="long";
					break;
				case "int":
					type="int";
					break;
				case "double":
					type="double";
					break;
				case "DECIMAL":
					type="decimal";
					break;
				case "NUMERIC":
					type="decimal";
					break;
				case "DATE":
					type="DateTime";
					break;
				case "DATETIME":
					type="DateTime";
					break;
			}
			return type;
		}
		/// <summary>
		/// 根据SQL返回数据表
		/// </summary>
		/// <param name="sql"></param>
		/// <returns></returns>
		public DataTable GetDataTable(string sql)
		{
			// Fill creates the result's columns from the query's schema, so callers look columns
			// up by the names the SQL selects.
			DataTable returnValue=new DataTable();
			System.Data.SqlClient.SqlDataAdapter adp=new System.Data.SqlClient.SqlDataAdapter();
			System.Data.SqlClient.SqlCommand cmd=new System.Data.SqlClient.SqlCommand();
			try
			{
				// If opening fails, no connection is assigned, Fill is never reached and the
				// exception propagates to the caller.
				cmd.Connection=OpenConnection();
				cmd.CommandText=sql;
				cmd.CommandType=CommandType.Text;
				adp.SelectCommand=cmd;
				adp.Fill(returnValue);
			}
			catch(Exception e)
			{
				throw e;
			}
			finally
			{
				// Closed even when Fill throws, so connections do not pile up.
				if(cmd.Connection!=null)
					cmd.Connection.Close();
				adp=null;
				cmd=null;
			}
			return returnValue;
		}
	}
}
