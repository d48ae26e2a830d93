using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using PelraRo.Framework.App;
using PelraRo.Framework.Common;
using PelraRo.Framework.Common.Enum;
using PelraRo.Framework.Web;
using Xunit;

namespace PelraRo.Tests
{
	/// <summary>
	/// The framework's App and Web parts as a program and a site page use them: CSV export,
	/// AppUtil, and pages derived from WebPage run through ASP.NET's page lifecycle.
	/// </summary>
	public class WebPageTests
	{
		static WebPageTests()
		{
			// Outside a hosted application System.Web needs the application path given.
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
			AppDomain.CurrentDomain.SetData(".appPath", AppDomain.CurrentDomain.BaseDirectory);
		}

		/// <summary>
		/// A site page: its Load handler does what Action names, inside a server form.
		/// </summary>
		private class TestPage : WebPage
		{
			public readonly string Action;

			public TestPage(string action)
			{
				Action = action;
				Load += RunAction;
			}

			protected override void OnInit(EventArgs e)
			{
				base.OnInit(e);
				HtmlForm form = new HtmlForm();
				form.ID = "Form1";
				Controls.Add(form);
				Button btn = new Button();
				btn.ID = "btnSave";
				form.Controls.Add(btn);
			}

			private void RunAction(object sender, EventArgs e)
			{
				switch (Action)
				{
					case "business": ErrorHandler.ThrowBusinessError("Name <A> is taken"); break;
					case "tech": throw new InvalidOperationException("disk <full>");
					case "csv": ExportToExcel.DataTableToCSV(Table(), this, "report"); break;
					case "scripts":
						MessageBox("It's saved");
						OpenWindow("Edit.aspx?id=1");
						RunScript("refresh();");
						OneClickButton((Button)FindControl("Form1").FindControl("btnSave"));
						break;
				}
			}
		}

		/// <summary>
		/// Captures what the page sends: the response headers and the body bytes.
		/// </summary>
		private class Request : SimpleWorkerRequest
		{
			public readonly StringBuilder Output = new StringBuilder();
			private readonly MemoryStream body = new MemoryStream();

			public Request() : base("/", AppDomain.CurrentDomain.BaseDirectory, "Default.aspx", "", TextWriter.Null) { }

