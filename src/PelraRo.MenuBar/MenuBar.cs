/*
 * Builds an HTML table with three rows and puts it inside the control. Only the middle row holds
 * cells: one for each entry in Items. Each entry goes through Parser.ParseItem, which returns a
 * new MenuButton or MenuSeparator linked back to the original, and that object's Generate supplies
 * the cell. An empty cell follows the entry cells.
 */
namespace PelraRo.MenuBar
{
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    public class MenuBar : WebControl, INamingContainer
    {
        private MenuItemCollection m_items;
        public MenuBar()
        {
            m_items = new MenuItemCollection();
        }
        public MenuItemCollection Items
        {
            get { return m_items; }
            set { m_items = value; }
        }
        /// <summary>
        /// When a designer site reports DesignMode, the child table is rebuilt just before
        /// rendering, so the design surface shows the current Items.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (Site != null && Site.DesignMode)
                CreateChildControls();
            base.Render(writer);
        }
        protected override void CreateChildControls()
        {
            // Clearing the child controls and their view state first lets this method run more
            // than once, as Render does in design mode, without adding a second table.
            Controls.Clear();
            ClearChildViewState();

            HtmlTable wrapper_table = new HtmlTable();
            wrapper_table.Width = "100%";
            wrapper_table.Height = "100%";
            wrapper_table.Attributes.Add("bgcolor", "#f1f1f1");
            wrapper_table.Attributes.Add("border", "1");
            wrapper_table.Attributes.Add("bordercolor", "#f1f1f1");
            wrapper_table.Attributes.Add("cellpadding", "0");
            wrapper_table.Attributes.Add("cellspacing", "0");
            wrapper_table.Attributes.Add("style", "BORDER-RIGHT: #999999 1px solid; BORDER-TOP: #999999 1px solid; BORDER-LEFT: #999999 1px solid; BORDER-BOTTOM: #999999 1px solid;");

            HtmlTableRow row_one = new HtmlTableRow();
            row_one.Height = "15%";
            wrapper_table.Rows.Add(row_one);

            HtmlTableRow row_two = new HtmlTableRow();
            row_two.Height = "83%";

			HtmlTableCell tempCell;

            foreach( MenuItem item in this.Items )
            {
                MenuItem c_item = Parser.ParseItem(item);
                row_two.Cells.Add(c_item.Generate() as HtmlTableCell);
            }
            
            ///	Last blank cell.//
            tempCell = new HtmlTableCell();
            // Entry cells are narrow (1% or 10px wide), so this empty cell takes the leftover
            // width of the row.
            row_two.Cells.Add(tempCell);

            wrapper_table.Rows.Add(row_two);

            HtmlTableRow row_three = new HtmlTableRow();
            row_three.Height = "2%";
            wrapper_table.Rows.Add(row_three);

            this.Controls.Add(wrapper_table);
        }
    }
}
