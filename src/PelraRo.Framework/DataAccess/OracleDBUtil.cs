/*
 * Runs SQL text and stored procedures against Oracle through System.Data.OracleClient, converting
 * the framework's command-type, parameter and isolation-level enums with Converter and reporting
 * every failure through ErrorHandler.ThrowTechError. The m_conn field decides the mode of each
 * call: when it is null a call opens its own connection and closes it in its finally block, and
 * when BeginTransaction has set it, calls reuse that connection and enlist the command in m_trans.
 * The expected order is BeginTransaction, any number of execute or query calls, then Commit or
 * Rollback, which close the connection and clear the field so later calls return to per-call
 * connections. After ExecuteNonQuery and ExecuteScalar, values of non-Input parameters are written
 * back into the caller's ParameterEntity objects. Paged reads either wrap the query in a ROWNUM
 * filter or read rows and skip them in memory.
 */
using System;
using System.Data;
using System.Data.OracleClient;



using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;


namespace PelraRo.Framework.DataAccess
{
    /// <summary>
    /// One instance holds at most one connection and one transaction at a time, and every method
    /// reads and resets the same m_conn field.
    /// </summary>
    internal sealed class OracleDBUtil
        : IDBUtil, ITransaction, IDisposable
    {
        /// <summary>
        /// Non-null outside a running call means BeginTransaction opened it, and the execute
        /// methods treat a non-null value as transaction mode.
        /// </summary>
        private OracleConnection m_conn = null;
        /// <summary>
        /// Set only by BeginTransaction and cleared by Commit and Rollback.
        /// </summary>
        private OracleTransaction m_trans = null;
        /// <summary>
        /// Connection string, also passed as the context of errors raised for connection and
        /// transaction failures.
        /// </summary>
        private string m_connection = string.Empty;
        
        /// <summary>
        /// Lets Dispose(bool) release the connection only once.
        /// </summary>
        private bool disposed = false;

        public OracleDBUtil(string connection)
        {
            m_conn = null;
            m_trans = null;
            m_connection = connection;

            disposed = false;
        }

        /// <summary>
        /// If creating or opening the connection fails, the failure is reported through
        /// ErrorHandler.ThrowTechError with the connection string as context.
        /// </summary>
        private OracleConnection OpenConnection()
        {
            OracleConnection conn = null;
            try
            {
                conn = new OracleConnection(m_connection);
                conn.Open();
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, m_connection, exp);
                ErrorHandler.ThrowTechError(error);
            }
            return conn;
        }

        #region IDBUtil 成员

        public int ExecuteNonQuery(string sql)
        {
            // An empty ParameterEntities makes the full overload's parameter loops run zero times,
            // and the command type defaults to Text.
            ParameterEntities parameters = new ParameterEntities();

            return ExecuteNonQuery(sql, CommandTypeEnum.Text, ref parameters);
        }

        public int ExecuteNonQuery(string sql, CommandTypeEnum cmdType)
        {
            ParameterEntities parameters = new ParameterEntities();

            return ExecuteNonQuery(sql, cmdType, ref parameters);
        }

        public int ExecuteNonQuery(string sql, ref ParameterEntities parameters)
        {
            return ExecuteNonQuery(sql, CommandTypeEnum.Text, ref parameters);
        }

