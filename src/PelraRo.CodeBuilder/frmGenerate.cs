/*
 * Writes C# source files for one database table from column metadata held in a DataTable. The
 * public fields m_tableName, m_desc and m_dt must be set before the form loads. Load copies
 * m_tableName into the table and entity text boxes, and the generators read m_desc and m_dt.
 * Clicking Generate checks the text boxes, writes the entity and entity-collection files every
 * time, and then writes the BLL and DAL files when their boxes are checked. Each generator reads
 * the text boxes again, builds the whole file in a StringBuilder and writes it to the output
 * folder, replacing any file of the same name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace PelraRo.CodeBuilder
{
	/// <summary>
	/// 获取数据表
	/// </summary>
	public class frmGenerate : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtEntityName;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtTableName;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.CheckBox chkDAL;
		private System.Windows.Forms.CheckBox chkBLL;
		/// <summary>
		/// Holds the middle segment of every generated namespace, as in
		/// "&lt;root&gt;.&lt;system&gt;.Entity", and the system-name line of each file header. It
		/// defaults to "WCF".
		/// </summary>
		private System.Windows.Forms.TextBox txtSystem;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Holds the output folder shared by all four generators. It defaults to "c:\". Each file
		/// name is joined to it with Path.Combine.
		/// </summary>
		private System.Windows.Forms.TextBox txtFile;
		private System.Windows.Forms.Button btnGenerate;
		/// <summary>
		/// Holds the table description, which is placed in each file header and class summary with
		/// a suffix for the file's role. A null value concatenates as an empty string, so the
		/// headers still build.
		/// </summary>
		public string m_desc;
		/// <summary>
		/// Is read only by frmGenerate_Load. The generators take the table name from txtTableName,
		/// so an edit in the box wins over this field.
		/// </summary>
		public string m_tableName;
		/// <summary>
		/// Holds one row per table column. GenerateEntity reads the columns for field type, field
		/// name, entity (property) name and description, plus the flags for primary key, query,
		/// insert and update. It must be non-null before Generate is clicked, because
		/// GenerateEntity walks its Rows.
		/// </summary>
		public DataTable m_dt;
		private System.Windows.Forms.CheckBox chkEntity;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public frmGenerate()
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
			// Only an explicit Dispose releases the designer container. A finalizer call skips it,
			// and the base class runs in both cases.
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
			this.label4 = new System.Windows.Forms.Label();
			this.txtEntityName = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtTableName = new System.Windows.Forms.TextBox();
			this.btnExit = new System.Windows.Forms.Button();
			this.chkDAL = new System.Windows.Forms.CheckBox();
			this.chkBLL = new System.Windows.Forms.CheckBox();
			this.txtSystem = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.txtFile = new System.Windows.Forms.TextBox();
			this.btnGenerate = new System.Windows.Forms.Button();
			this.chkEntity = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(40, 78);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(54, 17);
			this.label4.TabIndex = 16;
			this.label4.Text = "实体名：";
			// 
			// txtEntityName
			// 
			this.txtEntityName.Location = new System.Drawing.Point(136, 74);
			this.txtEntityName.Name = "txtEntityName";
			this.txtEntityName.Size = new System.Drawing.Size(336, 21);
			this.txtEntityName.TabIndex = 13;
			this.txtEntityName.Text = "";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(40, 37);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 17);
			this.label1.TabIndex = 14;
			this.label1.Text = "表名：";
			// 
			// txtTableName
			// 
			this.txtTableName.Location = new System.Drawing.Point(136, 33);
			this.txtTableName.Name = "txtTableName";
			this.txtTableName.Size = new System.Drawing.Size(336, 21);
			this.txtTableName.TabIndex = 11;
			this.txtTableName.Text = "";
			// 
			// btnExit
			// 
			this.btnExit.Location = new System.Drawing.Point(400, 240);
			this.btnExit.Name = "btnExit";
			this.btnExit.TabIndex = 29;
			this.btnExit.Text = "退出";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// chkDAL
			// 
			this.chkDAL.Checked = true;
			this.chkDAL.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkDAL.Location = new System.Drawing.Point(224, 204);
			this.chkDAL.Name = "chkDAL";
			this.chkDAL.Size = new System.Drawing.Size(80, 24);
			this.chkDAL.TabIndex = 28;
			this.chkDAL.Text = "生成DAL";
			// 
			// chkBLL
			// 
			this.chkBLL.Checked = true;
			this.chkBLL.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkBLL.Location = new System.Drawing.Point(136, 204);
			this.chkBLL.Name = "chkBLL";
			this.chkBLL.Size = new System.Drawing.Size(80, 24);
			this.chkBLL.TabIndex = 27;
			this.chkBLL.Text = "生成BLL";
			// 
			// txtSystem
			// 
			this.txtSystem.Location = new System.Drawing.Point(136, 116);
			this.txtSystem.Name = "txtSystem";
			this.txtSystem.Size = new System.Drawing.Size(336, 21);
			this.txtSystem.TabIndex = 26;
			this.txtSystem.Text = "WCF";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(40, 120);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(66, 17);
			this.label5.TabIndex = 25;
			this.label5.Text = "命名空间：";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(40, 160);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(91, 17);
			this.label3.TabIndex = 22;
			this.label3.Text = "代码存放路径：";
			// 
			// txtFile
			// 
			this.txtFile.Location = new System.Drawing.Point(136, 156);
			this.txtFile.Name = "txtFile";
			this.txtFile.Size = new System.Drawing.Size(336, 21);
			this.txtFile.TabIndex = 20;
			this.txtFile.Text = "c:\\";
			// 
			// btnGenerate
			// 
			this.btnGenerate.Location = new System.Drawing.Point(312, 240);
			this.btnGenerate.Name = "btnGenerate";
			this.btnGenerate.TabIndex = 21;
			this.btnGenerate.Text = "生成";
			this.btnGenerate.Click += new System.EventHandler(this.btnGenerate_Click);
			// 
			// chkEntity
			// 
			this.chkEntity.Checked = true;
			this.chkEntity.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEntity.Enabled = false;
			this.chkEntity.Location = new System.Drawing.Point(40, 204);
			this.chkEntity.Name = "chkEntity";
			this.chkEntity.Size = new System.Drawing.Size(88, 24);
			this.chkEntity.TabIndex = 30;
			this.chkEntity.Text = "生成Entity";
			// 
			// frmGenerate
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(514, 288);
			this.Controls.Add(this.chkEntity);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.chkDAL);
			this.Controls.Add(this.chkBLL);
			this.Controls.Add(this.txtSystem);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtFile);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtEntityName);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtTableName);
			this.Controls.Add(this.btnGenerate);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmGenerate";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "生成";
			this.Load += new System.EventHandler(this.frmGenerate_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void btnLoad_Click(object sender, System.EventArgs e)
		{		
		}		

		/// <summary>
		/// Fills the form from the fields set before it was shown. The entity name defaults to the
		/// table name plus "Entity", because the BLL and DAL generators strip that suffix back off.
		/// For example, table "User" gives entity "UserEntity", then "UserBLL" and "UserDAL". A
		/// null m_tableName leaves the table box empty and the entity box "Entity", so Generate is
		/// refused until the user types a table name.
		/// </summary>
		private void frmGenerate_Load(object sender, System.EventArgs e)
		{
			txtTableName.Text = m_tableName;
			txtEntityName.Text = m_tableName + "Entity";
		}

		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs the generators in a fixed order once every text box holds something. Each generator
		/// opens its file before building content, so a missing folder or bad path throws from the
		/// first StreamWriter. In that case no later file is written and no completion message
		/// appears.
		/// </summary>
		private void btnGenerate_Click(object sender, System.EventArgs e)
		{
			// Each field is trimmed only for this emptiness check. The generators below use the
			// raw text, so surrounding spaces end up in file names, namespaces and class names.
			// GenerateBLL and GenerateDAL strip six characters ("Entity") off the entity name, so
			// a shorter name counts as missing.
			if (txtFile.Text.Trim() == "" ||
				txtTableName.Text.Trim() == "" ||
				txtEntityName.Text.Trim() == "" ||
				txtEntityName.Text.Length < 6 ||
				txtSystem.Text.Trim() == "")
			{
				// The form stays open after this message, so the user can fill in the fields and
				// click again.
				MessageBox.Show("请输入相关参数!");
			}
			else
			{
				// The entity file is written first, then its collection class. The collection
				// refers to the entity class by the same text-box name.
				GenerateEntity();
				GenerateEntities();
				// BLL and DAL are written independently. The generated BLL refers to a "<base>DAL"
				// class, so leaving DAL unchecked only compiles if that class already exists in
				// the target project.
				if (chkBLL.Checked==true)
				{
					GenerateBLL();
				}
				if (chkDAL.Checked==true)
				{
					GenerateDAL();				
				}
				// The form closes only after every selected file has been written.
				MessageBox.Show("完成！");
				this.Close();
			}
		}

		/// <summary>
		/// Writes the entity class file named after txtEntityName. It makes two passes over m_dt.
		/// The first pass declares a private backing field per column, and the second emits a
		/// mapped public property for each one. Both passes skip the same rows with an empty field
		/// name, so each backing field gets exactly one property.
		/// </summary>
		private void GenerateEntity()
		{
			string type;
			string name;
			string entityName;
			string desc;
			string isPK;
			string isSelect;
			string isInsert;
			string isUpdate;

			// These values are used as typed, untrimmed, in the header, the namespace, the table
			// attribute and the class name.
			string system = txtSystem.Text;
			string tableName = txtTableName.Text;
			string className = txtEntityName.Text;
			// The file is written inside the folder, whether or not its text ends with a
			// separator. For example, "c:\out" plus "UserEntity" writes "c:\out\UserEntity.cs".
			string fileName = System.IO.Path.Combine(txtFile.Text, txtEntityName.Text +".cs");
			string enter = "\r\n";
			string t1 = "\t";
			string t2 = t1 + t1;
			string t3 = t1 + t1 + t1;
			StringBuilder strContent = new StringBuilder();
			// Opened with append set to false, so an existing file of this name is overwritten.
			// Encoding.Unicode writes UTF-16 little-endian with a byte-order mark.
			System.IO.StreamWriter myWriter = new System.IO.StreamWriter(fileName,false,System.Text.Encoding.Unicode);
			strContent.Append("/*"+enter);
			strContent.Append("版权信息：版权所有(C) 2006，PelraRo Corporation"+enter);
			strContent.Append("系统名称："+system+enter);
			strContent.Append("作    者：SampleAuthor"+enter);
			// The date follows the current culture's short date format, so the header text varies
			// by machine.
			strContent.Append("完成日期："+DateTime.Now.ToShortDateString()+enter);
			strContent.Append("内容摘要："+m_desc+"实体类"+enter);
			strContent.Append("*/"+enter);
			strContent.Append(enter);
			strContent.Append("using System;"+enter);
			strContent.Append("using System.Data;"+enter);
			strContent.Append("using System.Runtime.Serialization;"+enter+enter);
			strContent.Append("using PelraRo.Framework.Common;"+enter);
			strContent.Append("using PelraRo.Framework.Common.Entities;"+enter);
			strContent.Append("using PelraRo.Framework.Common.Entity;"+enter);
			strContent.Append("using PelraRo.Framework.Common.Enum;"+enter);
			strContent.Append(enter);
			// The collection and BLL files import this same namespace, "<root>.<system>.Entity",
			// so all of them must use the same txtSystem value.
			strContent.Append("namespace PelraRo."+system+".Entity"+enter);
			strContent.Append("{"+enter);
			strContent.Append(t1+"/// <summary>"+enter);
			strContent.Append(t1+"/// "+m_desc+"实体类"+enter);
			strContent.Append(t1+"/// </summary>"+enter);
			strContent.Append(t1+"[Serializable]"+enter);
			// Maps the generated class to the table named in the text box, not to m_tableName.
			strContent.Append(t1+"[ORMaping(TableName=\""+tableName+"\")]"+enter);
			strContent.Append(t1+ "public class " + className + " : BaseEntity" + enter);
			strContent.Append(t1+"{"+enter);
			
			// Declares one backing field per column, named "m_" plus the database field name. For
			// example, a row with type "string" and field name "UserID" yields "private string
			// m_UserID;". The type text is copied verbatim, so it must already be a valid C# type
			// name.
			for (int i=0;i<m_dt.Rows.Count;i++)
			{
				// DataRow values that are DBNull convert to an empty string with ToString, which
				// the emptiness checks below rely on.
				type=m_dt.Rows[i]["字段类型"].ToString();
				name = m_dt.Rows[i]["字段名称"].ToString();
				entityName = m_dt.Rows[i]["实体名称"].ToString();
				desc = m_dt.Rows[i]["字段描述"].ToString();
				// A row with no field name produces nothing. Rows whose type is empty still emit a
				// field, which the generated class will not compile.
				if (name != "")
				{
					strContent.Append(t2+"// "+desc+enter);
					strContent.Append(t2+"private "+type+" m_"+name+";"+enter);
				}
			}
			strContent.Append(enter);
			// Emits the public properties in the same row order as the fields, each tagged with
			// ORMaping flags.
			for (int i=0;i<m_dt.Rows.Count;i++)
			{
				type=m_dt.Rows[i]["字段类型"].ToString();
				name = m_dt.Rows[i]["字段名称"].ToString();
				entityName = m_dt.Rows[i]["实体名称"].ToString();
				desc = m_dt.Rows[i]["字段描述"].ToString();
				// Lowercasing turns a boolean cell's "True" or "False" into the C# literals true
				// and false, which are written straight into the attribute.
				isPK = m_dt.Rows[i]["主键"].ToString().ToLower();
				isSelect = m_dt.Rows[i]["查询"].ToString().ToLower();
				isInsert = m_dt.Rows[i]["插入"].ToString().ToLower();
				isUpdate = m_dt.Rows[i]["更新"].ToString().ToLower();
				// A missing flag becomes false. For example, a row with 主键 = True and the other
				// three flags empty yields
				// IsPK=true,IsSelected=false,IsInserted=false,IsUpdated=false.
				isPK = isPK==""?"false":isPK;
				isSelect = isSelect==""?"false":isSelect;
				isInsert = isInsert==""?"false":isInsert;
				isUpdate = isUpdate==""?"false":isUpdate;
				if (name != "")
				{
					strContent.Append(t2+"/// <summary>"+enter);
					strContent.Append(t2+"/// "+desc+" "+ enter);
					strContent.Append(t2+"/// (FieldName="+name+",IsPK="+isPK+",IsSelected="+isSelect+",IsInserted="+isInsert+",IsUpdated="+isUpdate+")"+enter);
					strContent.Append(t2+"/// </summary>"+enter);
					strContent.Append(t2+"[ORMaping(FieldName=\""+name+"\",IsPK="+isPK+",IsSelected="+isSelect+",IsInserted="+isInsert+",IsUpdated="+isUpdate+")]"+enter);
					// The property is named from the entity-name column, while its getter and
					// setter use the field-name column. The two names can differ, as with field
					// "user_id" behind property "UserID".
					strContent.Append(t2+"public "+type+" "+entityName+enter);
					strContent.Append(t2+"{"+enter);
					strContent.Append(t3+"get {return m_"+name+";}"+enter);
					strContent.Append(t3+"set {m_"+name+" = value;}"+enter);
					strContent.Append(t2+"}"+enter+enter);
				}
			}
		
			strContent.Append(t1 + "}" + enter);
			strContent.Append("}" + enter);

			// WriteLine adds one more line break after the closing brace. Close flushes the
			// buffered text to disk.
			myWriter.WriteLine(strContent.ToString());
			myWriter.Close();
		}

		/// <summary>
		/// Writes a collection class deriving from BaseEntities for the entity class. Its strongly
		/// typed indexer and its GetItem, SetItem, Add, Remove, Clear and Count members cast to the
		/// entity type or pass straight through to the base class's untyped members.
		/// </summary>
		private void GenerateEntities()
		{
			string enter = "\r\n";
			string t1 = "\t";
			string t2 = t1 + t1;
			string t3 = t1 + t1 + t1;
			// The entity class name is read again from the text box. GenerateEntity used the same
			// text, so the two files agree.
			string system = txtSystem.Text;
			string className = txtEntityName.Text;
			// This drops the last character of the entity name and appends "ies". For example,
			// "UserEntity" becomes "UserEntities", which matches the entitiesName built in
			// GenerateBLL. A name ending in anything other than "y" still has its last letter
			// replaced. For example, "UserInfo" becomes "UserInfies". An empty name would make
			// Substring throw, but the emptiness check in btnGenerate_Click runs first.
			string newClass = className.Substring(0,className.Length-1)+"ies";
			string fileName = System.IO.Path.Combine(txtFile.Text, newClass +".cs");
			StringBuilder strContent = new StringBuilder();
			System.IO.StreamWriter myWriter = new System.IO.StreamWriter(fileName,false,System.Text.Encoding.Unicode);
			strContent.Append("/*"+enter);
			strContent.Append("版权信息：版权所有(C) 2006，PelraRo Corporation"+enter);
			strContent.Append("系统名称："+system+enter);
			strContent.Append("作    者：SampleAuthor"+enter);
			strContent.Append("完成日期："+DateTime.Now.ToShortDateString()+enter);
			strContent.Append("内容摘要："+m_desc+"实体集合类"+enter);
			strContent.Append("*/"+enter);
			strContent.Append(enter);
			strContent.Append("using System;"+enter+enter);
			strContent.Append("using PelraRo.Framework.Common.Entities;"+enter);
			strContent.Append("using PelraRo.Framework.Common.Entity;"+enter+enter);
			// Imports the entity namespace written by GenerateEntity, so the collection can name
			// the entity class without qualifying it.
			strContent.Append("using PelraRo."+system+".Entity;"+enter);
			strContent.Append(enter);
			strContent.Append("namespace PelraRo."+system+".Entities"+enter);
			strContent.Append("{"+enter);
			strContent.Append(t1+"/// <summary>"+enter);
			strContent.Append(t1+"/// "+m_desc+"实体集合类"+enter);
			strContent.Append(t1+"/// </summary>"+enter);
			strContent.Append(t1+"[Serializable]"+enter);
			// The namespace ends in ".Entities", which is the namespace GenerateBLL imports to
			// reach this class.
			strContent.Append(t1+"public class "+newClass+" : BaseEntities"+enter);
			strContent.Append(t1+"{"+enter);
			strContent.Append(t2+"#region 自动生成的代码"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 构造器"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"public "+newClass+"()"+enter);
			strContent.Append(t2+"{"+enter);
			// The generated constructor assigns a fresh instance of the entity class to base.ID.
			strContent.Append(t3+"base.ID = new "+className+"();"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 通过索引器获取"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			// The generated indexer goes through GetItem and SetItem, so the cast from the base's
			// stored entity happens in one place.
			strContent.Append(t2+"public "+className+" this[int index]"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"get {return this.GetItem(index);}"+enter);
			strContent.Append(t3+"set {this.SetItem(value, index);}"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 通过索引获取"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\"index\">索引</param>"+enter);
			strContent.Append(t2+"/// <returns>实体</returns>"+enter);
			strContent.Append(t2+"public "+className+" GetItem(int index)"+enter);
			strContent.Append(t2+"{"+enter);
			// The generated cast throws InvalidCastException if the base holds an entity of
			// another type at that index.
			strContent.Append(t3+"return ("+className+")base.GetEntity(index);"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 通过索引设置"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\"entity\">实体</param>"+enter);
			strContent.Append(t2+"/// <param name=\"index\">索引</param>"+enter);
			strContent.Append(t2+"public void SetItem("+className+" entity, int index)"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"base.SetEntity(entity, index);"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 增加"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\"entity\">实体</param>"+enter);
			strContent.Append(t2+"public void Add("+className+" entity)"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"base.AddEntity(entity);"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 通过索引获取"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\"index\">索引</param>"+enter);
			strContent.Append(t2+"public void Remove(int index)"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"base.RemoveEntity(index);"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 全部移除"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"public void Clear()"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"base.ClearEntity();"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 获取个数"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"public int Count"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"get {return base.CountEntity();}"+enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"#endregion"+enter);
			strContent.Append(t1 + "}" + enter);
			strContent.Append("}" + enter);

			myWriter.WriteLine(strContent.ToString());
			myWriter.Close();
		}

		/// <summary>
		/// Writes a business-logic class deriving from TransactionScope. Each generated method
		/// creates its own "&lt;base&gt;DAL" instance. Read methods wrap the DAL call in try/catch
		/// and pass errors to ErrorHandler. Write methods begin a transaction, bind the DAL to it
		/// with SyncTrans, commit on success and roll back in the catch.
		/// </summary>
		private void GenerateBLL()
		{
			string system = txtSystem.Text;
			// This strips exactly six trailing characters, the length of "Entity", then appends
			// "BLL". For example, "UserEntity" becomes "UserBLL". btnGenerate_Click refuses an
			// entity name shorter than six characters before any file is written.
			string className = txtEntityName.Text.Substring(0,txtEntityName.Text.Length-6)+"BLL";
			// The three characters just appended are removed again, giving the base name. For
			// example, "UserBLL" becomes baseName "User" and variableName "user".
			string baseName = className.Substring(0, className.Length-3);
			// The whole base name is lowercased, not only its first letter. For example,
			// "UserInfo" gives the variables "userinfo" and "userinfos".
			string variableName = baseName.ToLower();
			string fileName = System.IO.Path.Combine(txtFile.Text, className +".cs");
			// Rebuilt from the base name, so it matches the entity class only when the entity name
			// ends in "Entity". For example, "UserRecord" gives baseName "User" and entityName
			// "UserEntity", while GenerateEntity wrote "UserRecord".
			string entityName = baseName+"Entity";
			// Matches the collection class written by GenerateEntities only for names ending in
			// "Entity". "UserEntity" becomes "UserEntities" in both places.
			string entitiesName = baseName+ "Entities";
			string enter = "\r\n";
			string t1 = "\t";
			string t2 = t1 + t1;
			string t3 = t1 + t1 + t1;
			string t4 = t1 + t1 + t1 + t1;
			string t5 = t1 + t1 + t1 + t1 + t1;
			StringBuilder strContent = new StringBuilder();
			System.IO.StreamWriter myWriter = new System.IO.StreamWriter(fileName,false,System.Text.Encoding.Unicode);
			strContent.Append("/*"+enter);
			strContent.Append("版权信息：版权所有(C) 2006，PelraRo Corporation"+enter);
			strContent.Append("系统名称："+system+enter);
			strContent.Append("作    者：SampleAuthor"+enter);
			strContent.Append("完成日期："+DateTime.Now.ToShortDateString()+enter);
			strContent.Append("内容摘要："+m_desc+"业务逻辑类"+enter);
			strContent.Append("*/"+enter);
			strContent.Append(enter);
			strContent.Append("using System;" + enter);
			strContent.Append("using System.Data;" + enter + enter);
			strContent.Append("using PelraRo.Framework.Common;" + enter);
			strContent.Append("using PelraRo.Framework.Common.Entities;" + enter);
			strContent.Append("using PelraRo.Framework.Common.Entity;" + enter);
			strContent.Append("using PelraRo.Framework.Common.Enum;" + enter);
			strContent.Append("using PelraRo.Framework.DataAccess;" + enter + enter);
			strContent.Append("using PelraRo." + system + ".DAL;" + enter);
			strContent.Append("using PelraRo." + system + ".Entities;" + enter);
			strContent.Append("using PelraRo." + system + ".Entity;" + enter);
			strContent.Append(enter);
			strContent.Append("namespace PelraRo." + system + ".BLL" + enter);
			strContent.Append("{" + enter);
			strContent.Append(t1 + "/// <summary>" + enter);
			strContent.Append(t1+"/// "+m_desc+"业务逻辑类"+enter);
			strContent.Append(t1 + "/// </summary>" + enter);
			strContent.Append(t1 + "public class " + className + " : TransactionScope" + enter);
			strContent.Append(t1 + "{" + enter);
			strContent.Append(t2+"#region 自动生成的代码"+enter+enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 获取实体"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\""+variableName+"ID\">ID</param>"+enter);
			strContent.Append(t2+"/// <returns>实体</returns>"+enter);
			strContent.Append(t2+"public "+entityName+" GetEntity(string "+variableName+"ID)"+enter);
			strContent.Append(t2+"{"+enter);
			// The generated code sets a property named "<base>ID", such as user.UserID. It
			// compiles only if some m_dt row gives that entity name.
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+entityName+" "+variableName+" = new "+entityName+"();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+variableName+"."+baseName+"ID = "+variableName+"ID;"+enter);
			// The DAL fills from the entity carrying only the ID. ConvertFrom then copies the
			// result into the same instance.
			strContent.Append(t4+variableName+".ConvertFrom(dal.GetEntity("+variableName+"));"+enter);
			strContent.Append(t3+"}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);"+enter);
			strContent.Append(t3 + "}" + enter);
			// After a handled error the generated method still returns the entity, holding only
			// its ID.
			strContent.Append(t3+"return "+ variableName +";"+enter);
			strContent.Append(t2+"}"+enter +enter);
			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 获取实体集合"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\"query\">条件</param>"+enter);
			strContent.Append(t2+"/// <returns>实体集合</returns>"+enter);
			strContent.Append(t2+"public " + entitiesName + " GetEntities(QueryEntity query)" + enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+entityName+" "+variableName+" = new "+entityName+"();"+enter);
			// The query entity and the result collection are separate objects. The DAL gets the
			// empty entity together with the query.
			strContent.Append(t3+entitiesName+" "+variableName+"s = new "+entitiesName+"();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+variableName+"s.ConvertFrom(dal.GetEntities("+variableName+", query));"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3+"return "+variableName+"s;"+enter);
			strContent.Append(t2+"}"+enter+enter);

			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 获取实体个数"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <returns>个数</returns>"+enter);
			strContent.Append(t2+"public int GetEntitiesCount(QueryEntity query)"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+"int count = 0;"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+entityName+" "+variableName+" = new "+entityName+"();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			// On a handled error the generated method returns 0, because count keeps its initial
			// value.
			strContent.Append(t4+"count = dal.GetEntitiesCount("+variableName+", query);"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3+"return count;"+enter);
			strContent.Append(t2+"}"+enter+enter);

			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 新增"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\""+variableName+"\">实体</param>"+enter);
			strContent.Append(t2+"/// <returns>主键ID</returns>"+enter);
			strContent.Append(t2+"public string Insert("+baseName+"Entity "+variableName+")"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			// SyncTrans must run before any DAL write, so the insert joins the transaction that
			// Commit or Rollback later ends.
			strContent.Append(t4+"dal.SyncTrans(this.BeginTransaction());"+enter);
			strContent.Append(t4+""+enter);
			// The new key comes from dal.GetGuid() and is assigned before the insert. The
			// generated method returns that key even when the insert failed and was rolled back.
			strContent.Append(t4+variableName+"."+baseName+"ID = dal.GetGuid();"+enter);
			strContent.Append(t4+"dal.InsertEntity("+variableName+");"+enter);
			strContent.Append(t4+""+enter);
			strContent.Append(t4+"this.Commit();"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"this.Rollback();"+enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);" + enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 +"return "+ variableName +"."+baseName+"ID;"+enter);
			strContent.Append(t2+"}"+enter+enter);

			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 更新"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\""+variableName+"\">实体</param>"+enter);
			strContent.Append(t2+"public void Update(" + entityName + " " + variableName + ")" + enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"dal.SyncTrans(this.BeginTransaction());"+enter);
			strContent.Append(t4+""+enter);
			// This overload updates by the entity alone. The overload below also passes a query
			// condition to the DAL.
			strContent.Append(t4+"dal.UpdateEntity("+variableName+");"+enter);
			strContent.Append(t4+""+enter);
			strContent.Append(t4+"this.Commit();"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"this.Rollback();"+enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);" + enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t2+"}"+enter+enter);

			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 更新"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\""+variableName+"\">实体</param>"+enter);
			strContent.Append(t2+"/// <param name=\"query\">条件</param>"+enter);
			strContent.Append(t2+"public void Update(" + entityName + " " + variableName + ", QueryEntity query)" + enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"dal.SyncTrans(this.BeginTransaction());"+enter);
			strContent.Append(t4+""+enter);
			strContent.Append(t4+"dal.UpdateEntity("+variableName+", query);"+enter);
			strContent.Append(t4+""+enter);
			strContent.Append(t4+"this.Commit();"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"this.Rollback();"+enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);" + enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t2+"}"+enter+enter);

			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 删除"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\""+variableName+"ID\">ID</param>"+enter);
			strContent.Append(t2+"public void Delete(string "+variableName+"ID)"+enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+entityName+" "+variableName+" = new "+entityName+"();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"dal.SyncTrans(this.BeginTransaction());"+enter);
			strContent.Append(t4+""+enter);
			// Delete by ID builds an empty entity carrying only the key and hands it to the DAL
			// inside the transaction.
			strContent.Append(t4+variableName+"."+baseName+"ID = "+variableName+"ID;"+enter);
			strContent.Append(t4+"dal.DeleteEntity("+variableName+");"+enter);
			strContent.Append(t4+""+enter);
			strContent.Append(t4+"this.Commit();"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"this.Rollback();"+enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);" + enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t2+"}"+enter+enter);

			strContent.Append(t2+"/// <summary>"+enter);
			strContent.Append(t2+"/// 删除"+enter);
			strContent.Append(t2+"/// </summary>"+enter);
			strContent.Append(t2+"/// <param name=\"query\">条件</param>"+enter);
			strContent.Append(t2+"public void Delete(QueryEntity query)" + enter);
			strContent.Append(t2+"{"+enter);
			strContent.Append(t3+baseName+"DAL dal = new "+baseName+"DAL();"+enter);
			strContent.Append(t3+entityName+" "+variableName+" = new "+entityName+"();"+enter);
			strContent.Append(t3+"try" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"dal.SyncTrans(this.BeginTransaction());"+enter);
			strContent.Append(t4+""+enter);
			// The condition-based delete passes an empty entity along with the query, matching the
			// GetEntities pattern.
			strContent.Append(t4+"dal.DeleteEntity("+variableName+", query);"+enter);
			strContent.Append(t4+""+enter);
			strContent.Append(t4+"this.Commit();"+enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t3 + "catch (Exception ex)" + enter);
			strContent.Append(t3 + "{" + enter);
			strContent.Append(t4+"this.Rollback();"+enter);
			strContent.Append(t4+"ErrorHandler.HandleError(ex);" + enter);
			strContent.Append(t3 + "}" + enter);
			strContent.Append(t2+"}"+enter+enter);
			strContent.Append(t2+"#endregion"+enter);
			strContent.Append(t1 + "}" + enter);
			strContent.Append("}" + enter);

			myWriter.WriteLine(strContent.ToString());
			myWriter.Close();
		}

		/// <summary>
		/// Writes an empty data-access class skeleton. It holds only a placeholder comment for
		/// hand-written methods.
		/// </summary>
		private void GenerateDAL()
		{
			string system = txtSystem.Text;
			// Uses the same suffix stripping as GenerateBLL. For example, "UserEntity" becomes
			// "UserDAL", the class the generated BLL creates.
			string className = txtEntityName.Text.Substring(0,txtEntityName.Text.Length-6)+"DAL";
			string fileName = System.IO.Path.Combine(txtFile.Text, className +".cs");
			string enter = "\r\n";
			string t1 = "\t";
			string t2 = t1 + t1;
			string t3 = t1 + t1 + t1;
			StringBuilder strContent = new StringBuilder();
			System.IO.StreamWriter myWriter = new System.IO.StreamWriter(fileName,false,System.Text.Encoding.Unicode);
			strContent.Append("/*"+enter);
			strContent.Append("版权信息：版权所有(C) 2006，PelraRo Corporation"+enter);
			strContent.Append("系统名称："+system+enter);
			strContent.Append("作    者：SampleAuthor"+enter);
			strContent.Append("完成日期："+DateTime.Now.ToShortDateString()+enter);
			strContent.Append("内容摘要："+m_desc+"数据访问类"+enter);
			strContent.Append("*/"+enter);
			strContent.Append(enter);
			strContent.Append("using System;" + enter);
			strContent.Append("using System.Data;" + enter + enter);

			strContent.Append("using PelraRo.Framework.Common;" + enter);
			strContent.Append("using PelraRo.Framework.Common.Entities;" + enter);
			strContent.Append("using PelraRo.Framework.Common.Entity;" + enter);
			strContent.Append("using PelraRo.Framework.Common.Enum;" + enter);
			strContent.Append("using PelraRo.Framework.DataAccess;" + enter + enter);

			strContent.Append("using PelraRo."+system+".Entities;" + enter);
			strContent.Append("using PelraRo."+system+".Entity;" + enter);
			strContent.Append(enter);
			strContent.Append("namespace PelraRo."+system+".DAL" + enter);
			strContent.Append("{" + enter);
			strContent.Append(t1 + "/// <summary>" + enter);
			strContent.Append(t1 + "/// "+m_desc+"数据访问类" + enter);
			strContent.Append(t1 + "/// </summary>" + enter);
			// The class is internal, so the generated BLL can use it only when both files are
			// compiled into the same assembly.
			strContent.Append(t1 + "internal class " + className + " : Access" + enter);
			strContent.Append(t1 + "{" + enter);
			strContent.Append(""+t2+"// 在此添加你的方法" + enter);
			strContent.Append(t1 + "}" + enter);
			strContent.Append("}" + enter);
			myWriter.WriteLine(strContent.ToString());
			myWriter.Close();
		}
	}
}