			public override void SendUnknownResponseHeader(string name, string value) { Output.Append(name + ": " + value + "\n"); }
			public override void SendResponseFromMemory(byte[] data, int length) { body.Write(data, 0, length); }
			public override string MapPath(string path) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('/')); }
			public string Body(Encoding enc) { return enc.GetString(body.ToArray()); }
		}

		/// <summary>
		/// Runs one request through the page, logged in as user, and returns the
		/// response headers followed by the body.
		/// </summary>
		private static string Run(Page page, WebSession user, Encoding enc = null)
		{
			Request wr = new Request();
			HttpContext context = new HttpContext(wr);
			HttpSessionStateContainer state = new HttpSessionStateContainer("s1", new SessionStateItemCollection(),
				new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
			SessionStateUtility.AddHttpSessionStateToContext(context, state);
			context.Session[WebPage.SESSION_NAME] = user;
			// Each request runs on a thread of its own, as under the host; the host also marks a
			// handler's run "timeout possible", so Response.End aborts that thread (Mono holds back
			// an abort made while the page handles an error until the handling is left).
			typeof(HttpContext).GetMethod("BeginTimeoutPossible", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(context, null);
			Exception unhandled = null;
			Thread worker = new Thread(() =>
			{
				HttpContext.Current = context;
				// Once System.Web runs, Mono reads appSettings from the site's web.config; hand the
				// request the test process's settings (App.config, as TestSettings leaves them).
				foreach (KeyValueConfigurationElement setting in ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).AppSettings.Settings)
					ConfigurationManager.AppSettings[setting.Key] = setting.Value;
				try { page.ProcessRequest(context); }
				catch (ThreadAbortException) { Thread.ResetAbort(); }
				catch (Exception e) { unhandled = e; }
			});
			worker.Start();
			worker.Join();
			context.Response.Flush();
			string output = wr.Output + "\n" + wr.Body(enc ?? Encoding.UTF8);
			// The host answers an error left set on the context with its own error page instead.
			if (unhandled != null)
				throw new InvalidOperationException("The request ended in an unhandled error, so the host replaces this output with its error page:\n" + output, unhandled);
			return output;
		}

		private static WebSession User()
		{
			WebSession s = new WebSession();
			s.UserID = "U01";
			s.UserName = "Tester";
			return s;
		}

		private static DataTable Table()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("ID");
			dt.Columns.Add("NAME");
			dt.Rows.Add("1", "say \"hi\"");
			dt.Rows.Add("2", "客户");
			return dt;
		}

		// Job 13: CSV export to a file.
		[Fact]
		public void DataTableToCSV_WritesFile()
		{
			string path = Path.Combine(Path.GetTempPath(), "webpagetests-" + Guid.NewGuid().ToString("N") + ".csv");
			Encoding gb = Encoding.GetEncoding("gb2312");
			try
			{
				// Every field is quoted, a quote inside one doubled; GB2312 text.
				ExportToExcel.DataTableToCSV(Table(), path, false);
				Assert.Equal("\"ID\",\"NAME\"\r\n\"1\",\"say \"\"hi\"\"\"\r\n\"2\",\"客户\"\r\n", File.ReadAllText(path, gb));

				// Maps pick columns by name or index, in map order, with their captions.
				ColumnMap[] maps = { new ColumnMap("NAME", "名称"), new ColumnMap(0, "编号") };
				ExportToExcel.DataTableToCSV(Table(), maps, path, true);
				Assert.Equal("\"名称\",\"编号\"\r\n\"say \"\"hi\"\"\",\"1\"\r\n\"客户\",\"2\"\r\n", File.ReadAllText(path, gb));

				// An existing file is kept unless overwriting is asked for.
				Error err = Assert.Throws<Error>(() => ExportToExcel.DataTableToCSV(Table(), maps, path, false));
				Assert.Equal(ErrorTypeEnum.BusinessError, err.ErrorType);
				Assert.Equal(path + "文件已存在。", err.Message);
				Assert.Throws<Error>(() => ExportToExcel.DataTableToCSV(Table(), path, false));
			}
			finally
			{
				File.Delete(path);
			}
		}

		// Job 13: CSV export to a page's response, as a download.
		[Fact]
		public void DataTableToCSV_SendsDownload()
		{
			TestPage page = new TestPage("csv");
			string output = Run(page, User(), Encoding.GetEncoding("gb2312"));
			Assert.Contains("Content-Disposition: attachment;filename=report.csv\n", output);
			Assert.Contains("\n\"ID\",\"NAME\"\r\n\"1\",", output);
			// Response.End stops the page: nothing is rendered after the data.
			Assert.EndsWith("\r\n\"2\",\"客户\"\r\n", output);
		}

		// Job 14: AppUtil.
		[Fact]
		public void AppUtil_FileBytesAndDropDown()
		{
			string path = Path.GetTempFileName();
			try
			{
				byte[] bytes = { 0, 1, 2, 255 };
				File.WriteAllBytes(path, bytes);
				Assert.Equal(bytes, AppUtil.GetFileBytes(path));
			}
			finally
			{
				File.Delete(path);
			}

			DataTable dt = new DataTable();
			dt.Columns.Add("TEXT");
			dt.Columns.Add("VALUE");
			dt.Rows.Add("One", "1");
			dt.Rows.Add(DBNull.Value, "2");
			DropDownList list = new DropDownList();
			list.Items.Add("stale");
			AppUtil.BindDropDownList(list, dt, "TEXT", "VALUE");
			Assert.Equal(new[] { "One|1", "|2" }, Items(list));
			AppUtil.BindDropDownList(list, dt, "TEXT", "VALUE", "-- all --", "");
			Assert.Equal(new[] { "-- all --|", "One|1", "|2" }, Items(list));
		}

		private static string[] Items(DropDownList list)
		{
			string[] items = new string[list.Items.Count];
			for (int i = 0; i < items.Length; i++)
				items[i] = list.Items[i].Text + "|" + list.Items[i].Value;
			return items;
		}

		[Fact]
		public void WebPage_OnErrorShowsBusinessMessageOrDetails()
		{
			string output = Run(new TestPage("business"), User());
			Assert.Contains("信息提示：", output);
			Assert.Contains("Name &lt;A&gt; is taken", output);
			Assert.DoesNotContain("错 误 ID", output);

			output = Run(new TestPage("tech"), User());
			Assert.Contains("发生错误，具体如下：", output);
			Assert.Contains("错误信息：&nbsp;&nbsp;disk &lt;full&gt;", output);
			Assert.Contains("用 户 ID：&nbsp;&nbsp;U01", output);
			Assert.Contains("访问页面：&nbsp;&nbsp;http://127.0.0.1/Default.aspx", output);

			TestSettings.Set("ShowErrors", "FALSE");
			try
			{
				output = Run(new TestPage("tech"), User());
				Assert.Contains("发生错误，请记录：", output);
				Assert.Matches("错 误 ID：&nbsp;&nbsp;[0-9a-f-]{36}<BR>", output);
				Assert.DoesNotContain("disk", output);
			}
			finally
			{
				TestSettings.Set("ShowErrors", "TRUE");
			}
		}

		[Fact]
		public void WebPage_ScriptHelpersRegisterScripts()
		{
			string output = Run(new TestPage("scripts"), User());
			Assert.Contains("<script language=\"javascript\">alert(\"It\\'s saved\");</script>", output);
			Assert.Contains("<script language=\"javascript\">window.open(\"Edit.aspx?id=1\", \"_blank\");</script>", output);
			Assert.Contains("<script language=\"javascript\">refresh();</script>", output);
			Assert.Contains("onclick=\"javascript:return oneclickfun(&#39;bclicked_btnSave&#39;);\"", output);
		}
	}
}
