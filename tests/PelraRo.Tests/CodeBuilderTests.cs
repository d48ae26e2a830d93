using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PelraRo.CodeBuilder;
using Xunit;

namespace PelraRo.Tests
{
	/// <summary>
	/// The code builder's jobs through its forms' own handlers, against the database stand-in
	/// (logged in as Oracle). The forms need an X display (.ci/run runs the tests under xvfb-run);
	/// the dialogs they open are answered by a timer on the same thread, as a user would.
	/// </summary>
	public class CodeBuilderTests
	{
		private const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

		private static object Get(object target, string field)
		{
			return target.GetType().GetField(field, Members).GetValue(target);
		}

		private static object Call(object target, string method, params object[] args)
		{
			foreach (MethodInfo m in target.GetType().GetMethods(Members))
			{
				if (m.Name == method && m.GetParameters().Length == args.Length)
					return m.Invoke(target, args);
			}
			throw new MissingMethodException(target.GetType().Name, method);
		}

		/// <summary>
		/// Runs the body on a thread of its own, where the forms and their message loops live.
		/// </summary>
		private static void OnUiThread(Action body)
		{
			Exception error = null;
			Thread thread = new Thread(() =>
			{
				try { body(); }
				catch (TargetInvocationException ex) { error = ex.InnerException; }
				catch (Exception ex) { error = ex; }
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the forms did not finish");
			if (error != null)
				throw new Exception(error.Message, error);
		}

		/// <summary>
		/// Answers the dialogs that open, in order: each step waits for an open form it accepts.
		/// Message boxes are closed and their text kept in Messages.
		/// </summary>
		private sealed class Dialogs
		{
			private readonly Queue<KeyValuePair<Func<Form, bool>, Action<Form>>> m_steps =
				new Queue<KeyValuePair<Func<Form, bool>, Action<Form>>>();
			private readonly System.Windows.Forms.Timer m_timer = new System.Windows.Forms.Timer();
			private readonly DateTime m_deadline = DateTime.Now.AddSeconds(30);
			public readonly List<string> Messages = new List<string>();

			public Dialogs()
			{
				m_timer.Interval = 50;
				m_timer.Tick += Tick;
				m_timer.Start();
			}

			public Dialogs When(Func<Form, bool> accepts, Action<Form> act)
			{
				m_steps.Enqueue(new KeyValuePair<Func<Form, bool>, Action<Form>>(accepts, act));
				return this;
			}

			public Dialogs On<T>(Action<T> act) where T : Form
			{
				return When(f => f is T, f => act((T)f));
			}

			/// <summary>Closes the next message box (Mono's MessageBoxForm) and keeps its text.</summary>
			public Dialogs Message()
			{
				return When(f => f.GetType().Name == "MessageBoxForm",
					f => { Messages.Add((string)Get(f, "msgbox_text")); f.Close(); });
			}

			private void Tick(object sender, EventArgs e)
			{
				if (DateTime.Now > m_deadline)
				{
					// A dialog that never came, or one nobody waited for: close what is open so
					// the test ends and fails.
					m_steps.Clear();
					foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
					{
						Messages.Add("left open: " + form.Text + " " + (form.GetType().Name == "MessageBoxForm" ? Get(form, "msgbox_text") : ""));
						form.Close();
					}
					m_timer.Stop();
					return;
				}
				if (m_steps.Count == 0)
					return;
				foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
				{
					if (form.Visible && m_steps.Peek().Key(form))
					{
						// Run after this tick: a dialog the step opens must not block the timer.
						Action<Form> act = m_steps.Dequeue().Value;
						Form target = form;
						form.BeginInvoke((MethodInvoker)delegate
						{
							try { act(target); }
							catch (Exception ex) { Messages.Add("left open: " + ex); target.Close(); }
						});
						return;
					}
				}
			}

			public void Done()
			{
				m_timer.Stop();
				Assert.True(m_steps.Count == 0 && !Messages.Exists(m => m.StartsWith("left open")),
					"a dialog the test waited for did not open: " + string.Join(" | ", Messages.ToArray()));
			}
		}

		private static TreeNode TableNode(frmMain main, string table)
		{
			TreeView tree = (TreeView)Get(main, "tvMain");
			foreach (TreeNode node in tree.Nodes[0].Nodes[0].Nodes)
			{
				if (node.Text == table)
					return node;
			}
			return null;
		}

		/// <summary>
		/// Logs in through frmLogin (Oracle, the stand-in database) and double-clicks the table.
		/// </summary>
		private static frmMain LoggedIn(string table)
		{
			frmMain main = new frmMain();
			Dialogs dialogs = new Dialogs().On<frmLogin>(lg =>
			{
				((ComboBox)Get(lg, "cboDBType")).SelectedIndex = 2;
				((TextBox)Get(lg, "txtDataBaseName")).Text = "pelraro";
				((TextBox)Get(lg, "txtUserName")).Text = "pelraro";
				((TextBox)Get(lg, "txtPassword")).Text = "pelraro";
				((Button)Get(lg, "btnOK")).PerformClick();
			});
			Call(main, "OpenLogin");
			dialogs.Done();
			if (table != null)
			{
				((TreeView)Get(main, "tvMain")).SelectedNode = TableNode(main, table);
				Call(main, "tvMain_DoubleClick", null, EventArgs.Empty);
			}
			return main;
		}

		private static DataTable Grid(frmMain main)
		{
			return (DataTable)((DataGrid)Get(main, "dgMain")).DataSource;
		}

		private static string NewFolder()
		{
			string dir = Path.Combine(Path.GetTempPath(), "codebuilder-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		[Fact]
		public void Login_AsOracle_ListsTheTablesInTheTree_CancelLeavesItEmpty()
		{
			OnUiThread(() =>
			{
				frmMain main = new frmMain();
				Dialogs cancel = new Dialogs().On<frmLogin>(lg => ((Button)Get(lg, "btnCancel")).PerformClick());
				Call(main, "OpenLogin");
				cancel.Done();
				Assert.Null(Get(main, "m_dbUtil"));
				Assert.Equal(0, ((TreeView)Get(main, "tvMain")).Nodes.Count);

				main = LoggedIn(null);
				Assert.IsType<OracleDBUtil>(Get(main, "m_dbUtil"));
				TreeNode root = ((TreeView)Get(main, "tvMain")).Nodes[0];
				Assert.Equal("pelraro", root.Text);
				Assert.NotNull(TableNode(main, "T_SYSTEM_ORGAN"));
				Assert.NotNull(TableNode(main, "T_SYSTEM_USER"));
			});
		}

		[Fact]
		public void DoubleClick_OnATable_FillsTheGridWithItsColumns()
		{
			OnUiThread(() =>
			{
				frmMain main = LoggedIn("T_SYSTEM_ORGAN");
				DataTable grid = Grid(main);
				Assert.Equal(new[] { "ORGAN_ID", "ORGAN_NAME", "ORGAN_DESC" },
					new[] { grid.Rows[0]["字段名称"], grid.Rows[1]["字段名称"], grid.Rows[2]["字段名称"] });
				Assert.Equal("string", grid.Rows[0]["字段类型"]);
				Assert.Equal(new object[] { true, false }, new[] { grid.Rows[0]["主键"], grid.Rows[1]["主键"] });

				// A group node (it has children) loads nothing: the grid keeps the table.
				TreeView tree = (TreeView)Get(main, "tvMain");
				tree.SelectedNode = tree.Nodes[0].Nodes[0];
				Call(main, "tvMain_DoubleClick", null, EventArgs.Empty);
				Assert.Same(grid, Grid(main));
			});
		}

		/// <summary>Runs a statement on the database stand-in.</summary>
		private static void Execute(string sql)
		{
			using (OracleConnection conn = new OracleConnection("Data Source=pelraro;User ID=pelraro;Password=pelraro"))
			{
				conn.Open();
				OracleCommand cmd = new OracleCommand();
				cmd.Connection = conn;
				cmd.CommandText = sql;
				cmd.ExecuteNonQuery();
			}
		}

		[Fact]
		public void DoubleClick_FlagsOnlyThePrimaryKey_AndTypesNumbersByScale()
		{
			Execute("CREATE TABLE IF NOT EXISTS t_codebuilder_keys (id VARCHAR(10) NOT NULL, code VARCHAR(10), "
				+ "organ_id VARCHAR(50), qty INT, price DOUBLE, PRIMARY KEY (id), UNIQUE (code), "
				+ "FOREIGN KEY (organ_id) REFERENCES t_system_organ (organ_id))");
			OnUiThread(() =>
			{
				DataTable grid = Grid(LoggedIn("T_CODEBUILDER_KEYS"));
				Assert.Equal(new object[] { true, false, false, false, false }, new[] { grid.Rows[0]["主键"],
					grid.Rows[1]["主键"], grid.Rows[2]["主键"], grid.Rows[3]["主键"], grid.Rows[4]["主键"] });
				Assert.Equal(new object[] { "int", "double" }, new[] { grid.Rows[3]["字段类型"], grid.Rows[4]["字段类型"] });
			});
			Execute("DROP TABLE t_codebuilder_keys");
		}

		[Fact]
		public void Generate_WithEditedEntityNames_WritesFourFilesThatCompileAgainstTheFramework()
		{
			string dir = NewFolder();
			List<string> messages = null;
			OnUiThread(() =>
			{
				frmMain main = LoggedIn("T_SYSTEM_ORGAN");
				DataGrid grid = (DataGrid)Get(main, "dgMain");
				// The user types the property names into the 实体名称 column (index 2).
				grid[0, 2] = "OrganID";
				grid[1, 2] = "OrganName";
				grid[2, 2] = "OrganDesc";
				// Another table clicked once: its columns are not loaded, so the grid's table is
				// generated.
				((TreeView)Get(main, "tvMain")).SelectedNode = TableNode(main, "T_SYSTEM_MENU");
				Dialogs dialogs = new Dialogs()
					.On<frmGenerate>(fg =>
					{
						((TextBox)Get(fg, "txtEntityName")).Text = "OrganEntity";
						((TextBox)Get(fg, "txtFile")).Text = dir + Path.DirectorySeparatorChar;
						((Button)Get(fg, "btnGenerate")).PerformClick();
					})
					.Message();
				Call(main, "toolbarMain_ButtonClick", null,
					new ToolBarButtonClickEventArgs((ToolBarButton)Get(main, "tbGenerate")));
				dialogs.Done();
				messages = dialogs.Messages;
			});
			Assert.Equal(new[] { "完成！" }, messages);

			string[] files = { "OrganEntity.cs", "OrganEntities.cs", "OrganBLL.cs", "OrganDAL.cs" };
			CompilerParameters options = new CompilerParameters();
			options.GenerateInMemory = false;
			options.OutputAssembly = Path.Combine(dir, "Generated.dll");
			options.ReferencedAssemblies.Add("System.dll");
			options.ReferencedAssemblies.Add("System.Data.dll");
			options.ReferencedAssemblies.Add("System.Xml.dll");
			options.ReferencedAssemblies.Add(typeof(PelraRo.Framework.Common.Entity.BaseEntity).Assembly.Location);
			string[] paths = Array.ConvertAll(files, f => Path.Combine(dir, f));
			CompilerResults results;
			using (CodeDomProvider csharp = new Microsoft.CSharp.CSharpCodeProvider())
				results = csharp.CompileAssemblyFromFile(options, paths);
			string errors = "";
			foreach (CompilerError error in results.Errors)
				errors += error.IsWarning ? "" : error + "\n";
			Assert.Equal("", errors);

			Type entity = Assembly.LoadFrom(options.OutputAssembly).GetType("PelraRo.WCF.Entity.OrganEntity");
			Assert.NotNull(entity.GetProperty("OrganID"));
			Assert.Contains("[ORMaping(TableName=\"T_SYSTEM_ORGAN\")]", File.ReadAllText(paths[0]));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Generate_WithAnEmptyField_ShowsItsMessageAndWritesNothing()
		{
			string dir = NewFolder();
			List<string> messages = null;
			OnUiThread(() =>
			{
				frmGenerate fg = new frmGenerate();
				fg.m_tableName = "T_SYSTEM_ORGAN";
				fg.m_desc = "";
				fg.m_dt = new DataTable();
				Call(fg, "frmGenerate_Load", null, EventArgs.Empty);
				((TextBox)Get(fg, "txtFile")).Text = "";
				Dialogs dialogs = new Dialogs().Message();
				Call(fg, "btnGenerate_Click", null, EventArgs.Empty);
				dialogs.Done();
				messages = dialogs.Messages;
			});
			Assert.Equal(new[] { "请输入相关参数!" }, messages);
			Assert.Empty(Directory.GetFiles(dir));
			Directory.Delete(dir, true);
		}

		[Fact]
		public void Save_ThenOpen_RoundTripsTheColumnListThroughXml()
		{
			string dir = NewFolder();
			string previous = Environment.CurrentDirectory;
			try
			{
				Environment.CurrentDirectory = dir;
				OnUiThread(() =>
				{
					frmMain main = LoggedIn("T_SYSTEM_ORGAN");
					((DataGrid)Get(main, "dgMain"))[0, 2] = "OrganID";
					Dialogs saved = new Dialogs().Message();
					Call(main, "Save");
					saved.Done();
					Assert.Equal("文件已保存到" + dir, saved.Messages[0]);
					string file = Path.Combine(dir, "T_SYSTEM_ORGAN实体文件.xml");
					Assert.True(File.Exists(file));

					// Another table in the grid, then the file is opened through the file dialog.
					((TreeView)Get(main, "tvMain")).SelectedNode = TableNode(main, "T_SYSTEM_MENU");
					Call(main, "tvMain_DoubleClick", null, EventArgs.Empty);
					Dialogs opened = new Dialogs().When(f => f.GetType().Name == "DialogForm", f =>
					{
						ComboBox name = null;
						Button open = null;
						FindFileDialogControls(f, ref name, ref open);
						// Into the folder first (the dialog may start in a virtual one), then the file.
						name.Text = dir;
						open.PerformClick();
						name.Text = Path.GetFileName(file);
						open.PerformClick();
					});
					Call(main, "Open");
					opened.Done();
					DataTable grid = Grid(main);
					Assert.Equal(3, grid.Rows.Count);
					Assert.Equal("ORGAN_ID", grid.Rows[0]["字段名称"]);
					Assert.Equal("OrganID", grid.Rows[0]["实体名称"]);
				});
			}
			finally
			{
				Environment.CurrentDirectory = previous;
				Directory.Delete(dir, true);
			}
		}

		/// <summary>
		/// Mono's file dialog: the editable file name box and the Open button.
		/// </summary>
		private static void FindFileDialogControls(Control parent, ref ComboBox name, ref Button open)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
					name = (ComboBox)c;
				else if (c is Button && c.Text.Replace("&", "") == "Open")
					open = (Button)c;
				FindFileDialogControls(c, ref name, ref open);
			}
		}

		[Fact]
		public void About_OpensAndClosesOnItsButton()
		{
			OnUiThread(() =>
			{
				frmMain main = new frmMain();
				// The box is modal: the call returns once its button has closed it.
				Dialogs dialogs = new Dialogs().On<frmAbout>(fa => ((Button)Get(fa, "button1")).PerformClick());
				Call(main, "mnuAbout_Click", null, EventArgs.Empty);
				dialogs.Done();
			});
		}

		[Fact]
		public void Exit_EndsTheProgram()
		{
			OnUiThread(() =>
			{
				frmMain main = new frmMain();
				// The login dialog opens on load; cancelled, then the Exit button.
				Dialogs dialogs = new Dialogs()
					.On<frmLogin>(lg => ((Button)Get(lg, "btnCancel")).PerformClick())
					.On<frmMain>(m => Call(m, "toolbarMain_ButtonClick", null,
						new ToolBarButtonClickEventArgs((ToolBarButton)Get(m, "tbExit"))));
				Application.Run(main);
				dialogs.Done();
			});
		}
	}
}
