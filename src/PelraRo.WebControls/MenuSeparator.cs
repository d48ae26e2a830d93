/*
 * Produces the divider cell between buttons. It shows SeparatorChar from the markup-declared
 * separator held in Item, or the default bar with a space on each side when Item holds no
 * separator.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelraRo.WebControls
{
	public class MenuSeparator : MenuItem
	{
		private string m_sep_char;

		public MenuSeparator()
		{
			m_sep_char ="&nbsp;|&nbsp;";
			this.MenuType = ItemTypeEnum.Separator;
		}

		private MenuSeparator SeparatorInstance
		{
			get
			{
				MenuSeparator  instance = this.Item as MenuSeparator;
				if (instance == null)
					instance = new MenuSeparator();
				return instance;
			}
		}


		public string SeparatorChar
		{
			get{return m_sep_char;}
			set{m_sep_char = value;}
		}

		public override Control Generate()
		{
			// The cell gets no id or menuCell name, so the menu script never selects or resets it.
			HtmlTableCell cell = new HtmlTableCell();
			cell.Width = "10px";
			cell.NoWrap = true;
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
