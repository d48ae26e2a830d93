/*
 * Base for the menu entries MenuBar renders. Each subclass builds its own control in Generate and
 * may override the three style methods, which return empty strings by default. Item holds the
 * original entry that a copy reads its values from.
 */
namespace PelraRo.MenuBar
{
	using System.Web.UI;

	public abstract class MenuItem
	{
        private MenuItem m_item;
        private ItemTypeEnum m_menu_type;

        public abstract Control Generate();

        public MenuItem Item
        {
			set { m_item = value;}
			get {return m_item;}
        }
        public ItemTypeEnum MenuType
        {
			set { m_menu_type = value;}
			get {return m_menu_type;}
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
