/*
 * Runs SQL Server commands and queries and can group them into one transaction, with the m_conn
 * field deciding the mode for each call. When m_conn is null, each ExecuteNonQuery, ExecuteScalar
 * or GetDataTable call opens its own connection through OpenConnection and closes it in its
 * finally block. After BeginTransaction has set m_conn and m_trans, calls enlist in that
 * transaction and leave the connection open until Commit or Rollback closes it and resets both
 * fields. Caught exceptions are wrapped in an Error, with the SQL text or the connection string as
 * context, and passed to ErrorHandler.ThrowTechError. Paged reads skip the leading rows on the
 * client side, reading through the result from its first row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;

namespace PelraRo.Framework.DataAccess {
	#region 类体

	/// <summary> 
	/// SqlServer 实体处理类
	/// </summary>
	internal sealed class SqlServerDBUtil : IDBUtil, ITransaction, IDisposable {
		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		public SqlServerDBUtil(string connection) {
			// Only the connection string is kept here; no connection is opened until a command
			// runs or BeginTransaction is called.
			m_conn = null;
			m_trans = null;
			m_connection = connection;
			disposed = false;
		}
		#endregion

		#region Private Methods 私有方法
		/// <summary>
		/// 打开并返回连接
		/// </summary>
		/// <returns>SqlConnection</returns>
		private SqlConnection OpenConnection() {
			SqlConnection sqlCon = null;
			try {
				// A fresh connection is built from m_connection on every call, so connections
				// opened here are never shared between calls unless BeginTransaction keeps one in
				// m_conn.
				sqlCon = new SqlConnection(m_connection);
				sqlCon.Open();

			} catch(Exception e) {
				// Unlike the command methods, this Error gets the connection string as its second
				// argument in place of SQL text.
				Error err = new Error(e.Message, m_connection,e);
				ErrorHandler.ThrowTechError(err);
			}

			return sqlCon;
		}
		#endregion

		#region 接口方法

		#region 执行ExecuteNonQuery方法操作数据（Insert、Delete、Update）
		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <returns>影响行数</returns>
		public int ExecuteNonQuery(string sql) {
			ParameterEntities parameters = new ParameterEntities();
			// An empty parameter collection lets the full overload run its parameter loops with
			// nothing to add or copy back.
			return ExecuteNonQuery(sql, CommandTypeEnum.Text, ref parameters);
		}

		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <param name="cmdType">命令类型</param>
		/// <returns>影响行数</returns>
		public int ExecuteNonQuery(string sql,CommandTypeEnum cmdType) {
			ParameterEntities parameters = new ParameterEntities();
			return ExecuteNonQuery(sql, cmdType, ref parameters);
		}

		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作,命令参数
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <param name="parameters">命令参数</param>
		/// <returns>影响行数</returns>
		public int ExecuteNonQuery(string sql,ref ParameterEntities parameters) {
			return ExecuteNonQuery(sql, CommandTypeEnum.Text, ref parameters);
		}

		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作,命令参数
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <param name="cmdType">命令类型</param>
		/// <param name="parameters">命令参数</param>
		/// <returns>影响行数</returns>
		public int ExecuteNonQuery(string sql,CommandTypeEnum cmdType,ref ParameterEntities parameters) {
			int answer = 0;
			bool isTransaction = false;
			SqlCommand sqlCmd = null;
			SqlParameter sqlPara = null;
			try {
				sqlCmd = new SqlCommand();
				// A null m_conn means no transaction is open, so this call owns the connection and
				// must close it; otherwise the connection and m_trans belong to the transaction
				// and stay open afterwards.
				if(m_conn == null) {
					isTransaction = false;
					m_conn = OpenConnection();
					sqlCmd.Connection = m_conn;
				} else {
					isTransaction = true;
					sqlCmd.Connection = m_conn;
					sqlCmd.Transaction = m_trans;
				}
				sqlCmd.CommandText = sql;
				sqlCmd.CommandType = Converter.GetCommandType(cmdType);
				foreach(ParameterEntity para in parameters) {
					sqlPara = new SqlParameter();
					sqlPara.ParameterName = para.ParameterName;
					sqlPara.Direction = Converter.GetParameterDirection(para.ParameterDirection);
					// With DataTypeEnum.Default the SqlDbType is left unset, so SqlClient infers
					// it from the value.
					if(para.ParameterType != DataTypeEnum.Default)
						sqlPara.SqlDbType = Converter.GetSqlDbParameterType(para.ParameterType);
					sqlPara.Value = para.ParameterValue;
					sqlCmd.Parameters.Add(sqlPara);
				}
				answer = sqlCmd.ExecuteNonQuery();
				// Values of output, input-output and return parameters are only filled in after
				// execution, so they are copied back into the caller's entities by name; this is
				// why the parameters are passed by ref.
				foreach (ParameterEntity para in parameters)
					if(para.ParameterDirection != ParameterDirectionEnum.Input)
						para.ParameterValue = sqlCmd.Parameters[para.ParameterName].Value;
			} catch(Exception e) {
				Error err = new Error(e.Message, sql,e);
				ErrorHandler.ThrowTechError(err);
			} finally {
				// In transaction mode the connection must stay open for the next command and for
				// Commit or Rollback, so only a connection opened by this call is closed.
				if(!isTransaction) {
					if(m_conn != null) {
						m_conn.Close();
						m_conn = null;
					}
				}
				if(sqlCmd != null) {
					sqlCmd.Dispose();
					sqlCmd = null;
				}
				sqlPara = null;
			}

			return answer;
		}
		#endregion

		#region 执行ExecuteScalar方法操作数据（Insert、Delete、Update）
		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <returns>首行首列的值</returns>
		public object ExecuteScalar(string sql) {
			ParameterEntities parameters = new ParameterEntities();
			return ExecuteScalar(sql, CommandTypeEnum.Text, ref parameters);
		}

		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <param name="cmdType">命令类型</param>
		/// <returns>首行首列的值</returns>
		public object ExecuteScalar(string sql,CommandTypeEnum cmdType) {
			ParameterEntities parameters = new ParameterEntities();
			return ExecuteScalar(sql, cmdType, ref parameters);
		}

		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作,命令参数
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <param name="parameters">命令参数</param>
		/// <returns>首行首列的值</returns>
		public object ExecuteScalar(string sql,ref ParameterEntities parameters) {
			return ExecuteScalar(sql, CommandTypeEnum.Text, ref parameters);
		}

		/// <summary>
		/// 执行指定连接字符串,命令字符串的Insert、Delete、Update操作,命令参数
		/// </summary>
		/// <param name="sql">命令字符串</param>
		/// <param name="cmdType">命令类型</param>
		/// <param name="parameters">命令参数</param>
		/// <returns>首行首列的值</returns>
		public object ExecuteScalar(string sql,CommandTypeEnum cmdType,ref ParameterEntities parameters) {
			bool isTransaction = false;
			object answer = null;
			SqlCommand sqlCmd = null;
			SqlParameter sqlPara = null;
			try {
				sqlCmd = new SqlCommand();
				if(m_conn == null) {
					isTransaction = false;
					m_conn = OpenConnection();
					sqlCmd.Connection = m_conn;
				} else {
					isTransaction = true;
					sqlCmd.Connection = m_conn;
					sqlCmd.Transaction = m_trans;
				}
				sqlCmd.CommandText = sql;
				sqlCmd.CommandType = Converter.GetCommandType(cmdType);
				foreach(ParameterEntity para in parameters) {
					sqlPara = new SqlParameter();
					sqlPara.ParameterName = para.ParameterName;
					sqlPara.Direction = Converter.GetParameterDirection(para.ParameterDirection);
					if(para.ParameterType != DataTypeEnum.Default)
						sqlPara.SqlDbType = Converter.GetSqlDbParameterType(para.ParameterType);
					sqlPara.Value = para.ParameterValue;
					sqlCmd.Parameters.Add(sqlPara);
				}
				// ExecuteScalar returns the first column of the first row; setup, parameter
				// copy-back and connection handling match ExecuteNonQuery.
				answer = sqlCmd.ExecuteScalar();
				foreach (ParameterEntity para in parameters)
					if(para.ParameterDirection != ParameterDirectionEnum.Input)
						para.ParameterValue = sqlCmd.Parameters[para.ParameterName].Value;
			} catch(Exception e) {
				Error err = new Error(e.Message, sql,e);
				ErrorHandler.ThrowTechError(err);
			} finally {
				// As in ExecuteNonQuery, only a connection opened for this one call is closed
				// here.
				if(!isTransaction) {
					if(m_conn != null) {
						m_conn.Close();
						m_conn = null;
					}
				}
				if(sqlCmd != null) {
					sqlCmd.Dispose();
					sqlCmd = null;
				}
				sqlPara = null;
			}

			return answer;
		}
		#endregion

		#region 取数据
		/// <summary>
		/// 取当前SQL的数据集
		/// </summary>
		public DataTable GetDataTable(string sql) {
			return GetDataTable(sql, CommandTypeEnum.Text);
		}

		/// <summary>
		/// 取当前SQL的数据集
		/// </summary>
		public DataTable GetDataTable(string sql,CommandTypeEnum cmdType) {
			ParameterEntities parameters = new ParameterEntities();
			return GetDataTable(sql, cmdType, ref parameters);
		}

		/// <summary>
		/// 取当前SQL的数据集,命令参数
		/// </summary>
		public DataTable GetDataTable(string sql,ref ParameterEntities parameters) {
			return GetDataTable(sql, CommandTypeEnum.Text, ref parameters);
		}

		/// <summary>
		/// Reachable only through the public overloads; its parameters go through AddParameters, so
		/// nothing is copied back after the fill.
		/// </summary>
		private DataTable GetDataTable(string sql,CommandTypeEnum cmdType,ref ParameterEntities parameters) {
			bool isTransaction = false;
			DataTable tableAnswer = new DataTable();
			SqlDataAdapter adapter = null;
			SqlCommand sqlCmd = null;
			try {
				sqlCmd = new SqlCommand();
				if(m_conn == null) {
					isTransaction = false;
					m_conn = OpenConnection();
					sqlCmd.Connection = m_conn;
				} else {
					isTransaction = true;
					sqlCmd.Connection = m_conn;
					sqlCmd.Transaction = m_trans;
				}
				sqlCmd.CommandText = sql;
				sqlCmd.CommandType = Converter.GetCommandType(cmdType);
				AddParameters(sqlCmd, parameters);
				adapter = new SqlDataAdapter();
				adapter.SelectCommand = sqlCmd;
				// The adapter fills the table through the already open connection and, inside a
				// transaction, through m_trans as set on the command.
				adapter.Fill(tableAnswer);
			} catch(Exception e) {
				Error err = new Error(e.Message,sql,e);
				ErrorHandler.ThrowTechError(err);
			} finally {
				// Same ownership rule as the other command methods: a transaction's connection is
				// left open.
				if(!isTransaction) {
					if(m_conn != null) {
						m_conn.Close();
						m_conn = null;
					}
				}
				if(sqlCmd != null) {
					sqlCmd.Dispose();
					sqlCmd = null;
				}
				if(adapter != null) {
					adapter.Dispose();
					adapter = null;
				}
			}
			return tableAnswer;
		}
		#endregion

		#region 分页取数据
		/// <summary>
		/// 取当前SQL的数据集
		/// </summary>
		public DataTable GetDataTable(string sql,Int32 pageIndex,Int32 pageSize) {
			return GetDataTable(sql, CommandTypeEnum.Text, pageIndex, pageSize);
		}

		/// <summary>
		/// 取当前SQL的数据集
		/// </summary>
		public DataTable GetDataTable(string sql,CommandTypeEnum cmdType,Int32 pageIndex,Int32 pageSize) {
			ParameterEntities parameters = new ParameterEntities();
			return GetDataTable(sql, cmdType, ref parameters, pageIndex, pageSize);
		}

		/// <summary>
		/// 取当前SQL的数据集,命令参数
		/// </summary>
		public DataTable GetDataTable(string sql,ref ParameterEntities parameters,Int32 pageIndex,Int32 pageSize) {
			return GetDataTable(sql, CommandTypeEnum.Text, ref parameters, pageIndex, pageSize);
		}

		/// <summary>
		/// Paged variant: it reads rows with a data reader and keeps one page of them, leaving the
		/// SQL itself unchanged.
		/// </summary>
		private DataTable GetDataTable(string sql,CommandTypeEnum cmdType,ref ParameterEntities parameters,Int32 pageIndex,Int32 pageSize) {
			System.Data.DataTable tableAnswer = new System.Data.DataTable();
			int startRow = 0;
			int endRow = 0;
			int rowCount = 0;
			bool isTransaction = false;
			System.Data.DataRow row = null;
			SqlDataReader sqlReader = null;
			SqlCommand sqlCmd = null;
			try {
				// pageIndex counts from 1; for pageIndex 3 and pageSize 10, startRow is 20 and
				// endRow is 29.
				startRow = pageSize *(pageIndex -1);
				endRow = startRow + pageSize - 1;
				sqlCmd = new SqlCommand();
				if(m_conn == null) {
					isTransaction = false;
					m_conn = OpenConnection();
					sqlCmd.Connection = m_conn;
				} else {
					isTransaction = true;
					sqlCmd.Connection = m_conn;
					sqlCmd.Transaction = m_trans;
				}
				sqlCmd.CommandText = sql;
				sqlCmd.CommandType = Converter.GetCommandType(cmdType);
				AddParameters(sqlCmd, parameters);
				sqlReader = sqlCmd.ExecuteReader();
				// Columns are taken from the reader's schema, so a page past the end of the
				// results still comes back with its columns and no rows.
				for(int i=0;i<sqlReader.FieldCount;i++)
					tableAnswer.Columns.Add(sqlReader.GetName(i),sqlReader.GetFieldType(i));
				while(sqlReader.Read()) {
					rowCount++;
					// rowCount is 1-based, so with startRow 20 the rows counted 21 to 30 are kept.
					if(rowCount > startRow) {
						row = tableAnswer.NewRow();
						for(int i=0;i<tableAnswer.Columns.Count;i++)
							row[i] = sqlReader.GetValue(i);
						tableAnswer.Rows.Add(row);
					}
					// The check comes after the add, so the row counted 30 (greater than endRow
					// 29) is kept before the loop stops, giving exactly pageSize rows.
					if(rowCount > endRow) {
						break;
					}
				}
			} catch(Exception e) {
				Error err = new Error(e.Message, sql,e);
				ErrorHandler.ThrowTechError(err);
			} finally {
				// The reader is closed before the connection; in a transaction the connection
				// stays open, and the next command on it can only run once this reader is closed.
				if(sqlReader != null) {
					sqlReader.Close();
					sqlReader = null;
				}
				if(!isTransaction) {
					if(m_conn != null) {
						m_conn.Close();
						m_conn = null;
					}
				}
				if(sqlCmd != null) {
					sqlCmd.Dispose();
					sqlCmd = null;
				}
			}

			return tableAnswer;
		}
		#endregion

		#endregion

		/// <summary>
		/// 把输入参数加到命令中
		/// </summary>
		private static void AddParameters(SqlCommand sqlCmd, ParameterEntities parameters) {
			// Unlike the inline loops in ExecuteNonQuery and ExecuteScalar, no Direction is set,
			// so every parameter keeps SqlParameter's default input direction.
			foreach(ParameterEntity para in parameters) {
				SqlParameter sqlPara = new SqlParameter();
				sqlPara.ParameterName = para.ParameterName;
				if(para.ParameterType != DataTypeEnum.Default)
					sqlPara.SqlDbType = Converter.GetSqlDbParameterType(para.ParameterType);
				sqlPara.Value = para.ParameterValue;
				sqlCmd.Parameters.Add(sqlPara);
			}
		}

		#region 事务处理
		/// <summary>
		/// 启动事务
		/// </summary>
		public void BeginTransaction(IsolationLevelEnum level) {
			// The connection opened here is stored in m_conn, which switches later command calls
			// into transaction mode; a connection already held in m_conn is refused through
			// ThrowTechError.
			if(m_conn == null) {
				m_conn = OpenConnection();
			} else {
				Error err = new Error("已打开的连接不能被再次找开！");
				ErrorHandler.ThrowTechError(err);
			}
			try {
				// The IsolationLevelEnum value is mapped to ADO.NET's IsolationLevel by Converter.
				m_trans = m_conn.BeginTransaction(Converter.GetIsolationLevel(level));
			} catch(Exception e) {
				// The connection opened above is released, so later calls do not take it for a
				// transaction's.
				m_conn.Close();
				// m_conn must be null again, or later calls would treat this connection as one
				// held by a transaction.
				m_conn = null;
				Error err = new Error(e.Message,m_connection,e);
				ErrorHandler.ThrowTechError(err);
			}
		}

		/// <summary>
		/// 提交事务
		/// </summary>
		public void Commit() {
			try {
				// If no transaction was started, nothing is committed, but the finally block still
				// closes any connection.
				if(m_trans != null) {
					m_trans.Commit();
					m_trans = null;
				}
			} catch(Exception e) {
				Error err = new Error(e.Message, m_connection,e);
				ErrorHandler.ThrowTechError(err);
			} finally {
				// The connection is closed whether or not Commit succeeded, which returns the
				// object to per-call connection mode; m_trans is reset only after a successful
				// commit.
				if(m_conn != null) {
					m_conn.Close();
					m_conn = null;
				}
			}
		}

		/// <summary>
		/// 事务回滚
		/// </summary>
		public void Rollback() {
			try {
				// Rollback mirrors Commit: it undoes the open transaction, if any, then closes the
				// connection in finally.
				if(m_trans != null) {
					m_trans.Rollback();
					m_trans = null;
				}
			} catch(Exception e) {
				Error err = new Error(e.Message, m_connection,e);
				ErrorHandler.ThrowTechError(err);
			} finally {
				if(m_conn != null) {
					m_conn.Close();
					m_conn = null;
				}
			}
		}
		#endregion

		#region IDisposableMust 成员

		/// <summary>
		/// 释放对象
		/// </summary>
		public void Dispose() {
			Dispose(true);
			// No finalizer is shown for this class, so this call only matters to derived
			// finalization rules of the runtime.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// 释放对象
		/// </summary>
		/// <param name="disposing">释放非托管资源 返回 false，释放托管资源、非托管资源返回true</param>
		private void Dispose(bool disposing) {
			// The disposed flag makes repeated Dispose calls do nothing after the first.
			if (!(this.disposed)) {
				if (disposing) {
					if(m_conn != null) {
						// Disposing the connection also ends any transaction still open on it;
						// m_trans is dropped below without Commit or Rollback being called.
						m_conn.Dispose();
						m_conn = null;
					}
					m_trans = null;
				}
			}
			disposed = true;
		}
		#endregion

		#region Private Elements 私有成员变量
		/// <summary> 连接 </summary>
		private SqlConnection m_conn = null;
		/// <summary> 事务 </summary>
		private SqlTransaction m_trans = null;
		/// <summary> 数据库连接串 </summary>
		private string m_connection = string.Empty;
		/// <summary> 释放对象变量 </summary>
		private bool disposed = false;
		#endregion
	}

	#endregion
}