        /// <summary>
        /// Picks the connection mode, builds an OracleParameter for each entity, runs the
        /// statement, copies non-Input values back, and returns the affected row count.
        /// </summary>
        public int ExecuteNonQuery(string sql,
            CommandTypeEnum cmdType,
            ref ParameterEntities parameters)
        {
            int iCount = 0;
            bool isTrans = false;
            OracleCommand cmd = null;
            OracleParameter op = null;

            try
            {
                cmd = new OracleCommand();

                // No held connection means no transaction: a connection is opened for this call
                // only and stored in the field so the finally block can close it.
                if (m_conn == null)
                {
                    isTrans = false;
                    m_conn = this.OpenConnection();

                    cmd.Connection = m_conn;
                }
                else
                {
                    // The held connection came from BeginTransaction, so the statement is attached
                    // to m_trans and becomes part of the pending transaction.
                    isTrans = true;
                    cmd.Connection = m_conn;
                    cmd.Transaction = m_trans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = Converter.GetCommandType(cmdType);

                foreach (ParameterEntity parameter in parameters)
                {
                    op = new OracleParameter();
                    op.ParameterName = parameter.ParameterName;
                    op.Direction = Converter.GetParameterDirection(parameter.ParameterDirection);
                    // Leaving OracleType unset for Default lets the provider infer the type from
                    // Value.
                    if(parameter.ParameterType != DataTypeEnum.Default)
                        op.OracleType = Converter.GetOracleParameterType(parameter.ParameterType);
                    op.Value = parameter.ParameterValue;
                    cmd.Parameters.Add(op);
                }

                iCount = cmd.ExecuteNonQuery();

                // Parameters are read back by name, so an Output parameter filled by a procedure
                // ends up in the same ParameterEntity the caller passed in.
                foreach (ParameterEntity parameter in parameters)
                {
                    if(parameter.ParameterDirection != ParameterDirectionEnum.Input)
                        parameter.ParameterValue = cmd.Parameters[parameter.ParameterName].Value;
                }
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, sql, exp);
                ErrorHandler.ThrowTechError(error);
            }
            finally
            {
                // Only a connection this call opened is closed, and clearing the field keeps the
                // instance out of transaction mode; in transaction mode the connection stays open
                // until Commit or Rollback.
                if (!isTrans && m_conn != null)
                {
                    m_conn.Close();
                    m_conn = null;
                }

                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                op = null;
            }

            return iCount;
        }

        public object ExecuteScalar(string sql)
        {
            ParameterEntities parameters = new ParameterEntities();

            return ExecuteScalar(sql, CommandTypeEnum.Text, ref parameters);
        }

        public object ExecuteScalar(string sql, CommandTypeEnum cmdType)
        {
            ParameterEntities parameters = new ParameterEntities();

            return ExecuteScalar(sql, cmdType, ref parameters);
        }

        public object ExecuteScalar(string sql, ref ParameterEntities parameters)
        {
            return ExecuteScalar(sql, CommandTypeEnum.Text, ref parameters);
        }

        /// <summary>
        /// Same flow as the ExecuteNonQuery overload with the same parameters, but it returns the
        /// scalar result instead of a row count.
        /// </summary>
        public object ExecuteScalar(string sql,
            CommandTypeEnum cmdType,
            ref ParameterEntities parameters)
        {
            object obj = null;
            bool isTrans = false;
            OracleCommand cmd = null;
            OracleParameter op = null;

            try
            {
                cmd = new OracleCommand();

                if (m_conn == null)
                {
                    isTrans = false;
                    m_conn = this.OpenConnection();

                    cmd.Connection = m_conn;
                }
                else
                {
                    isTrans = true;
                    cmd.Connection = m_conn;
                    cmd.Transaction = m_trans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = Converter.GetCommandType(cmdType);

                foreach (ParameterEntity parameter in parameters)
                {
                    op = new OracleParameter();
                    op.ParameterName = parameter.ParameterName;
                    op.Direction = Converter.GetParameterDirection(parameter.ParameterDirection);
                    if (parameter.ParameterType != DataTypeEnum.Default)
                        op.OracleType = Converter.GetOracleParameterType(parameter.ParameterType);
                    op.Value = parameter.ParameterValue;
                    cmd.Parameters.Add(op);
                }

                // ExecuteScalar yields the first column of the first row, or null when the result
                // set is empty.
                obj = cmd.ExecuteScalar();

                foreach (ParameterEntity parameter in parameters)
                {
                    if (parameter.ParameterDirection != ParameterDirectionEnum.Input)
                        parameter.ParameterValue = cmd.Parameters[parameter.ParameterName].Value;
                }
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, sql, exp);
                ErrorHandler.ThrowTechError(error);
            }
            finally
            {
                if (!isTrans && m_conn != null)
                {
                    m_conn.Close();
                    m_conn = null;
                }

                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                op = null;
            }
            return obj;
        }

        public DataTable GetDataTable(string sql)
        {
            return this.GetDataTable(sql, CommandTypeEnum.Text);
        }

        public DataTable GetDataTable(string sql, CommandTypeEnum cmdType)
        {
            ParameterEntities parameters = new ParameterEntities();

            return GetDataTable(sql, cmdType, ref parameters);
        }

