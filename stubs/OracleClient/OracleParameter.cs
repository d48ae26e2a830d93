// Stand-in for System.Data.OracleClient.OracleParameter, see OracleConnection.cs.
// Hands on to MySqlConnector's MySqlParameter; a name given as ":name" or "name" becomes "@name".
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 参数（替身）
	/// </summary>
	public sealed class OracleParameter
	{
		internal readonly MySqlParameter Inner = new MySqlParameter();
		private string m_parameterName = string.Empty;
		private OracleType m_oracleType = OracleType.VarChar;

		public OracleParameter()
		{
		}

		public OracleParameter(string name, OracleType oracleType)
		{
			ParameterName = name;
			OracleType = oracleType;
		}

		public string ParameterName
		{
			get { return m_parameterName; }
			set
			{
				m_parameterName = value ?? string.Empty;
				// The MySqlCommand underneath binds "@name", so the inner name drops any leading
				// ':' or '@' and gets one '@': ":ORGAN_ID" and "ORGAN_ID" both become "@ORGAN_ID",
				// while ParameterName keeps the text as given, as in System.Data.OracleClient.
				Inner.ParameterName = "@" + BareName(m_parameterName);
			}
		}

		public ParameterDirection Direction
		{
			get { return Inner.Direction; }
			set { Inner.Direction = value; }
		}

		public OracleType OracleType
		{
			get { return m_oracleType; }
			set
			{
				m_oracleType = value;
				Inner.MySqlDbType = ToMySqlDbType(value);
			}
		}

		public object Value
		{
			get { return Inner.Value; }
			set { Inner.Value = value; }
		}

		/// <summary>
		/// 去掉参数名前的 ":"（或 "@"）
		/// </summary>
		internal static string BareName(string name)
		{
			// TrimStart removes every leading ':' and '@', so "::@x" gives "x".
			return name.TrimStart(':', '@');
		}

		private static MySqlDbType ToMySqlDbType(OracleType oracleType)
		{
			switch (oracleType)
			{
				case OracleType.Blob:
					return MySqlDbType.LongBlob;
				case OracleType.DateTime:
					return MySqlDbType.DateTime;
				case OracleType.Double:
					return MySqlDbType.Double;
				case OracleType.Float:
					return MySqlDbType.Float;
				case OracleType.Int32:
					return MySqlDbType.Int32;
				case OracleType.Number:
					// Number is sent as MariaDB's DECIMAL; any type not listed, VarChar included,
					// is sent as VarChar.
					return MySqlDbType.NewDecimal;
				default:
					return MySqlDbType.VarChar;
			}
		}
	}
}
