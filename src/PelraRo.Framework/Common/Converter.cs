/*
 * Translates the framework's own enums, and CLR type names, into System.Data, SqlClient and
 * OracleClient types. Each method is a single switch with a default branch, so an unlisted value
 * falls back to a general choice instead of throwing.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common
{
	/// <summary>
	/// 框架枚举与 System.Data 及各数据库提供者类型之间的转换
	/// </summary>
	internal sealed class Converter
	{
		/// <summary>
		/// 按类型全名（如 "System.Int32"）取得数据类型
		/// </summary>
		public static DataTypeEnum GetDataType(string typeName)
		{
			// Int16 and Int32 both give Integer, so the narrower width is not kept; any name not
			// listed, such as System.Boolean or System.Guid, gives Object.
			switch (typeName)
			{
				case "System.Int16":
				case "System.Int32":
					return DataTypeEnum.Integer;
				case "System.Int64":
					return DataTypeEnum.Long;
				case "System.Single":
					return DataTypeEnum.Float;
				case "System.Double":
					return DataTypeEnum.Double;
				case "System.Decimal":
					return DataTypeEnum.Decimal;
				case "System.String":
					return DataTypeEnum.String;
				case "System.DateTime":
					return DataTypeEnum.DateTime;
				default:
					return DataTypeEnum.Object;
			}
		}

		public static CommandType GetCommandType(CommandTypeEnum cmdType)
		{
			switch (cmdType)
			{
				case CommandTypeEnum.StoredProcedure:
					return CommandType.StoredProcedure;
				case CommandTypeEnum.TableDirect:
					return CommandType.TableDirect;
				// Text and any unlisted value give CommandType.Text.
				default:
					return CommandType.Text;
			}
		}

		public static ParameterDirection GetParameterDirection(ParameterDirectionEnum direction)
		{
			switch (direction)
			{
				case ParameterDirectionEnum.InputOutput:
					return ParameterDirection.InputOutput;
				case ParameterDirectionEnum.Output:
					return ParameterDirection.Output;
				case ParameterDirectionEnum.ReturnValue:
					return ParameterDirection.ReturnValue;
				// Input and any unlisted value give Input.
				default:
					return ParameterDirection.Input;
			}
		}

		public static IsolationLevel GetIsolationLevel(IsolationLevelEnum level)
		{
			switch (level)
			{
				case IsolationLevelEnum.Chaos:
					return IsolationLevel.Chaos;
				case IsolationLevelEnum.ReadCommitted:
					return IsolationLevel.ReadCommitted;
				case IsolationLevelEnum.ReadUncommitted:
					return IsolationLevel.ReadUncommitted;
				case IsolationLevelEnum.RepeatableRead:
					return IsolationLevel.RepeatableRead;
				case IsolationLevelEnum.Serializable:
					return IsolationLevel.Serializable;
				case IsolationLevelEnum.Unspecified:
					return IsolationLevel.Unspecified;
				// An unlisted value gives ReadCommitted, not Unspecified.
				default:
					return IsolationLevel.ReadCommitted;
			}
		}

		public static SqlDbType GetSqlDbParameterType(DataTypeEnum type)
		{
			switch (type)
			{
				case DataTypeEnum.Integer:
					return SqlDbType.Int;
				case DataTypeEnum.Long:
					return SqlDbType.BigInt;
				case DataTypeEnum.Float:
					// Float is single precision, so it maps to SQL Server real; Double maps to
					// float, which there is double precision.
					return SqlDbType.Real;
				case DataTypeEnum.Double:
					return SqlDbType.Float;
				case DataTypeEnum.Decimal:
					return SqlDbType.Decimal;
				case DataTypeEnum.DateTime:
					return SqlDbType.DateTime;
				// Object gives sql_variant; String and any unlisted type fall through to NVarChar.
				case DataTypeEnum.Object:
					return SqlDbType.Variant;
				default:
					return SqlDbType.NVarChar;
			}
		}

		public static OracleType GetOracleParameterType(DataTypeEnum type)
		{
			switch (type)
			{
				case DataTypeEnum.Integer:
					return OracleType.Int32;
				case DataTypeEnum.Long:
				// Long and Decimal share Oracle NUMBER; Object maps to Blob, and String or any
				// unlisted type to VarChar.
				case DataTypeEnum.Decimal:
					return OracleType.Number;
				case DataTypeEnum.Float:
					return OracleType.Float;
				case DataTypeEnum.Double:
					return OracleType.Double;
				case DataTypeEnum.DateTime:
					return OracleType.DateTime;
				case DataTypeEnum.Object:
					return OracleType.Blob;
				default:
					return OracleType.VarChar;
			}
		}
	}
}
