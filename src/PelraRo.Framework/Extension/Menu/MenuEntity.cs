/*
 * Maps one row of t_system_menu to properties through ORMaping attributes. These give each
 * property's column name and flag whether it is the key and whether it is selected, inserted or
 * updated.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Extension.Menu
{
	[Serializable()]
	[ORMaping(TableName="t_system_menu")]
	public class MenuEntity:BaseEntity
	{
		private string m_menu_id;
		private string m_menu_text;
		private string m_menu_desc;
		private string m_menu_url;
		private int m_menu_order;
		
		/// <summary>
		/// The key column is flagged for insert but not for update; MenuBLL.Insert fills it from
		/// GetGuid before inserting.
		/// </summary>
		[ORMaping(FieldName="menu_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=false)]
		public string MenuID
		{
			set{m_menu_id=value;}
			get{return m_menu_id;}
		}

		[ORMaping(FieldName="menu_text",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuText
		{
			set{m_menu_text=value;}
			get{return m_menu_text;}
		}

		[ORMaping(FieldName="menu_desc",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuDesc
		{
			set{m_menu_desc=value;}
			get{return m_menu_desc;}
		}

		[ORMaping(FieldName="menu_url",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuUrl
		{
			set{m_menu_url=value;}
			get{return m_menu_url;}
		}
				
		/// <summary>
		/// MenuOrder is the property GetMenus sorts on, ascending; as an int it is 0 until set.
		/// </summary>
		[ORMaping(FieldName="menu_order",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public int MenuOrder
		{
			set{m_menu_order=value;}
			get{return m_menu_order;}
		}
	}
}
