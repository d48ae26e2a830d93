/*
 * Renders a horizontal menu as a three-row HTML table, followed by inline script that handles
 * hover and selection highlighting in the browser. The middle row holds one cell per entry in
 * Items. CreateChildControls rebuilds the table from Items each time it runs: it passes each entry
 * through Parser.ParseItem and numbers the resulting cells from zero. Render then writes the table
 * and appends the script. The script's final call highlights the cell whose id equals
 * SelectedIndex, so that index is a position in Items, separators included.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelraRo.WebControls
{
	/// <example>
	///     <PelraRo:MenuBar id="mb" runat="server">
	///			<PelraRo:MenuButton MenuUrl="Default.aspx" Text="Menu 1"/>
	///		</PelraRo:MenuBar>
	/// </example>
	public class MenuBar : WebControl, INamingContainer
	{



		/// <summary>
		/// Entries declared in markup; they are read only when CreateChildControls runs.
		/// </summary>
		private MenuItemCollection m_items;
		/// <summary>
		/// Zero-based position in Items of the initially highlighted entry; GetClientScript writes
		/// it into the page script.
		/// </summary>
		private int m_idx =0;

		public MenuBar()
		{
			m_items = new MenuItemCollection();
		}

		public MenuItemCollection Items
		{
			get{return m_items;}
			set{m_items = value;}
		}

		public int SelectedIndex
		{
			get{return m_idx;}
			set{m_idx = value;}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// In design mode the table is built here so the designer has child controls to draw.
			if (this.Site != null && this.Site.DesignMode)
				CreateChildControls();

			base.Render(writer);

			// Written after the table so the script's closing SetCurrentMenu call finds the cells
			// already in the page.
			writer.Write(GetClientScript());
		}


		protected override void CreateChildControls()
		{
			// Clearing first lets the table be rebuilt without duplicating cells, for example when
			// Render calls this again in design mode.
			Controls.Clear();
			ClearChildViewState();

			HtmlTable menuTable = new HtmlTable();
			menuTable.Width = "100%";
			menuTable.Height = "100%";
			menuTable.Attributes.Add("bgcolor", "#f1f1f1");
			menuTable.Attributes.Add("border", "1");
			menuTable.Attributes.Add("bordercolor", "#f1f1f1");
			menuTable.Attributes.Add("cellpadding", "0");
			menuTable.Attributes.Add("cellspacing", "0");
			menuTable.Attributes.Add("style", "BORDER-RIGHT: #999999 1px solid; BORDER-TOP: #999999 1px solid; BORDER-LEFT: #999999 1px solid; BORDER-BOTTOM: #999999 1px solid;");

			HtmlTableRow row = new HtmlTableRow();
			row.Height = "15%";
			menuTable.Rows.Add(row);

			row = new HtmlTableRow();
			row.Height = "8%";

			// count becomes each cell's ID: Items [Button, Separator, Button] get 0, 1 and 2,
			// though only buttons emit an id attribute.
			int count = 0;
			foreach (MenuItem itm in Items)
			{
				MenuItem item = Parser.ParseItem(itm);
				item.ID = count;
				row.Cells.Add(item.Generate() as HtmlTableCell);
				count++;
			}

			// This trailing empty cell takes up the remaining width, since each button cell asks
			// for only 1%.
			HtmlTableCell cell = new HtmlTableCell();
			row.Cells.Add(cell);

			menuTable.Rows.Add(row);

			row = new HtmlTableRow();
			row.Height = "2%";
			menuTable.Rows.Add(row);

			Controls.Add(menuTable);
		}

		private string GetClientScript()
		{
			// SetCurrentMenu resets every td named menuCell, then highlights the one with menuID.
			// It also sets a selected flag, which the hover handlers check so that mouse-out keeps
			// the selected cell's background. When init is true the borders are left
			// unhighlighted.
			return @"
					<script language='javascript'>
						
						function SetCurrentMenu(menuID, menuCell, init)
						{
							//debugger;
							var list = document.getElementsByTagName('td');
							//var list = document.getElementsByName(menuCell);
							for (var i = 0 ; i < list.length ; i++)
							{
								if (list[i].name == menuCell)
								{
									list[i].selected = false;
									list[i].style.borderTopColor = '#f1f1f1';
									list[i].style.borderBottomColor = '#f1f1f1';
									list[i].style.borderLeftColor = '#f1f1f1';
									list[i].style.borderRightColor = '#f1f1f1';
									list[i].style.backgroundColor = '#f1f1f1';
								}

							}
							//debugger;
							var c = document.getElementById(menuID);
							c.selected = true;
							if (init != true)
							{	
								c.style.borderTopColor = '#999999';
								c.style.borderBottomColor = '#999999';
								c.style.borderLeftColor = '#999999';
								c.style.borderRightColor = '#999999';
							}
							c.style.backgroundColor = '#cccccc';
						}
						
						function SetMouseOverMenu(menu)
						{	
							menu.style.borderTopColor = '#999999';
							menu.style.borderBottomColor = '#999999';
							menu.style.borderLeftColor = '#999999';
							menu.style.borderRightColor = '#999999';

							if (menu.selected == undefined || menu.selected == false)
							{
								menu.style.backgroundColor = '#cccccc';
							}
						}

						function SetMouseOutMenu(menu)
						{	
							menu.style.borderTopColor = '#f1f1f1';
							menu.style.borderBottomColor = '#f1f1f1';
							menu.style.borderLeftColor = '#f1f1f1';
							menu.style.borderRightColor = '#f1f1f1';

							if (menu.selected == undefined || menu.selected == false)
							{
								menu.style.backgroundColor = '#f1f1f1';
							}
						}
						
						SetCurrentMenu('" + m_idx.ToString() + @"' , 'menuCell', true);

					</script>";
		}
	}
}
