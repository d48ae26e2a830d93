/*
 * Base for menu entries: each subclass turns itself into a control through Generate, and a parsed
 * copy reads its settings from the original held in Item.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelraRo.WebControls
{
	public abstract class MenuItem
	{
		public abstract Control Generate();

		private int m_item_id;
		private MenuItem m_item;
		private ItemTypeEnum m_menu_type;

		/// <summary>
		/// Position set by MenuBar and used as the element id in the page.
		/// </summary>
		public int ID
		{
			get{return m_item_id;}
			set{m_item_id = value;}
		}

		public MenuItem Item
		{
			get{return m_item;}
			set{m_item = value;}
		}

		public ItemTypeEnum MenuType
		{
			get{return m_menu_type;}
			set{m_menu_type = value;}
		}

		protected virtual string GetStandardStyle()
		{
			return "";
		}

		protected virtual string GetMouseOverStyle()
		{
			return "";
		}

		protected virtual string GetMouseOutStyle()
		{
			return "";
		}
	}
}
