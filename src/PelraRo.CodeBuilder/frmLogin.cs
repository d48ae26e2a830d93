/*
 * Dialog that collects database connection settings: a type picked from a fixed three-item list,
 * the database name, a user name and a masked password. The read-only properties read the controls
 * directly, so they reflect whatever is on the form when read. OK and Cancel, also bound to Enter
 * and Escape, close it with the matching DialogResult.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PelraRo.CodeBuilder
{
	/// <summary>
	/// 登录数据库
	/// </summary>
	public class frmLogin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cboDBType;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDataBaseName;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmLogin()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.cboDBType = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDataBaseName = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(32, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(66, 17);
			this.label1.TabIndex = 10;
			this.label1.Text = "数据库类型：";
			// 
			// cboDBType
			// 
			this.cboDBType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			// 项的顺序即 DBType 的取值：0 Access，1 SQL Server，2 Oracle
			this.cboDBType.Items.AddRange(new object[] {
														   "Access",
														   "SQL Server",
														   "Oracle"});
			this.cboDBType.Location = new System.Drawing.Point(128, 24);
			this.cboDBType.Name = "cboDBType";
			this.cboDBType.Size = new System.Drawing.Size(200, 20);
			this.cboDBType.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(32, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(54, 17);
			this.label2.TabIndex = 11;
			this.label2.Text = "数据库：";
			// 
			// txtDataBaseName
			// 
			this.txtDataBaseName.Location = new System.Drawing.Point(128, 60);
			this.txtDataBaseName.Name = "txtDataBaseName";
			this.txtDataBaseName.Size = new System.Drawing.Size(200, 21);
			this.txtDataBaseName.TabIndex = 1;
			this.txtDataBaseName.Text = "";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(32, 100);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 17);
			this.label3.TabIndex = 12;
			this.label3.Text = "用户名：";
			// 
			// txtUserName
			// 
			this.txtUserName.Location = new System.Drawing.Point(128, 96);
			this.txtUserName.Name = "txtUserName";
			this.txtUserName.Size = new System.Drawing.Size(200, 21);
			this.txtUserName.TabIndex = 2;
			this.txtUserName.Text = "";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(32, 136);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(42, 17);
			this.label4.TabIndex = 13;
			this.label4.Text = "密码：";
			// 
			// txtPassword
			// 
			this.txtPassword.Location = new System.Drawing.Point(128, 132);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 21);
			this.txtPassword.TabIndex = 3;
			this.txtPassword.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(168, 176);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "确定";
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(256, 176);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "取消";
			// 
			// frmLogin
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(362, 218);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtUserName);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtDataBaseName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.cboDBType);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmLogin";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "登录";
			this.Load += new System.EventHandler(this.frmLogin_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Read before the form has loaded, DBType is still -1.
		/// </summary>
		private void frmLogin_Load(object sender, System.EventArgs e)
		{
			// 总有一项选中，frmMain 的 switch 才能取到 0、1 或 2
			if(cboDBType.SelectedIndex < 0)
				cboDBType.SelectedIndex = 0;
		}

		/// <summary>
		/// 数据库类型：0 Access，1 SQL Server，2 Oracle
		/// </summary>
		public int DBType
		{
			// The value is the list position, so reordering the items in InitializeComponent
			// changes what each number means.
			get{return cboDBType.SelectedIndex;}
		}

		/// <summary>
		/// 数据库名
		/// </summary>
		public string DataBaseName
		{
			get{return txtDataBaseName.Text;}
		}

		/// <summary>
		/// 数据库用户名
		/// </summary>
		public string UserName
		{
			get{return txtUserName.Text;}
		}

		/// <summary>
		/// 数据库密码
		/// </summary>
		public string Password
		{
			// Returns plain text; PasswordChar only masks what is drawn.
			get{return txtPassword.Text;}
		}
	}
}
