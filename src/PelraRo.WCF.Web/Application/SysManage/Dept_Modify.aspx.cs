/*
 * Edits one department, chosen by the ID query-string value. On the first non-postback load with a
 * non-empty ID, Page_Load reads the record through DeptBLL.GetDept and fills the hidden IDs, the
 * parent and organization names and the text boxes. On postbacks those controls keep whatever the
 * browser posts. The save click builds a new DeptEntity from m_id and the current control values
 * and calls DeptBLL.Update. On success it runs script that alerts, refreshes the opener window and
 * closes this one; an exception shows its message instead.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelraRo.Framework.Web;
using PelraRo.Framework.Common.Entity;
using PelraRo.Framework.Common.Entities;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Extension.Organization;

namespace PelraRo.WCF.Web.Application.SysManage
{
	public class DeptModify : WebPage
	{
		protected HtmlInputText txtDeptName;
		protected HtmlInputText txtDeptDesc;
		protected HtmlInputHidden hidParentID;
		protected HtmlInputHidden hidOrganID;
		protected HtmlInputText txtParentName;
		protected HtmlInputText txtOrganName;
		protected HtmlInputButton btnSave;

		private string m_id="";

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Read on every request, postbacks included, so that btnSave_ServerClick, which runs
			// after Load, has the ID from the same URL.
			m_id = Request.QueryString["ID"];
			if (!Page.IsPostBack && m_id != null && m_id != "")
			{ 
				DeptBLL bll = new DeptBLL();
				DeptEntity entity = bll.GetDept(m_id);
				hidParentID.Value = entity.ParentID;
				txtParentName.Value = entity.ParentName;
				hidOrganID.Value = entity.OrganID;
				txtOrganName.Value = entity.OrganName;
				txtDeptName.Value = entity.DeptName;
				txtDeptDesc.Value = entity.DeptDesc;
			}
		}

		private void btnSave_ServerClick(object sender, System.EventArgs e)
		{
		  try 
		  {
			DeptBLL bll=new DeptBLL();
			DeptEntity entity=new DeptEntity();
			entity.DeptID = m_id;
			entity.ParentID = this.hidParentID.Value;
			entity.ParentName = this.txtParentName.Value;
			entity.OrganID = this.hidOrganID.Value;
			entity.OrganName = this.txtOrganName.Value;
			entity.DeptName = this.txtDeptName.Value;
			entity.DeptDesc = this.txtDeptDesc.Value;

			bll.Update(entity);
					  
			this.RunScript("alert('记录已保存！');window.opener.refresh();window.close();");
		  }
		  catch (Exception ex)
		  {
			this.MessageBox(ex.Message); 
		  }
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
			this.btnSave.ServerClick += new System.EventHandler(this.btnSave_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
