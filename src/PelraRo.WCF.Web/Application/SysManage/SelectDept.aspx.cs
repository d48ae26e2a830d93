/*
 * Lets a user search departments by name and description and pick one. The query button sends the
 * matching row count to the grid navigator. The navigator's page-change handler fetches that page
 * through the business layer and binds it to the grid. Both steps build their conditions in
 * GetQuery from the current text boxes and the navigator's state. As each data row binds, it gets
 * a button that passes its first two cells, escaped for JavaScript, to the client function
 * ClickOK.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Extension.Organization;

namespace PelraRo.WCF.Web.Application.SysManage
{
	/// <summary>
	///		SelectDept 的摘要说明。
	/// </summary>
	public class SelectDept : WebPage
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton btnQuery;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
		protected System.Web.UI.HtmlControls.HtmlInputText   txtDeptName;
		protected System.Web.UI.HtmlControls.HtmlInputText   txtDeptDesc;
		protected System.Web.UI.WebControls.Label            lblInfo;
		protected System.Web.UI.WebControls.Panel            pnlBar;
		protected System.Web.UI.WebControls.DataGrid         dgMain;
		/// <summary>
		/// Supplies the page index and size for every query, and its PageIndexChanged event is
		/// where rows are loaded.
		/// </summary>
		protected PelraRo.WebControls.GridNavigator gridNav;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region "事件处理"

		// 查询 ///////////////////////////////////////////////////////////
		private void btnQuery_ServerClick(object sender, System.EventArgs e)
		{
			DeptBLL bllDept = new DeptBLL();
			gridNav.Navigate(bllDept.GetDeptsCount(GetQuery()));
		}

		// 翻页 ///////////////////////////////////////////////////////////		
		private void gridNav_PageIndexChanged(object sender, System.EventArgs e)
		{
			DataTable dtMain = GetData();
			// When there are no rows, the panel and grid are hidden and the not-found message is
			// shown instead.
			if (dtMain != null && dtMain.Rows.Count > 0)
			{
				lblInfo.Text		= "";
				pnlBar.Visible		= true;
				dgMain.Visible		= true;
				dgMain.DataSource	= dtMain;
				dgMain.DataBind();
			}
			else
			{
				lblInfo.Text		= "未找到记录！";
				pnlBar.Visible		= false;
				dgMain.Visible		= false;
			}		
		}

		#endregion

		#region "数据访问"

		// 取得查询结果
		private DataTable  GetData()
		{
			// 创建 BLL
			DeptBLL bllDept = new DeptBLL();
			// 查询数据
			DeptEntities entities = bllDept.GetDepts(GetQuery());
			// 数据绑定
			return entities.ConvertTo();
		}

		// 取得查询条件
		private QueryEntity GetQuery()
		{
			QueryEntity query = new QueryEntity(gridNav.PageIndex, gridNav.PageSize);

			// An empty box adds no condition, so with both boxes empty only paging limits the
			// result.
			if (txtDeptName.Value.Length > 0)
			{
				QueryWhereEntity where = new QueryWhereEntity();
				where.FieldName		= "p.dept_name";
				where.CompareType	= PelraRo.Framework.Common.Enum.CompareTypeEnum.Like;
				where.FieldValue	= txtDeptName.Value;
				query.WhereEntities.Add(where);
			}
			if (txtDeptDesc.Value.Length > 0)
			{
				QueryWhereEntity where = new QueryWhereEntity();
				where.FieldName		= "DeptDesc";
				where.CompareType	= PelraRo.Framework.Common.Enum.CompareTypeEnum.Like;
				where.FieldValue	= txtDeptDesc.Value;
				query.WhereEntities.Add(where);
			}

			return query;
		}

		#endregion

		#region "Web 窗体设计器生成的代码"
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.gridNav.PageIndexChanged	+= new System.EventHandler(this.gridNav_PageIndexChanged);
			this.dgMain.ItemDataBound		+= new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgMain_ItemDataBound);
			this.btnQuery.ServerClick		+= new System.EventHandler(this.btnQuery_ServerClick);
			this.Load						+= new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void dgMain_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
	
			if (		e.Item.ItemType == ListItemType.Item
				||	e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// The button goes into cell 5, and cells 0 and 1 feed ClickOK, so reordering the
				// grid's columns means updating these indices.
				TableCell cellOperation = e.Item.Cells[5];
				cellOperation.Text	= 
					"<input type=\"button\" class=\"OperationButton\" onclick=\"ClickOK('" 
					+ ToScriptArgument(e.Item.Cells[0].Text) + "','" 
					+ ToScriptArgument(e.Item.Cells[1].Text) + "');\" value=\"选择\">";
			}	
		}

		// 将单元格文本转为脚本字符串参数
		private static string ToScriptArgument(string text)
		{
			string value = HttpUtility.HtmlDecode(text);
			if (value == null)
				return "";
			System.Text.StringBuilder builder = new System.Text.StringBuilder(value.Length);
			foreach (char c in value)
			{
				if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&'
					|| c < ' ' || c == '\u2028' || c == '\u2029')
					builder.Append("\\u").Append(((int)c).ToString("x4"));
				else
					builder.Append(c);
			}
			return builder.ToString();
		}
	}
}
