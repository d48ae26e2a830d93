/*
 * Produces one clickable menu cell. Parser creates a fresh MenuButton and stores the
 * markup-declared button in Item. Generate then reads text, URL, target and tooltip from that
 * stored button through ButtonInstance. It wires the cell's mouse and click events to the
 * functions MenuBar writes into the page.
 */
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelraRo.WebControls
{
	public class MenuButton : MenuItem
	{
		private string m_menu_text="";
		private string m_menu_desc="";
		private string m_menuUrl="";
		private string m_target="";
		private string m_defaultStyle="";
		private string m_mouseOverStyle="";
		private string m_mouseOutStyle="";

		public MenuButton()
		{
			this.MenuType = ItemTypeEnum.Button;
		}

		/// <summary>
		/// Returns the wrapped markup button, or a new empty one when Item is null or not a
		/// MenuButton; in that case every value read from it is an empty string.
		/// </summary>
		private MenuButton ButtonInstance
		{
			get
			{
				MenuButton  instance = this.Item as MenuButton;
				if (instance == null)
					instance = new MenuButton();
				return instance;
			}
		}


		public string Text
		{
			get{return m_menu_text;}
			set{m_menu_text = value;}
		}

		public string Tooltip
		{
			get{return m_menu_desc;}
			set{m_menu_desc = value;}
		}

		public string MenuUrl
		{
			get{return m_menuUrl;}
			set{m_menuUrl = value;}
		}

		public string Target
		{
			get{return m_target;}
			set{m_target = value;}
		}

		public string DefaultStyle
		{
			get{return m_defaultStyle;}
			set{m_defaultStyle = value;}
		}

		public string MouseOverStyle
		{
			get{return m_mouseOverStyle;}
			set{m_mouseOverStyle = value;}
		}

		public string MouseOutStyle
		{
			get{return m_mouseOutStyle;}
			set{m_mouseOutStyle = value;}
		}

		public override Control Generate()
		{
			// The id is the position MenuBar assigned, and the name menuCell is what
			// SetCurrentMenu scans to clear the previous selection, so both must match the script.
			string id = this.ID.ToString();
			HtmlTableCell cell = new HtmlTableCell();
			cell.InnerHtml = GetInnerText();
			// A 1% width with NoWrap shrinks the cell to fit its text.
			cell.Width = "1%";
			cell.NoWrap = true;
			cell.Attributes.Add("id",id);
			cell.Attributes.Add("name", "menuCell");
			cell.Attributes.Add("align", "center");
			cell.Attributes.Add("valign", "center");
			cell.Attributes.Add("style",GetStandardStyle());
			cell.Attributes.Add("onMouseOver","SetMouseOverMenu(this);");
			cell.Attributes.Add("onMouseOut","SetMouseOutMenu(this);");
			cell.Attributes.Add("onClick", "SetCurrentMenu('" + id + "', 'menuCell', false);");
			return cell;
		}

		/// <summary>
		/// The border color equals the background, so the 1px border is invisible but already takes
		/// up space; hovering only recolors it, and the cell does not change size.
		/// </summary>
		protected override string GetStandardStyle()
		{
			StringBuilder stwriter = new StringBuilder();
			stwriter.Append("FONT-SIZE: 12px; CURSOR: hand; BORDER-RIGHT: #f1f1f1 1px solid; BORDER-TOP: #f1f1f1 1px solid; BORDER-LEFT: #f1f1f1 1px solid; BORDER-BOTTOM: #f1f1f1 1px solid; BACKGROUND-COLOR: #f1f1f1");
			return stwriter.ToString();
		}

		/// <summary>
		/// Returns inline script that darkens this element's borders and background.
		/// </summary>
		protected override string GetMouseOverStyle()
		{
			StringBuilder stwriter = new StringBuilder();
			stwriter.Append("this.style.borderTopColor = '#999999';");
			stwriter.Append("this.style.borderBottomColor = '#999999';");
			stwriter.Append("this.style.borderLeftColor = '#999999';");
			stwriter.Append("this.style.borderRightColor = '#999999';");
			stwriter.Append("this.style.backgroundColor = '#cccccc';");
			return stwriter.ToString();
		}

		protected override string GetMouseOutStyle()
		{
			StringBuilder stwriter = new StringBuilder();
			stwriter.Append("this.style.borderTopColor = '#f1f1f1';");
			stwriter.Append("this.style.borderBottomColor = '#f1f1f1';");
			stwriter.Append("this.style.borderLeftColor = '#f1f1f1';");
			stwriter.Append("this.style.borderRightColor = '#f1f1f1';");
			stwriter.Append("this.style.backgroundColor = '#f1f1f1';");
			return stwriter.ToString();
		}

		/// <summary>
		/// Clicking opens MenuUrl in the window named by Target; the text is padded with two
		/// non-breaking spaces on each side.
		/// </summary>
		private string GetInnerText()
		{
			return "<a onClick=\"javascript:window.open('" + ButtonInstance.MenuUrl + "', '" + ButtonInstance.Target + "');\" title='" + ButtonInstance.Tooltip + "'>&nbsp;&nbsp;" + ButtonInstance.Text + "&nbsp;&nbsp;</a>";
		}

	}
}
