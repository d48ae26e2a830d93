/*
 * Keeps the record count, page size, page index and page count in view state, and builds from them
 * a one-row table with a status label, a page-size list, four navigation buttons and a page-number
 * list. Callers set RecordCount, directly or through Navigate(int). That resets to page 1,
 * recomputes the page count and rebuilds the children. The buttons and lists change PageIndex or
 * PageSize, raise PageIndexChanged so the page can load the matching slice of data, and then
 * rebuild the toolbar to match the new state.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace PelraRo.WebControls
{
	/// <summary>
	/// 分页导航工具条，无图片依赖。
	/// </summary>

	[ToolboxData("<{0}:GridNavigator runat=server></{0}:GridNavigator>"),
	DefaultEvent("PageIndexChanged")]	
	public class GridNavigator : WebControl, INamingContainer
	{
		/// <summary>
		/// View state keys; each property falls back to a default when its key is absent.
		/// </summary>
		private const string RECORD_COUNT = "RecordCount" ;
		private const string PAGE_COUNT   = "PageCount" ;
		private const string PAGE_INDEX   = "PageIndex" ;
		private const string PAGE_SIZE    = "PageSize" ;
		/// <summary>
		/// Used when no PageSize is stored; it matches the first entry offered in the page-size
		/// list.
		/// </summary>
		private const int DEFAULT_PAGE_SIZE = 10 ;

		public event System.EventHandler PageIndexChanged;
		/// <summary>
		/// Receives null when called through Navigate, and the child control's event args when
		/// called from the click and selection handlers.
		/// </summary>
		protected virtual void OnPageIndexChanged(System.EventArgs e)
		{
			if (PageIndexChanged != null) {
				PageIndexChanged(this, e );
			}
		}

		/// <summary>
		/// Raises PageIndexChanged without touching any paging state, so subscribers reload the
		/// current page.
		/// </summary>
		public void Navigate()
		{
			OnPageIndexChanged(null);
		}
		#region Properties

		/// <summary>
		/// RecordCount is set before the event, so subscribers see PageIndex already reset to 1.
		/// </summary>
		public void Navigate(int recordCount)
		{
			this.RecordCount = recordCount;
			OnPageIndexChanged(null);
		}
		[Browsable(false)]
		public int RecordCount
		{
			get 
			{
				if ( ViewState[RECORD_COUNT] == null )
					return 0 ;
				return (int) ViewState[RECORD_COUNT] ;
			}

			// Stores the count first, because the rounding check below reads it back through the
			// getter. Example with PageSize 10: 25 gives 25/10 = 2, and 20 < 25 bumps it to 3. 20
			// gives 2 with no bump. 5 gives 1. For zero or negative values the stored PageCount is
			// left as it was.
			set 
			{
				ViewState[RECORD_COUNT] = value ;
				this.PageIndex = 1 ;
				if (value > 0)
				{
					if (value <= this.PageSize)
						this.PageCount = 1 ;
					else
					{
						this.PageCount = value / this.PageSize ;
						if (this.PageCount * this.PageSize < this.RecordCount)
							this.PageCount = this.PageCount + 1;
						if (this.PageCount < this.PageIndex)
							this.PageCount = this.PageIndex;
					}
				}
				// Clears the flag and rebuilds at once, so the label and lists reflect the new
				// count within the same request.
				this.ChildControlsCreated = false ;
				CreateChildControls() ;
			}
		}

		[Browsable(false)]
		public int PageCount
		{
			get 
			{
				if ( ViewState[PAGE_COUNT] == null )
					return 0 ;

				return (int) ViewState[PAGE_COUNT] ;
			}

			set 
			{
				ViewState[PAGE_COUNT] = value ;
			}
		}

		[Browsable(false)]
		public int PageIndex
		{
			get 
			{
				// Page numbers are 1-based, so an empty view state reads as the first page.
				if ( ViewState[PAGE_INDEX] == null )
					return 1 ;

				return (int) ViewState[PAGE_INDEX] ;
			}

			set 
			{
				ViewState[PAGE_INDEX] = value ;
			}
		}

		[Browsable(false)]
		public int PageSize
		{
			get 
			{
				if ( ViewState[PAGE_SIZE] == null )
					return DEFAULT_PAGE_SIZE ;

				return (int) ViewState[PAGE_SIZE] ;			
			}

			set 
			{
				ViewState[PAGE_SIZE] = value ;
			}
		}

		#endregion

		protected override void Render(HtmlTextWriter output)
		{
			// At design time no request builds the children, so they are created here before
			// rendering.
			if (this.Site != null && this.Site.DesignMode)
			{
				CreateChildControls();
			}
			base.Render(output);
		}
		
		/// <summary>
		/// Rebuilds everything from scratch on each call. Clearing the controls and the child view
		/// state stops old lists and buttons from restoring stale selections.
		/// </summary>
		protected override void CreateChildControls()
		{
			string cursor = "default" ;
			this.Controls.Clear();
			this.ClearChildViewState();

			Table table = new Table();
			table.Attributes.Add("border", "0");  
			table.Attributes.Add("cellpadding", "0");  
			table.Attributes.Add("cellspacing", "0");  

			TableRow row = new TableRow();
			TableCell cellMain = new TableCell();
			cellMain.Attributes.Add("nowrap", "true");
			cellMain.Attributes.Add("align", "center");
			cellMain.Attributes.Add("valign", "center");

			Label lbl = new Label();
			lbl.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			// Shows the current page, the page count and the record count. With no records, zeros
			// are shown instead.
			if (this.RecordCount > 0)
				lbl.Text = "第" + this.PageIndex + "页" + "/" + "共" + this.PageCount + "页&nbsp;共" + this.RecordCount + "条记录";
			else 
				lbl.Text = "第0页/共0页&nbsp;共0条记录";
			lbl.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif';");
			cellMain.Controls.Add(lbl);

			LiteralControl lit = new LiteralControl();
			lit.Text = "&nbsp;";
			cellMain.Controls.Add(lit);

			lbl = new Label();
			lbl.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif';");
			lbl.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);	
			lbl.Text = "每页";
			cellMain.Controls.Add(lbl);

			DropDownList lst = new DropDownList();
			lst.ForeColor = System.Drawing.Color.Black;
			lst.BorderStyle = BorderStyle.Groove;
			lst.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif';");
			// The list is recreated on every build, so its selection comes from PageSize rather
			// than from view state.
			lst.EnableViewState = false;
			if (this.RecordCount > 0)
			{
				lst.SelectedIndexChanged+= new EventHandler(this.lstPageSize_SelectedIndexChanged);
				lst.AutoPostBack = true;
				lst.Items.Add("10");
				lst.Items.Add("20");
				lst.Items.Add("30");
				lst.Items.Add("40");
				lst.Items.Add("50");
				lst.Items.Add("100");
				// The selection follows the stored PageSize, so the lookup relies on PageSize
				// matching one of the six values added above.
				lst.Items.FindByValue(this.PageSize.ToString()).Selected = true;
			}
			else
			{
				lst.Items.Add("0");
				lst.Enabled = false;
			}
			cellMain.Controls.Add(lst);

			lbl = new Label();
			lbl.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif';");
			lbl.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);	
			lbl.Text = "条";
			cellMain.Controls.Add(lbl);

			lit = new LiteralControl();
			lit.Text = "&nbsp;";
			cellMain.Controls.Add(lit);

			Button btn = new Button();
			// First and Prev are disabled on page 1 or when there are no records. The cursor style
			// follows the enabled state.
			if (this.RecordCount > 0)
			{
				if (this.PageIndex <= 1)
				{
					btn.Enabled = false;
					cursor = "default" ;
				}
				else
				{
					btn.Enabled = true;
					cursor = "hand" ;
				}
			}
			else
			{
				btn.Enabled = false;
				cursor = "default" ;
			}
			// All four buttons share Button_Click, which tells them apart by this argument.
			btn.CommandArgument = "First";
			btn.Click += new System.EventHandler(this.Button_Click);
			btn.Text = "首页";
			btn.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			btn.BorderStyle = BorderStyle.Solid;
			btn.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif'; HEIGHT: 15px; BACKGROUND-COLOR: transparent; CURSOR: " + cursor);
			btn.EnableViewState = false;
			cellMain.Controls.Add(btn);


			btn = new Button();
			if (this.RecordCount > 0)
			{
				if (this.PageIndex <= 1)
				{
					btn.Enabled = false;
					cursor = "default" ;
				}
				else
				{
					btn.Enabled = true;
					cursor = "hand" ;
				}
			}
			else
			{
				btn.Enabled = false;
				cursor = "default" ;
			}
			btn.CommandArgument = "Prev";
			btn.Click += new System.EventHandler(this.Button_Click);
			btn.Text = "上页";
			btn.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			btn.BorderStyle = BorderStyle.Solid;
			btn.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif'; HEIGHT: 15px; BACKGROUND-COLOR: transparent; CURSOR: " + cursor);
			btn.EnableViewState = false;
			cellMain.Controls.Add(btn);

			lst = new DropDownList();
			lst.ForeColor = System.Drawing.Color.Black;
			lst.BorderStyle = BorderStyle.Groove;
			lst.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif';");
			lst.EnableViewState = false;
			if (this.RecordCount > 0)
			{
				lst.SelectedIndexChanged+= new EventHandler(this.lstPage_SelectedIndexChanged);
				lst.AutoPostBack = true;
				// Adds one entry per page. For example, a PageCount of 3 gives "1", "2" and "3".
				for (int i = 1 ; i <= this.PageCount ; i ++)
					lst.Items.Add(i.ToString());
				lst.Items.FindByValue(this.PageIndex.ToString()).Selected = true;
			}
			else
			{
				lst.Items.Add("0");
				lst.Enabled = false;
			}
			cellMain.Controls.Add(lst);

			btn = new Button();
			if (this.RecordCount > 0)
			{
				// Next and Last are disabled once PageIndex reaches PageCount.
				if (this.PageIndex >= this.PageCount)
				{
					btn.Enabled = false;
					cursor = "default" ;
				}
				else
				{
					btn.Enabled = true;
					cursor = "hand" ;
				}
			}
			else
			{
				btn.Enabled = false;
				cursor = "default" ;
			}
			btn.CommandArgument = "Next";
			btn.Click += new System.EventHandler(this.Button_Click);
			btn.Text = "下页";
			btn.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			btn.BorderStyle = BorderStyle.Solid;
			btn.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif'; HEIGHT: 15px; BACKGROUND-COLOR: transparent; CURSOR: " + cursor);
			btn.EnableViewState = false;
			cellMain.Controls.Add(btn);

			btn = new Button();
			if (this.RecordCount > 0)
			{
				if (this.PageIndex >= this.PageCount)
				{
					btn.Enabled = false;
					cursor = "default" ;
				}
				else
				{
					btn.Enabled = true;
					cursor = "hand" ;
				}
			}
			else
			{
				btn.Enabled = false;
				cursor = "default" ;
			}
			btn.CommandArgument = "Last";
			btn.Click += new System.EventHandler(this.Button_Click);
			btn.Text = "末页";
			btn.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
			btn.BorderStyle = BorderStyle.Solid;
			btn.Attributes.Add("STYLE", "FONT-SIZE: 12px; FONT-FAMILY: 宋体, 'Microsoft Sans Serif'; HEIGHT: 15px; BACKGROUND-COLOR: transparent; CURSOR: " + cursor);
			btn.EnableViewState = false;
			cellMain.Controls.Add(btn);

			lit = new LiteralControl();
			lit.Text = "&nbsp;";
			cellMain.Controls.Add(lit);

			row.Cells.Add(cellMain);
			table.Rows.Add(row);
			this.Controls.Add(table);
		}

		/// <summary>
		/// Each case checks the boundary first. For example, Next with PageIndex 3 and PageCount 3
		/// changes nothing and raises no event. Clearing ChildControlsCreated still lets the
		/// framework rebuild the children later.
		/// </summary>
		private void Button_Click(object sender, EventArgs e)
		{
			bool navigate = false;
			string commandName = ((Button) sender).CommandArgument;
			this.ChildControlsCreated = false;
			switch (commandName)
			{
				case "First":
					if (this.PageIndex > 1)
					{
						navigate = true;
						this.PageIndex = 1;
					}
					break;
				case "Prev":
					if (this.PageIndex > 1)
					{
						navigate = true;
						this.PageIndex --;
					}
					break;
				case "Next":
					if ((this.PageIndex > 0) && (this.PageIndex < this.PageCount))
					{
						navigate = true;
						this.PageIndex ++;
					}
					break;
				case "Last":
					if ((this.PageIndex > 0) && (this.PageIndex < this.PageCount))
					{
						navigate = true;
						this.PageIndex = this.PageCount;
					}
					break;
			} 
			// The event is raised before the rebuild, so subscribers see the new PageIndex. The
			// rebuild then updates the enabled states of the buttons.
			if (navigate)
			{
				this.OnPageIndexChanged(e);
				CreateChildControls();
			}
		}

		/// <summary>
		/// Assigning RecordCount to itself runs its setter again, which recomputes PageCount for
		/// the new size and resets to page 1. Example: with 25 records, changing the size from 10
		/// to 20 gives 25/20 = 1, and 20 &lt; 25 bumps it to 2 pages. That setter also rebuilds the
		/// children once before the event.
		/// </summary>
		private void lstPageSize_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ChildControlsCreated = false;
			this.PageSize = int.Parse(((DropDownList) sender).SelectedValue);
			this.RecordCount = this.RecordCount;
			this.OnPageIndexChanged(e);
			CreateChildControls();
		}

		/// <summary>
		/// The list holds only the values 1 through PageCount, so the parsed value is always a
		/// valid page index.
		/// </summary>
		private void lstPage_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.ChildControlsCreated = false;
			this.PageIndex = int.Parse(((DropDownList) sender).SelectedValue);
			this.OnPageIndexChanged(e);
			CreateChildControls();
		}
	}
}
