/*
 * Searches, pages and deletes departments. The query click gets the number of matching rows from
 * DeptBLL.GetDeptsCount and gives it to gridNav.Navigate. Rows are bound only in the handler for
 * the navigator's PageIndexChanged event, which loads one page through GetData and shows either
 * that page or a not-found label. The count and the page are both built by GetQuery, so they use
 * the same filters. Delete calls DeptBLL.Delete for each checked ID and then reruns the count.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Extension.Organization;

namespace PelraRo.WCF.Web.Application.SysManage
{
	public class DeptSetup : WebPage
	{
		protected HtmlInputButton btnQuery;
		protected HtmlInputButton btnDelete;
		protected HtmlInputText txtDeptName;
		protected HtmlInputText txtDeptDesc;
		protected Label lblInfo;
		protected Panel pnlBar;
		protected DataGrid dgMain;
		protected PelraRo.WebControls.GridNavigator gridNav;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		private void btnQuery_ServerClick(object sender, System.EventArgs e)
		{
		  DeptBLL bll = new DeptBLL();
		  gridNav.Navigate(bll.GetDeptsCount(GetQuery()));
		}

		/// <summary>
		/// 导航事件
		/// </summary>
		private void gridNav_PageIndexChanged(object sender, System.EventArgs e)
		{
		  DataTable dt = GetData();
		  if (dt.Rows.Count>0)
		  {
			lblInfo.Text = "";
			this.pnlBar.Visible = true;
			this.dgMain.Visible = true;
			this.dgMain.DataSource = dt;
			this.dgMain.DataBind();	
		  } else
		  {
			lblInfo.Text = "未找到记录！";
			this.pnlBar.Visible = false;
			this.dgMain.Visible = false;
		  }
		}

		private DataTable GetData()
		{
			
		  DeptBLL bll = new DeptBLL();
		  DeptEntities entities = bll.GetDepts(GetQuery());
		  // The grid binds to a DataTable, so the typed collection from GetDepts is converted
		  // before it is returned.
		  return entities.ConvertTo();
		}

		/// <summary>
		/// 获取查询条件
		/// </summary>
		private QueryEntity GetQuery()
		{
		  QueryEntity entity = new QueryEntity(gridNav.PageIndex,gridNav.PageSize);
		  QueryWhereEntity whereEntity ;
		  // A search box adds a Like condition only when it holds text. With both boxes empty, the
		  // query carries just the page index and size.
		  if (this.txtDeptName.Value.Length>0)
		  {
			whereEntity = new QueryWhereEntity();
			whereEntity.FieldName ="p.dept_name";
			whereEntity.CompareType = PelraRo.Framework.Common.Enum.CompareTypeEnum.Like;
			whereEntity.FieldValue = this.txtDeptName.Value;
			entity.WhereEntities.Add(whereEntity); 
		  } 
		  if (this.txtDeptDesc.Value.Length>0)
		  {
			whereEntity = new QueryWhereEntity();
			whereEntity.FieldName ="DeptDesc";
			whereEntity.CompareType = PelraRo.Framework.Common.Enum.CompareTypeEnum.Like;
			whereEntity.FieldValue = this.txtDeptDesc.Value;
			entity.WhereEntities.Add(whereEntity); 
		  }

		  return entity;
		}

		/// <summary>
		/// 删除数据
		/// </summary>
		private void btnDelete_ServerClick(object sender, System.EventArgs e)
		{
		  string selected = Request.Form["chkSelect"];
		  // Checkboxes that share the name chkSelect post their values as one comma-joined string.
		  // When nothing is checked the value is null, which becomes an empty array, so the loop
		  // deletes nothing.
		  string[] ids = selected == null ? new string[0] : selected.Split(',');
		  DeptBLL bll = new DeptBLL();
		  foreach (string item in ids)
		  {
			bll.Delete(item);
			
		  }
		  btnQuery_ServerClick(sender, e);
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
		
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.gridNav.PageIndexChanged += new System.EventHandler(this.gridNav_PageIndexChanged);
			this.btnQuery.ServerClick += new System.EventHandler(this.btnQuery_ServerClick);
			this.btnDelete.ServerClick += new System.EventHandler(this.btnDelete_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
