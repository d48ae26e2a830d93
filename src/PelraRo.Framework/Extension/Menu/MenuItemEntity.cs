/*
 * Maps a row of t_system_menu_item through ORMaping attributes, which name each column and set the
 * key, select, insert and update flags. It also carries one extra column taken from t_system_menu
 * through a join.
 */
using System;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;

namespace PelraRo.Framework.Extension.Menu
{
	[Serializable()]
	[ORMaping(TableName="t_system_menu_item")]
	public class MenuItemEntity:BaseEntity
	{
		private string m_menu_item_id;
		private string m_menu_item_parent_id;
		private string m_menu_item_parent_list;
		private string m_menu_item_text;
		private string m_menu_item_url;
		private int m_menu_item_order;
		private string m_menu_id;
		
		/// <summary>
		/// This field has no column in t_system_menu_item; it backs MenuText below.
		/// </summary>
		private string m_menu_text;
		
		/// <summary>
		/// The key is flagged for insert but not for update; MenuItemBLL.Insert sets it from
		/// GetGuid.
		/// </summary>
		[ORMaping(FieldName="menu_item_id",IsPK=true,IsSelected=true,IsInserted=true,IsUpdated=false)]
		public string MenuItemID
		{
			set{m_menu_item_id=value;}
			get{return m_menu_item_id;}
		}

		[ORMaping(FieldName="menu_item_parent_id",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuItemParentID
		{
			set{m_menu_item_parent_id=value;}
			get{return m_menu_item_parent_id;}
		}

		[ORMaping(FieldName="menu_item_parent_list",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuItemParentList
		{
			set{m_menu_item_parent_list=value;}
			get{return m_menu_item_parent_list;}
		}

		[ORMaping(FieldName="menu_item_text",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuItemText
		{
			set{m_menu_item_text=value;}
			get{return m_menu_item_text;}
		}

		[ORMaping(FieldName="menu_item_url",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuItemUrl
		{
			set{m_menu_item_url=value;}
			get{return m_menu_item_url;}
		}
				
		[ORMaping(FieldName="menu_item_order",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public int MenuItemOrder
		{
			set{m_menu_item_order=value;}
			get{return m_menu_item_order;}
		}
		
		/// <summary>
		/// menu_id is the column behind the MenuID filter in GetMenuItems, and it is the column the
		/// join for MenuText matches against t_system_menu.
		/// </summary>
		[ORMaping(FieldName="menu_id",IsPK=false,IsSelected=true,IsInserted=true,IsUpdated=true)]
		public string MenuID
		{
			set{m_menu_id=value;}
			get{return m_menu_id;}
		}
	
		/// <summary>
		/// MenuText is read from t_system_menu.menu_text through the inner join on menu_id given in
		/// RelationName. Only selection is flagged for it, because the column lives outside the
		/// item's own table.
		/// </summary>
		[ORMaping(TableName="t_system_menu",FieldName="menu_text",IsPK=false,IsSelected=true,IsInserted=false,IsUpdated=false,RelationName="INNER JOIN t_system_menu on t_system_menu.menu_id=t_system_menu_item.menu_id")]
		public string MenuText
		{
			set{m_menu_text=value;}
			get{return m_menu_text;}
		}
	}
}
