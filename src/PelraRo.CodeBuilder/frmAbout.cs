/*
 * An About dialog for the code generator: a fixed-size window centred on screen, with a picture, a
 * read-only text box and an OK button that closes it. The description text is assigned in the Load
 * handler, after InitializeComponent has left the box empty, so it is set again each time the form
 * opens.
 */
namespace PelraRo.CodeBuilder
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;


	public class frmAbout : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox txtRemark;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.LinkLabel linkLabel1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmAbout()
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
			// Designer components are released only when disposing is true, not on the finalizer
			// path.
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmAbout));
			this.txtRemark = new System.Windows.Forms.RichTextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.button1 = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// txtRemark
			// 
			this.txtRemark.BackColor = System.Drawing.SystemColors.HighlightText;
			this.txtRemark.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtRemark.Location = new System.Drawing.Point(200, 8);
			this.txtRemark.Name = "txtRemark";
			this.txtRemark.ReadOnly = true;
			this.txtRemark.Size = new System.Drawing.Size(368, 256);
			this.txtRemark.TabIndex = 0;
			this.txtRemark.Text = "";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(16, 8);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(176, 104);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 280);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(560, 8);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(488, 296);
			this.button1.Name = "button1";
			this.button1.TabIndex = 3;
			this.button1.Text = "确定";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.Location = new System.Drawing.Point(16, 301);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(256, 23);
			this.linkLabel1.TabIndex = 4;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "问题反馈：feedback@mail.example";
			// 
			// frmAbout
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(576, 327);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.linkLabel1,
																		  this.button1,
																		  this.groupBox1,
																		  this.pictureBox1,
																		  this.txtRemark});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAbout";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "关于C#代码生成器";
			this.Load += new System.EventHandler(this.frmAbout_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Closes the dialog without setting any result value.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frmAbout_Load(object sender, System.EventArgs e)
		{
			// Replaces the empty text left by the designer with the numbered feature list, lines
			// separated by CRLF.
			this.txtRemark.Text="关于C#代码生成器的说明：\r\n\r\n"
                +" 1. 多数据库的自动支持\r\n"
				+" 2. 事务的自动管理\r\n"
				+" 3. 实体与数据表映射功能（ORMapping）\r\n"
				+" 4. 分页功能的自动支持\r\n"
				+" 5. SQL语句的生成功能\r\n"
				+" 6. 异常处理的支持\r\n"
				+" 7. 系统日志的记录功能\r\n"
				+" 8. 通用的校验类功能\r\n"
				+" 9. 通用的对话框功能\r\n"
				+" 10. 通用的导入导出功能\r\n"
				+" 11. 短信功能的支持\r\n"
				+" 12. 扫描功能的支持\r\n"
				+" 13. 条码功能的支持\r\n"
				+" 14. 通用报表功能的支持\r\n"
				+" 15. AJAX框架的支持 ";
		}

	}
}
