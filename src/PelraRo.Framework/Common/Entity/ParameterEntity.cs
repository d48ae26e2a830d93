/*
 * Carries one stored procedure parameter: its name, value, data type and direction. Each
 * constructor fills in what it is not given with an empty name, a null value,
 * DataTypeEnum.Default, and Input direction. The properties then let any of the four be changed.
 * The class holds values only, and nothing here checks or converts them.
 */
using System;
using System.Data;

using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Common.Entity
{
	/// <summary>
	/// ParameterEntity 描述存储过程参数信息
	/// </summary>
	[Serializable]
	public sealed class ParameterEntity
	{
		private string	m_paramName;		// 参数名
		private object	m_paramValue;		// 参数值
		private DataTypeEnum		m_paramType;		// 参数类型
		private ParameterDirectionEnum	m_paramDir;			// 参数方向，默认为ParameterDirectionEnum.Input
		
		public ParameterEntity()
		{
			m_paramName = "";
			m_paramValue = null;
			m_paramType = DataTypeEnum.Default;
			m_paramDir = ParameterDirectionEnum.Input;
		}

		/// <summary>
		/// The type stays Default and the direction Input, so only name and value need to be
		/// supplied.
		/// </summary>
		public ParameterEntity(string paramName, object paramValue)
		{
			m_paramName = paramName;
			m_paramValue = paramValue;
			m_paramType = DataTypeEnum.Default;
			m_paramDir = ParameterDirectionEnum.Input;
		}

		public ParameterEntity(string paramName, object paramValue, DataTypeEnum paramType)
		{
			m_paramName = paramName;
			m_paramValue = paramValue;
			m_paramType = paramType;
			m_paramDir = ParameterDirectionEnum.Input;
		}

		/// <summary>
		/// The only constructor that sets a direction, as an output or return parameter would need.
		/// </summary>
		public ParameterEntity(string paramName, object paramValue, DataTypeEnum paramType, ParameterDirectionEnum paramDirect)
		{
			m_paramName = paramName;
			m_paramValue = paramValue;
			m_paramType = paramType;
			m_paramDir = paramDirect;
		}
		
		// Public Property

		public string ParameterName
		{
			get { return m_paramName; }
			set { m_paramName = value; }			
		}

		public object ParameterValue
		{
			get { return m_paramValue; }
			set { m_paramValue = value; }
		}

		public DataTypeEnum ParameterType
		{
			get { return m_paramType; }
			set { m_paramType = value;}
		}

		public ParameterDirectionEnum ParameterDirection
		{
			get { return m_paramDir; }
			set { m_paramDir = value; }
		}
	}
}
