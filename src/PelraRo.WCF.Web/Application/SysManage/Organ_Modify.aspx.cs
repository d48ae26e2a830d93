/*
 * Edits one organization, chosen by the ID query-string value. The first non-postback load with a
 * non-empty ID reads the record through OrganBLL.GetEntity into the name and description boxes.
 * The save click builds a new OrganEntity from m_id and those boxes and sends it to
 * OrganBLL.Update, together with a query whose OrganID equals m_id. It then runs script that
 * alerts, refreshes the opener and closes the window; errors appear in a message box.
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
	public class OrganModify : WebPage
	{
		protected HtmlInputText txtOrganName;
		protected HtmlInputButton btnSave;
		protected HtmlInputText txtOrganDesc;

		string m_id;	

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Assigned on every request so that the save handler, which runs after Load on the
			// postback, sees the same ID.
			m_id = Request.QueryString["ID"];
			if (!Page.IsPostBack && m_id != null && m_id != "")
			{
			  OrganBLL bll=new OrganBLL();
			  OrganEntity entity = bll.GetEntity(m_id);
			  this.txtOrganName.Value = entity.OrganName;
			  this.txtOrganDesc.Value = entity.OrganDesc;
			}
		}

		private void btnSave_ServerClick(object sender, System.EventArgs e)
		{
		  try 
		  {
			QueryEntity queryEntity=new QueryEntity();
			queryEntity.BuildQueryWhere("OrganID", CompareTypeEnum.Equal, this.m_id);

			OrganBLL bll=new OrganBLL();
			OrganEntity entity=new OrganEntity();
			entity.OrganID = this.m_id;
			entity.OrganName = this.txtOrganName.Value;
			entity.OrganDesc = this.txtOrganDesc.Value;
					
			bll.Update(entity,queryEntity);
					  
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