        public DataTable GetDataTable(string sql, ref ParameterEntities parameters)
        {
            return GetDataTable(sql, CommandTypeEnum.Text, ref parameters);
        }

        /// <summary>
        /// Shared by the public unpaged and ROWNUM-paged overloads; it sets no Direction and copies
        /// no values back after the query.
        /// </summary>
        private DataTable GetDataTable(string sql, CommandTypeEnum cmdType, ref ParameterEntities parameters)
        {
            bool isTrans = false;
            // Created before the try block, so the caller gets a DataTable object back even when
            // the query returns no rows.
            DataTable table = new DataTable();
            OracleDataAdapter adapter = null;
            OracleCommand cmd = null;

            try
            {
                cmd = new OracleCommand();

                if (m_conn == null)
                {
                    isTrans = false;
                    m_conn = this.OpenConnection();

                    cmd.Connection = m_conn;
                }
                else
                {
                    isTrans = true;
                    cmd.Connection = m_conn;
                    cmd.Transaction = m_trans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = Converter.GetCommandType(cmdType);

                // No Direction is assigned here, so each parameter keeps the OracleParameter
                // default of Input.
                foreach (ParameterEntity parameter in parameters)
                {
                    OracleParameter op = new OracleParameter();
                    op.ParameterName = parameter.ParameterName;
                    if (parameter.ParameterType != DataTypeEnum.Default)
                        op.OracleType = Converter.GetOracleParameterType(parameter.ParameterType);
                    op.Value = parameter.ParameterValue;
                    cmd.Parameters.Add(op);
                }

                adapter = new OracleDataAdapter();
                adapter.SelectCommand = cmd;
                // Fill builds the columns from the result schema and adds every returned row to
                // the table.
                adapter.Fill(table);
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, sql, exp);
                ErrorHandler.ThrowTechError(error);
            }
            finally
            {
                if (!isTrans && m_conn != null)
                {
                    m_conn.Close();
                    m_conn = null;
                }

                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
                if (adapter != null)
                {
                    adapter.Dispose();
                    adapter = null;
                }
            }

            return table;
        }
        //oracle分页
        public DataTable GetDataTable(string sql, int pageIndex, int pageSize)
        {
            // Paged query with no bind parameters.
            ParameterEntities parameters = new ParameterEntities();

            return GetDataTable(sql, ref parameters, pageIndex, pageSize);
        }

        public DataTable GetDataTable(string sql, ref ParameterEntities parameters, int pageIndex, int pageSize)
        {
            // Page numbers start at 1, so rows 1..N of the inner query are skipped before the
            // page. Example: pageIndex 3, pageSize 10 gives lowerBound 20 and upperBound 30,
            // keeping ROWNUM 21 through 30. A pageIndex of 0 or less makes lowerBound negative.
            int lowerBound = pageSize * (pageIndex - 1);
            int upperBound = lowerBound + pageSize;
			// The inner query numbers rows with ROWNUM and caps them at upperBound, and the alias
			// R lets the outer query filter on the lower bound, because Oracle's ROWNUM > n on the
			// same level matches no rows.
			string strSql = @"SELECT * FROM
									(
									SELECT A.*, rownum R
									FROM
										(
											{0}
										) A
									WHERE rownum<={1}
									) B
								 WHERE R>{2}";
            // The caller's SQL is placed inside the wrapper as text, so any bind variable names in
            // it still match the entries in parameters.
            sql = string.Format(strSql, sql, upperBound,lowerBound);
            return this.GetDataTable(sql, CommandTypeEnum.Text, ref parameters);
        }

        /// <summary>
        /// Pages by reading rows with a data reader and skipping them in memory, with no bind
        /// parameters. Example: pageIndex 2, pageSize 10 gives beginRecord 10 and endRecord 19, so
        /// rows 11 through 20 are added and reading stops after row 20.
        /// </summary>
        public DataTable GetDataTable(string sql, CommandTypeEnum cmdType, int pageIndex, int pageSize)
        {
            DataTable table = new DataTable();
            int beginRecord = 0;
            int endRecord = 0;
            int j = 0;
            bool isTrans = false;
            DataRow row = null;
            OracleDataReader reader = null;
            OracleCommand cmd = null;
            try
            {
                beginRecord = pageSize * (pageIndex - 1);
                endRecord = beginRecord + pageSize - 1;
                cmd = new OracleCommand();

                if (m_conn == null)
                {
                    isTrans = false;
                    m_conn = this.OpenConnection();

                    cmd.Connection = m_conn;
                }
                else
                {
                    isTrans = true;
                    cmd.Connection = m_conn;
                    cmd.Transaction = m_trans;
                }

                cmd.CommandText = sql;
                cmd.CommandType = Converter.GetCommandType(cmdType);

                reader = cmd.ExecuteReader();

                // Columns are taken from the reader's schema because the table starts empty and no
                // adapter fills it.
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i));

