/*
 * Maps one row of t_system_auth to four properties through ORMaping attributes, which give each
 * column name and the key, select, insert and update flags.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Extension.Organization
{
	[Serializable()]
	[ORMaping(TableName="t_system_auth")]
	public class AuthEntity:BaseEntity
	{
		private string m_auth_id;
		private string m_key;
		private string m_pass;
		private int m_times;

		/// <summary>
		/// Unlike the menu keys, auth_id is also flagged as updatable.
		/// </summary>
		[ORMaping(FieldName="auth_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string AuthID
		{
			set{m_auth_id=value;}
			get{return m_auth_id;}
		}

		[ORMaping(FieldName="key",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string Key
		{
			set{m_key=value;}
			get{return m_key;}
		}

		[ORMaping(FieldName="pass",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string Pass
		{
			set{m_pass=value;}
			get{return m_pass;}
		}
		
		/// <summary>
		/// Times is an int, so it reads 0 on a new entity until it is set.
		/// </summary>
		[ORMaping(FieldName="times",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public int Times
		{
			set{m_times=value;}
			get{return m_times;}
		}
	}
}
