/*
 * Main window and entry point of the code builder. On load it shows the login dialog; the chosen
 * database type selects an IDBUtil implementation, the credentials are copied into it, and the
 * tree is filled with a root named after the database holding 表 and 视图 groups, each table or view
 * a leaf whose Tag holds its description. Double-clicking a leaf loads its columns into m_dt,
 * records the node in m_node and binds the grid. Toolbar buttons are dispatched by their Tag
 * string; Generate and Save accept only a selected leaf with a non-empty grid and work from m_dt
 * and m_node, while Open only rebinds the grid from an XML file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace PelraRo.CodeBuilder
{
	/// <summary>
	/// frmMain 的摘要说明。
	/// </summary>
	public class frmMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel pnlMain;
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuLogin;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TreeView tvMain;
		private System.Windows.Forms.Splitter splitter1;
		private System.Windows.Forms.ToolBar toolbarMain;
		private System.Windows.Forms.DataGrid dgMain;
		private System.Windows.Forms.ToolBarButton tbGenerate;
		private System.Windows.Forms.ToolBarButton tbExit;
		private System.Windows.Forms.ToolBarButton tbLogin;
		private System.Windows.Forms.ToolBarButton sp1;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.ToolBarButton tbSave;
		private System.Windows.Forms.ToolBarButton tbOpen;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmMain()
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
			this.pnlMain = new System.Windows.Forms.Panel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.dgMain = new System.Windows.Forms.DataGrid();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.tvMain = new System.Windows.Forms.TreeView();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.toolbarMain = new System.Windows.Forms.ToolBar();
			this.tbLogin = new System.Windows.Forms.ToolBarButton();
			this.tbGenerate = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.tbOpen = new System.Windows.Forms.ToolBarButton();
			this.tbSave = new System.Windows.Forms.ToolBarButton();
			this.sp1 = new System.Windows.Forms.ToolBarButton();
			this.tbExit = new System.Windows.Forms.ToolBarButton();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuLogin = new System.Windows.Forms.MenuItem();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.pnlMain.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgMain)).BeginInit();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.panel1);
			this.pnlMain.Controls.Add(this.statusBar1);
			this.pnlMain.Controls.Add(this.toolbarMain);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(624, 345);
			this.pnlMain.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.dgMain);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.tvMain);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 41);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(624, 282);
			this.panel1.TabIndex = 3;
			// 
			// dgMain
			// 
			this.dgMain.AllowNavigation = false;
			this.dgMain.AllowSorting = false;
			this.dgMain.DataMember = "";
			this.dgMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgMain.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dgMain.Location = new System.Drawing.Point(267, 0);
			this.dgMain.Name = "dgMain";
			this.dgMain.Size = new System.Drawing.Size(357, 282);
			this.dgMain.TabIndex = 7;
			// 
			// splitter1
			// 
			this.splitter1.Location = new System.Drawing.Point(264, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 282);
			this.splitter1.TabIndex = 6;
			this.splitter1.TabStop = false;
			// 
			// tvMain
			// 
			this.tvMain.Dock = System.Windows.Forms.DockStyle.Left;
			this.tvMain.HideSelection = false;
			this.tvMain.ImageIndex = -1;
			this.tvMain.Location = new System.Drawing.Point(0, 0);
			this.tvMain.Name = "tvMain";
			this.tvMain.SelectedImageIndex = -1;
			this.tvMain.Size = new System.Drawing.Size(264, 282);
			this.tvMain.TabIndex = 5;
			this.tvMain.DoubleClick += new System.EventHandler(this.tvMain_DoubleClick);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 323);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Size = new System.Drawing.Size(624, 22);
			this.statusBar1.TabIndex = 2;
			this.statusBar1.Text = "就绪...";
			// 
			// toolbarMain
			// 
			this.toolbarMain.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolbarMain.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							this.tbLogin,
																							this.tbGenerate,
																							this.toolBarButton1,
																							this.tbOpen,
																							this.tbSave,
																							this.sp1,
																							this.tbExit});
			this.toolbarMain.DropDownArrows = true;
			this.toolbarMain.Location = new System.Drawing.Point(0, 0);
			this.toolbarMain.Name = "toolbarMain";
			this.toolbarMain.ShowToolTips = true;
			this.toolbarMain.Size = new System.Drawing.Size(624, 41);
			this.toolbarMain.TabIndex = 1;
			this.toolbarMain.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarMain_ButtonClick);
			// 
			// tbLogin
			// 
			this.tbLogin.Tag = "tbLogin";
			this.tbLogin.Text = "登录";
			// 
			// tbGenerate
			// 
			this.tbGenerate.Tag = "tbGenerate";
			this.tbGenerate.Text = "生成";
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// tbOpen
			// 
			this.tbOpen.Tag = "tbOpen";
			this.tbOpen.Text = "打开";
			// 
			// tbSave
			// 
			this.tbSave.Tag = "tbSave";
			this.tbSave.Text = "保存";
			// 
			// sp1
			// 
			this.sp1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.sp1.Tag = "sp1";
			// 
			// tbExit
			// 
			this.tbExit.Tag = "tbExit";
			this.tbExit.Text = "退出";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuItem1,
																					 this.menuItem4,
																					 this.menuItem8});
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuLogin,
																					  this.mnuExit});
			this.menuItem1.Text = "文件";
			// 
			// mnuLogin
			// 
			this.mnuLogin.Index = 0;
			this.mnuLogin.Text = "登录...";
			this.mnuLogin.Click += new System.EventHandler(this.mnuLogin_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 1;
			this.mnuExit.Text = "退出";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem5,
																					  this.menuItem6,
																					  this.menuItem7});
			this.menuItem4.Text = "编辑";
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 0;
			this.menuItem5.Text = "Cut";
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.Text = "Copy";
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 2;
			this.menuItem7.Text = "Paste";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 2;
			this.menuItem8.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuAbout});
			this.menuItem8.Text = "帮助";
			// 
			// mnuAbout
			// 
			this.mnuAbout.Index = 0;
			this.mnuAbout.Text = "关于";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(624, 345);
			this.Controls.Add(this.pnlMain);
			this.Menu = this.mainMenu;
			this.Name = "frmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "C#代码生成器V1.0";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.pnlMain.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dgMain)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Windows Forms needs the single-threaded apartment set by STAThread on the entry
			// point.
			Application.Run(new frmMain());
		}

		

		/// <summary>
		/// Column table from the last double-click, shared by the grid, GenerateCode and Save; Open
		/// rebinds the grid but leaves this unchanged.
		/// </summary>
		private System.Data.DataTable m_dt = null;
		/// <summary>
		/// The tree node whose columns m_dt holds; Generate and Save take its name and
		/// description, whichever node is selected since.
		/// </summary>
		private TreeNode m_node = null;
		/// <summary>
		/// The tree's tooltip; a new login replaces it.
		/// </summary>
		private ToolTip m_toolTip = null;
		/// <summary>
		/// Null until the first successful login; each later login replaces it.
		/// </summary>
		private IDBUtil m_dbUtil = null;
		private void OpenLogin()
		{
			frmLogin lg = new frmLogin();
			// Cancelling keeps the previous connection and tree as they were.
			if(lg.ShowDialog() != DialogResult.OK)
				return;
			else
			{
				// 0 selects Access, 1 SQL Server and 2 Oracle.
				switch(lg.DBType)
				{
					case 0:
						m_dbUtil = new AccessDBUtil();
						break;
					case 1:
						m_dbUtil = new SQLServerDBUtil();
						break;
					case 2:
						m_dbUtil = new OracleDBUtil();
						break;
				}
				m_dbUtil.DataBaseName = lg.DataBaseName;
				m_dbUtil.UserName = lg.UserName;
				m_dbUtil.Password = lg.Password;
				LoadDBInfo(lg.DBType);
			}
		}

		private void mnuLogin_Click(object sender, System.EventArgs e)
		{
			OpenLogin();
		}

		private void LoadDBInfo(int dbType)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				LoadDBInfo();
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				return;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}
		private void LoadDBInfo()
		{
			// GetTables runs before the tree is cleared, so a failing query leaves the previous
			// tree in place and the caller shows the error.
			System.Data.DataTable dtTable = m_dbUtil.GetTables();
			// The earlier tooltip is disposed first so repeated logins do not leave several
			// attached to the tree.
			if(m_toolTip != null)
				m_toolTip.Dispose();
			ToolTip tp = m_toolTip = new ToolTip();

			// Delays are in milliseconds: the tip appears after 1 s, stays 5 s, and takes 0.5 s to
			// reappear over the tree.
			tp.AutoPopDelay = 5000;
			tp.InitialDelay = 1000;
			tp.ReshowDelay = 500;

			tp.ShowAlways = true;



			tvMain.Nodes.Clear();
			TreeNode tnRoot = new TreeNode(m_dbUtil.DataBaseName);
			// Only the root gets a Tag; the two group nodes have none.
			tnRoot.Tag = "ROOT";
			tvMain.Nodes.Add(tnRoot);
			TreeNode tnTables = new TreeNode("表");
			tnRoot.Nodes.Add(tnTables);
			TreeNode tnViews = new TreeNode("视图");
			tnRoot.Nodes.Add(tnViews);
			foreach(System.Data.DataRow dr in dtTable.Rows)
			{
				TreeNode tnItem = new TreeNode(dr["table_name"].ToString());
				tnItem.Tag = dr["desc"].ToString();
				// Rows with any other type are not added to the tree.
				if(dr["table_type"].ToString() == "TABLE")
					tnTables.Nodes.Add(tnItem);
				if(dr["table_type"].ToString() == "VIEW")
					tnViews.Nodes.Add(tnItem);
			}
			tp.SetToolTip(tvMain,"双击显示表或视图的详细信息");
			tnRoot.Expand();
		}

		private void tvMain_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				Cursor = Cursors.WaitCursor;
				// Returning inside try still runs the finally block, so the cursor is restored.
				if(tvMain.SelectedNode == null)
					return;
				// Only nodes without children load columns; a group with no tables or views also
				// has none and passes this test.
				if(tvMain.SelectedNode.GetNodeCount(false) == 0)
				{
					m_dt = m_dbUtil.GetColumns(tvMain.SelectedNode.Text);
					m_node = tvMain.SelectedNode;
					dgMain.DataSource = m_dt;
				}
			}	
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				return;
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void toolbarMain_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			try
			{

			switch(e.Button.Tag.ToString())
			{
				case "tbLogin":
					OpenLogin();
					break;
				case "tbGenerate":
					GenerateCode();
					break;
				case "tbOpen":
					Open();
					break;
				case "tbSave":
					Save();
					break;
				case "tbExit":
					Application.Exit();
					break;
			}
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message);
				return;
			}
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void GenerateCode()
		{
			if(tvMain.SelectedNode == null)
			{
				if(tvMain.Nodes.Count > 0)
					MessageBox.Show("请选择表或视图!");
				else
					MessageBox.Show("请先登录!");
			}
			else if(tvMain.SelectedNode.GetNodeCount(false) != 0)
				MessageBox.Show("请选择表或视图!");
			else if(dgMain.DataSource == null || ((System.Data.DataTable)dgMain.DataSource).Rows.Count <= 0)
				MessageBox.Show("请选择表或视图!");
			else
			{
				frmGenerate fg = new frmGenerate();
				fg.m_dt = m_dt;
				// For Oracle the description is the empty string set by GetTables.
				fg.m_desc = m_node.Tag.ToString();
				fg.m_tableName = m_node.Text;
				// The dialog is modal and is disposed once it closes.
				fg.ShowDialog();
				fg.Dispose();
			}
		}

		private void Save()
		{
			if(tvMain.SelectedNode == null)
			{
				if(tvMain.Nodes.Count > 0)
					MessageBox.Show("请选择表或视图!");
				else
					MessageBox.Show("请先登录!");
			}
			else if(tvMain.SelectedNode.GetNodeCount(false) != 0)
				MessageBox.Show("请选择表或视图!");
			else if(dgMain.DataSource == null || ((System.Data.DataTable)dgMain.DataSource).Rows.Count <= 0)
				MessageBox.Show("请选择表或视图!");
			else
			{
				DataSet ds = new DataSet();
				// A DataTable can belong to only one DataSet at a time, so clearing the tables in
				// finally detaches m_dt and lets a later save add it again.
				ds.Tables.Add(m_dt);
				// The file name is built from the caption of the node the columns came from, and an
				// existing file of the same name is overwritten.
				try
				{
					ds.WriteXml(System.IO.Path.Combine(Environment.CurrentDirectory, m_node.Text + "实体文件.xml"));
				}
				finally
				{
					ds.Tables.Clear();
				}
				MessageBox.Show("文件已保存到" + Environment.CurrentDirectory);
				ds = null;
			}
		}

		private void Open()
		{
			OpenFileDialog of = new OpenFileDialog();
			if(of.ShowDialog() == DialogResult.OK)
			{
				DataSet ds = new DataSet();
				ds.ReadXml(of.FileName);
				// Only the first table of the file is shown; a file holding no table makes
				// Tables[0] throw, and the toolbar handler shows that error.
				dgMain.DataSource = ds.Tables[0];
				ds = null;
			}
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout fa = new frmAbout();
			fa.ShowDialog();
		}

		private void frmMain_Load(object sender, System.EventArgs e)
		{
			// Logging in on load fills the tree at start; cancelling leaves it empty, and
			// GenerateCode and Save then ask the user to log in.
			OpenLogin();
		}

	}
}