                while (reader.Read())
                {
                    j++;
                    // j counts rows from 1, so rows up to beginRecord are read and dropped.
                    if (j > beginRecord)
                    {
                        row = table.NewRow();
                        for (int i = 0; i < table.Columns.Count; i++)
                            row[i] = reader.GetValue (i);

                        table.Rows.Add(row);
                    }
                    // Stops after the last row of the page is added, so the rest of the result set
                    // is not fetched.
                    if (j > endRecord)
                    {
                        break;
                    }
                }
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, sql, exp);
                ErrorHandler.ThrowTechError(error);
            }
            finally
            {
                // The reader is closed before the connection that feeds it.
                if (reader != null)
                {
                    reader.Close();
                    reader = null;
                }

                if (!isTrans && m_conn != null)
                {
                    m_conn.Close();
                    m_conn = null;
                }

                if (cmd != null)
                {
                    cmd.Dispose();
                    cmd = null;
                }
            }

            return table;
        }



        /// <summary>
        /// Opens a dedicated connection and stores it in m_conn, which switches every execute and
        /// query method into transaction mode until Commit or Rollback.
        /// </summary>
        public void BeginTransaction(IsolationLevelEnum level)
        {
            if (m_conn == null)
                m_conn = this.OpenConnection();
            else
            {
                // Starting a transaction while a connection is already held is reported as an
                // error instead of opening a second connection.
                Error error = new Error("已打开的连接不能被再次找开！");
                ErrorHandler.ThrowTechError(error);
            }

            try
            {
                m_trans = m_conn.BeginTransaction(Converter.GetIsolationLevel(level));
            }
            catch (Exception exp)
            {
                // The connection opened above is released, so later calls do not take it for a
                // transaction's.
                m_conn.Close();
                m_conn = null;
                Error error = new Error(exp.Message, m_connection, exp);
                ErrorHandler.ThrowTechError(error);
            }
        }

        /// <summary>
        /// The finally block closes and clears the connection even when Commit fails, so the
        /// instance returns to per-call connections. With no pending transaction it only closes the
        /// connection.
        /// </summary>
        public void Commit()
        {
            try
            {
                if (m_trans != null)
                {
                    m_trans.Commit();
                    m_trans = null;
                }
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, m_connection, exp);
                ErrorHandler.ThrowTechError(error);
            }
            finally
            {
                if (m_conn != null)
                {
                    m_conn.Close();
                    m_conn = null;
                }
            }
        }

        /// <summary>
        /// Mirrors Commit: rolls back any pending transaction, then always closes and clears the
        /// held connection.
        /// </summary>
        public void Rollback()
        {
            try
            {
                if (m_trans != null)
                {
                    m_trans.Rollback();
                    m_trans = null;
                }
            }
            catch (Exception exp)
            {
                Error error = new Error(exp.Message, m_connection, exp);
                ErrorHandler.ThrowTechError(error);
            }
            finally
            {
                if (m_conn != null)
                {
                    m_conn.Close();
                    m_conn = null;
                }
            }
        }
        #endregion		
		
		#region IDisposable 成员

        /// <summary>
        /// GC.SuppressFinalize is called after the managed cleanup in Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">true - 释放托管资源及非托管资源
        /// false - 仅释放非托管资源 </param>
        void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Disposes a still-held connection; m_trans is only dropped, and no Commit or
                    // Rollback is called here.
                    if (m_conn != null)
                    {
                        m_conn.Dispose();
                        m_conn = null;
                    }

                    m_trans = null;
                }
            }
            // Set even when disposing is false, so a later Dispose(true) releases nothing.
            disposed = true;
        }		
		#endregion
    }
}
