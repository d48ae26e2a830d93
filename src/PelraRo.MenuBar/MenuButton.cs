/*
 * Renders a menu entry as a table cell with a hover effect and a click script. The caption,
 * tooltip and OnClick come from ButtonInstance, which is the button stored in Item when there is
 * one, so a copy made by Parser shows the original's values. The styles are fixed strings: one
 * inline CSS rule set and two inline scripts that switch the borders and background between gray
 * shades on mouse over and mouse out.
 */
namespace PelraRo.MenuBar
{
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

	public class MenuButton : MenuItem
	{
        public MenuButton()
        {
            this.MenuType = ItemTypeEnum.Button;
        }

        //Keep this	private.				
		private MenuButton ButtonInstance
		{
			get 
			{ 
				MenuButton button_item = this.Item as MenuButton;
				if(button_item == null)
					button_item = new MenuButton();
				return button_item; 
			}
		}

		//Menu item button Text.
		private string m_menu_text = "";
		public string MenuText 
		{
			set {m_menu_text = value;}
			get {return m_menu_text;}
		}

		//Menu item button description.
		private string m_menu_desc = "";
		public string MenuDesc
		{
			set {m_menu_desc = value;}
			get {return m_menu_desc;}
		}

		//Menu item button click script.
		private string m_menu_script = "";
		public string MenuScript
		{
			set {m_menu_script = value;}
			get {return m_menu_script;}
		}

        private string m_defaultStyle = "";
        public string DefaultStyle
        {
            set {m_defaultStyle = value;}
            get {return m_defaultStyle;}
        }

        private string m_mouseOverStyle = "";
        public string MouseOverStyle
        {
            set {m_mouseOverStyle = value;}
            get {return m_mouseOverStyle;}
        }

        private string m_mouseOutStyle = "";
        public string MouseOutStyle
        {
            set {m_mouseOutStyle = value;}
            get {return m_mouseOutStyle;}
        }

        public override Control Generate()
        {
            // A 1% width with NoWrap keeps the cell about as wide as its text.
            HtmlTableCell cell = new HtmlTableCell();
            cell.InnerHtml = GetInnerText();
            cell.Width = "1%";
            cell.NoWrap = true;
            cell.Attributes.Add("align", "center");
            cell.Attributes.Add("valign", "center");
            cell.Attributes.Add("style", GetStandardStyle());
            cell.Attributes.Add("OnMouseOver", GetMouseOverStyle());
            cell.Attributes.Add("OnMouseOut", GetMouseOutStyle());
            // MenuScript is written as the cell's OnClick handler exactly as given.
            cell.Attributes.Add("OnClick" , ButtonInstance.MenuScript );
            
            return cell;
        }	
        protected override string GetStandardStyle()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("FONT-SIZE: 12px; CURSOR: hand; BORDER-RIGHT: #f1f1f1 1px solid; BORDER-TOP: #f1f1f1 1px solid; BORDER-LEFT: #f1f1f1 1px solid; BORDER-BOTTOM: #f1f1f1 1px solid; BACKGROUND-COLOR: #f1f1f1");
            return stb.ToString();
        }
        /// <summary>
        /// Runs in the browser and darkens all four borders and the background. GetMouseOutStyle
        /// puts back the #f1f1f1 values used in GetStandardStyle, so these three must change
        /// together.
        /// </summary>
        protected override string GetMouseOverStyle()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("this.style.borderTopColor = '#999999';");
            stb.Append("this.style.borderBottomColor = '#999999';");
            stb.Append("this.style.borderLeftColor = '#999999';");
            stb.Append("this.style.borderRightColor = '#999999';");
            stb.Append("this.style.backgroundColor = '#cccccc';");
            return stb.ToString();
        }
        protected override string GetMouseOutStyle()
        {
            StringBuilder stb = new StringBuilder();
            stb.Append("this.style.borderTopColor = '#f1f1f1';");
            stb.Append("this.style.borderBottomColor = '#f1f1f1';");
            stb.Append("this.style.borderLeftColor = '#f1f1f1';");
            stb.Append("this.style.borderRightColor = '#f1f1f1';");
            stb.Append("this.style.backgroundColor = '#f1f1f1';");
            return stb.ToString();
        }
        private string GetInnerText()
        {
            // For MenuText "Save" and MenuDesc "Save file" this returns <a title='Save
            // file'>&nbsp;&nbsp;Save&nbsp;&nbsp;</a>.
            return "<a title='" + ButtonInstance.MenuDesc + "'>&nbsp;&nbsp;" + ButtonInstance.MenuText + "&nbsp;&nbsp;</a>";
        }
    }
}
