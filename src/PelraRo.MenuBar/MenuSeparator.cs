/*
 * Renders a gray, 10px-wide table cell holding a separator string, which by default is a pipe with
 * a non-breaking space on each side.
 */
namespace PelraRo.MenuBar
{
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class MenuSeparator : MenuItem
    {
        private string m_sep_char;

        public MenuSeparator()
        {
            m_sep_char = "&nbsp;|&nbsp;";
            MenuType = ItemTypeEnum.Separator;
        }

        private MenuSeparator SeparatorInstance
        {
            get
            {
                // As in MenuButton, reads from Item when it is a MenuSeparator, otherwise from a
                // new one, so a separator with no Item shows the default string instead of its own
                // SeparatorChar.
                MenuSeparator menu_separator = this.Item as MenuSeparator;
                if (menu_separator == null)
                    menu_separator = new MenuSeparator();
                return menu_separator;
            }
        }

        // A separator between two menu items. Usually "|" character.
        public string SeparatorChar
        {
            set { m_sep_char = value; }
            get { return m_sep_char; }
        }

        public override Control Generate()
        {
            HtmlTableCell cell = new HtmlTableCell();
            cell.Width = "10px";
            cell.NoWrap = true;
            // Set as raw HTML, so entities such as &nbsp; keep their meaning.
            cell.InnerHtml = SeparatorInstance.SeparatorChar;
            cell.Attributes.Add("align", "center");
            cell.Attributes.Add("valign", "center");
            cell.Attributes.Add("style", GetStandardStyle());

            return cell;
        }
        protected override string GetStandardStyle()
        {
            return "COLOR: #999999; FONT-SIZE: 12px";
        }
    }
}
