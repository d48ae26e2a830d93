/*
 * Holds one user's details for a web session: session and user IDs, names, organisation,
 * department, role, and country and language codes. WebPage keeps an instance in session state,
 * and a non-null instance there counts as logged in.
 */
using System;

namespace PelraRo.Framework.Web
{
	/// <summary>
	/// Serializable, so session state modes that serialize stored objects can keep this instance
	/// under WebPage.SESSION_NAME.
	/// </summary>
	[Serializable]

	public class WebSession
	{
		/// <summary>
		/// Every field starts empty rather than null, so a getter on a fresh instance returns null
		/// only after its setter was given null.
		/// </summary>
		private string m_sessionID=""; 
		private string m_userID=""; 
		private string m_userName=""; 
		private string m_loginName=""; 
		private string m_organID=""; 
		private string m_organName=""; 
		private string m_deptID=""; 
		private string m_deptName=""; 
		private string m_roleID=""; 
		private string m_roleName=""; 
		private string m_countryCode="";
		private string m_langCode="";

		public string WebSessionID
		{
			get { return this.m_sessionID; }           
			set { this.m_sessionID = value;}
		}
		public string UserID
		{
			get { return this.m_userID; }           
			set { this.m_userID = value;}
		}
		public string UserName
		{
			get { return this.m_userName; }           
			set { this.m_userName = value;}
		}
		public string LoginName
		{
			get { return this.m_loginName; }           
			set { this.m_loginName = value;}
		}
		public string OrganID
		{
			get { return this.m_organID; }           
			set { this.m_organID = value;}
		}
		public string OrganName
		{
			get { return this.m_organName; }           
			set { this.m_organName = value;}
		}
		public string DeptID
		{
			get { return this.m_deptID; }           
			set { this.m_deptID = value;}
		}
		public string DeptName
		{
			get { return this.m_deptName; }           
			set { this.m_deptName = value;}
		}
		public string RoleID
		{
			get { return this.m_roleID; }           
			set { this.m_roleID = value;}
		}
		public string RoleName
		{
			get { return this.m_roleName; }           
			set { this.m_roleName = value;}
		}
		public string CountryCode
		{
			get { return this.m_countryCode; }           
			set { this.m_countryCode = value;}
		}
		public string LanguageCode
		{
			get { return this.m_langCode; }           
			set { this.m_langCode = value;}
		}
	}
}
