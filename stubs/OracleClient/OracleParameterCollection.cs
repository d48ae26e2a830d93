// Stand-in for System.Data.OracleClient.OracleParameterCollection, see OracleConnection.cs.
// Keeps the command's parameters and hands each on to the MySqlCommand underneath.
using System.Collections.Generic;
using MySqlConnector;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Oracle 参数集合（替身）
	/// </summary>
	public sealed class OracleParameterCollection
	{
		private readonly List<OracleParameter> m_list = new List<OracleParameter>();
		private readonly MySqlParameterCollection m_inner;

		internal OracleParameterCollection(MySqlParameterCollection inner)
		{
			m_inner = inner;
		}

		public OracleParameter Add(OracleParameter value)
		{
			m_list.Add(value);
			m_inner.Add(value.Inner);
			return value;
		}

		/// <summary>
		/// 按名称取参数，名称带不带 ":" 均可
		/// </summary>
		public OracleParameter this[string parameterName]
		{
			get
			{
				string name = OracleParameter.BareName(parameterName);
				foreach (OracleParameter parameter in m_list)
				{
					if (string.Equals(OracleParameter.BareName(parameter.ParameterName), name, StringComparison.OrdinalIgnoreCase))
						return parameter;
				}
				throw new IndexOutOfRangeException("Parameter not found: " + parameterName);
			}
		}
	}
}
