using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using PelraRo.WebControls;
using Xunit;

namespace PelraRo.Tests
{
	/// <summary>
	/// Renders the web controls through ASP.NET's page lifecycle as a page of the site does, or
	/// reads them from the served example page.
	/// </summary>
	public class WebControlsTests
	{
		/// <summary>
		/// Outside a hosted application System.Web has no application path; the host would give
		/// it "/". The request below maps "/" to the test folder.
		/// </summary>
		static WebControlsTests()
		{
			AppDomain.CurrentDomain.SetData(".appVPath", "/");
		}

		/// <summary>
		/// A page holding a server form; Build adds the controls under test to it.
		/// </summary>
		private class HostPage : Page
		{
			public Action<HostPage, HtmlForm> Build;
			public string Html;

			protected override void OnInit(EventArgs e)
			{
				base.OnInit(e);
				HtmlForm form = new HtmlForm();
				form.ID = "Form1";
				Controls.Add(form);
				Build(this, form);
			}

			protected override void Render(HtmlTextWriter writer)
			{
				StringWriter sw = new StringWriter();
				base.Render(new HtmlTextWriter(sw));
				Html = sw.ToString();
			}
		}

		/// <summary>
		/// A GET of Default.aspx, its paths mapped into the test folder.
		/// </summary>
		private class Request : SimpleWorkerRequest
		{
			public Request(TextWriter output)
				: base("/", AppDomain.CurrentDomain.BaseDirectory, "Default.aspx", "", output)
			{
			}

			public override string MapPath(string path) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('/')); }
		}

		/// <summary>
		/// Runs one request through the page and returns what it rendered.
		/// </summary>
		private static string Run(HostPage page)
		{
			HttpContext context = new HttpContext(new Request(new StringWriter()));
			// The runtime sets the current context before a page runs; controls read it.
			HttpContext.Current = context;
			try
			{
				page.ProcessRequest(context);
			}
			finally
			{
				HttpContext.Current = null;
			}
			return page.Html;
		}

		/// <summary>
		/// The web controls' example page (examples/WebControls), served by build/start-examples.sh.
		/// </summary>
		private static string Example()
		{
			string site = (Environment.GetEnvironmentVariable("PELRARO_EXAMPLES_URL") ?? "http://127.0.0.1:8081/").TrimEnd('/');
			using (WebClient client = new WebClient())
			{
				client.Encoding = Encoding.UTF8;
				return client.DownloadString(site + "/Default.aspx");
			}
		}

		private static int Count(string html, string text)
		{
			return Regex.Matches(html, Regex.Escape(text)).Count;
		}

		[Fact]
		public void WebCalendar_TwoBoxesOfTheExample_GetPickerAttributesAndOneScript()
		{
			string html = Example();

			Assert.Matches("<input[^>]*onfocus=\"setday\\(this\\);\"[^>]*onblur=\"validate\\(this\\);\"[^>]*id=\"calStart\"", html);
			Assert.DoesNotMatch("<input[^>]*onkeypress[^>]*id=\"calStart\"", html);
			// IsWrite=false: keypresses are refused, so only the picker fills the box.
			Assert.Matches("<input[^>]*onfocus=\"setday\\(this\\);\"[^>]*onkeypress=\"return false;\"[^>]*id=\"calEnd\"", html);
			Assert.Equal(1, Count(html, "function setday(input)"));
			Assert.Equal(1, Count(html, "function validate(input)"));

			// A box's PreRender event runs as any text box's does.
			bool preRendered = false;
			html = Run(new HostPage { Build = (p, f) =>
			{
				WebCalendar cal = new WebCalendar { ID = "cal" };
				cal.PreRender += (s, e) => preRendered = true;
				f.Controls.Add(cal);
			} });
			Assert.True(preRendered);
			Assert.Equal(1, Count(html, "function setday(input)"));
		}

		[Fact]
		public void GridNavigator_WithoutRecords_ShowsZerosAndDisablesAll()
		{
			string html = Run(new HostPage { Build = (p, f) => f.Controls.Add(new GridNavigator { ID = "nav" }) });

			Assert.Contains("第0页/共0页&nbsp;共0条记录", html);
			Assert.Equal(2, Count(html, "<option selected=\"selected\" value=\"0\">0</option>"));
			Assert.Equal(4, Regex.Matches(html, "<input type=\"submit\"[^>]*disabled=\"disabled\"").Count);
		}

		[Fact]
		public void MenuBar_Renders_ButtonCellsSeparatorAndSelectionScript()
		{
			string html = Run(new HostPage { Build = (p, f) =>
			{
				PelraRo.WebControls.MenuBar bar = new PelraRo.WebControls.MenuBar { ID = "mb", SelectedIndex = 2 };
				bar.Items.Add(new MenuButton { Text = "机构", MenuUrl = "Organ_Setup.aspx", Target = "MenuTree", Tooltip = "机构管理" });
				bar.Items.Add(new MenuSeparator());
				bar.Items.Add(new MenuButton { Text = "用户", MenuUrl = "User_Setup.aspx", Target = "Main" });
				f.Controls.Add(bar);
			} });

			// The cells' attributes come out in no set order, so each cell is checked on its own.
			MatchCollection cells = Regex.Matches(html, "<td[^>]*>.*?</td>");
			Assert.Equal(4, cells.Count);
			Assert.Contains("id=\"0\"", cells[0].Value);
			Assert.Contains("name=\"menuCell\"", cells[0].Value);
			Assert.Contains("onClick=\"SetCurrentMenu(&#39;0&#39;, &#39;menuCell&#39;, false);\"", cells[0].Value);
			Assert.Contains("<a onClick=\"javascript:window.open('Organ_Setup.aspx', 'MenuTree');\" title='机构管理'>&nbsp;&nbsp;机构&nbsp;&nbsp;</a>", cells[0].Value);
			// A separator is no menu cell: SetCurrentMenu neither resets nor selects it.
			Assert.DoesNotContain("menuCell", cells[1].Value);
			Assert.EndsWith(">&nbsp;|&nbsp;</td>", cells[1].Value);
			Assert.Contains("id=\"2\"", cells[2].Value);
			Assert.Contains("window.open('User_Setup.aspx', 'Main');", cells[2].Value);
			Assert.Equal("<td></td>", cells[3].Value);
			Assert.Contains("SetCurrentMenu('2' , 'menuCell', true);", html);
		}

		[Fact]
		public void MenuBar004OfTheExample_Renders_ButtonCellAndSeparator()
		{
			Assert.Matches("<td[^>]*OnClick=\"document.getElementById\\(&#39;btnSubmit&#39;\\).click\\(\\);\"[^>]*><a title='提交两个日期'>&nbsp;&nbsp;提交&nbsp;&nbsp;</a></td><td width=\"10px\"[^>]*>&nbsp;\\|&nbsp;</td><td></td>", Example());
		}
	}
}
