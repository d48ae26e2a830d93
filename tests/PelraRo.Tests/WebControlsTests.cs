using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using PelraRo.WebControls;
using Xunit;
using MenuBar004 = PelraRo.MenuBar;

namespace PelraRo.Tests
{
	/// <summary>
	/// Renders the web controls through ASP.NET's page lifecycle as a page of the site does.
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
			public Action<HostPage> Loaded;
			public string Html;

			protected override void OnInit(EventArgs e)
			{
				base.OnInit(e);
				HtmlForm form = new HtmlForm();
				form.ID = "Form1";
				Controls.Add(form);
				Build(this, form);
			}

			protected override void OnLoad(EventArgs e)
			{
				base.OnLoad(e);
				if (Loaded != null)
					Loaded(this);
			}

			protected override void Render(HtmlTextWriter writer)
			{
				StringWriter sw = new StringWriter();
				base.Render(new HtmlTextWriter(sw));
				Html = sw.ToString();
			}
		}

		/// <summary>
		/// A request that can carry a posted form, as a browser's postback does.
		/// </summary>
		private class Request : SimpleWorkerRequest
		{
			private readonly byte[] body;

			public Request(string form, TextWriter output)
				: base("/", AppDomain.CurrentDomain.BaseDirectory, "Default.aspx", "", output)
			{
				body = form == null ? null : Encoding.UTF8.GetBytes(form);
			}

			public override string GetHttpVerbName() { return body == null ? "GET" : "POST"; }
			public override string GetKnownRequestHeader(int index)
			{
				if (body != null && index == HeaderContentType) return "application/x-www-form-urlencoded";
				if (body != null && index == HeaderContentLength) return body.Length.ToString();
				return base.GetKnownRequestHeader(index);
			}
			public override string MapPath(string path) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path.TrimStart('/')); }
			public override byte[] GetPreloadedEntityBody() { return body; }
			public override bool IsEntireEntityBodyIsPreloaded() { return body != null; }
		}

		/// <summary>
		/// Runs one request through the page and returns what it rendered.
		/// </summary>
		private static string Run(HostPage page, NameValueCollection post = null)
		{
			string form = null;
			if (post != null)
			{
				StringBuilder sb = new StringBuilder();
				foreach (string key in post.AllKeys)
					sb.Append(sb.Length == 0 ? "" : "&").Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(post[key]));
				form = sb.ToString();
			}
			HttpContext context = new HttpContext(new Request(form, new StringWriter()));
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
		/// The hidden state fields of a rendered page, to post back as the browser would.
		/// </summary>
		private static NameValueCollection HiddenFields(string html)
		{
			NameValueCollection post = new NameValueCollection();
			foreach (Match m in Regex.Matches(html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
				post[m.Groups[1].Value] = HttpUtility.HtmlDecode(m.Groups[2].Value);
			return post;
		}

		private static int Count(string html, string text)
		{
			return Regex.Matches(html, Regex.Escape(text)).Count;
		}

		[Fact]
		public void WebCalendar_TwoBoxes_GetPickerAttributesAndOneScript()
		{
			string html = Run(new HostPage { Build = (p, f) =>
			{
				f.Controls.Add(new WebCalendar { ID = "calStart", Value = "2024-01-31" });
				f.Controls.Add(new WebCalendar { ID = "calEnd", IsWrite = false });
			} });

			Assert.Matches("<input[^>]*onfocus=\"setday\\(this\\);\"[^>]*onblur=\"validate\\(this\\);\"[^>]*value=\"2024-01-31\"[^>]*id=\"calStart\"", html);
			Assert.DoesNotMatch("<input[^>]*onkeypress[^>]*id=\"calStart\"", html);
			// IsWrite=false: keypresses are refused, so only the picker fills the box.
			Assert.Matches("<input[^>]*onfocus=\"setday\\(this\\);\"[^>]*onkeypress=\"return false;\"[^>]*id=\"calEnd\"", html);
			Assert.Equal(1, Count(html, "function setday(input)"));
			Assert.Equal(1, Count(html, "function validate(input)"));
		}

		[Fact]
		public void GridNavigator_PagesAndSizes_NextAndLastRaisePageIndexChanged()
		{
			int changed = 0;
			Action<HostPage, HtmlForm> build = (p, f) =>
			{
				GridNavigator nav = new GridNavigator { ID = "nav" };
				nav.PageIndexChanged += delegate { changed++; };
				f.Controls.Add(nav);
			};
			string html = Run(new HostPage { Build = build, Loaded = p =>
			{
				if (!p.IsPostBack)
					((GridNavigator) p.FindControl("nav")).RecordCount = 25;
			} });

			Assert.Contains("第1页/共3页&nbsp;共25条记录", html);
			Assert.Matches("<option selected=\"selected\" value=\"10\">10</option>\\s*<option value=\"20\">20</option>", html);
			Assert.Matches("<option selected=\"selected\" value=\"1\">1</option>\\s*<option value=\"2\">2</option>\\s*<option value=\"3\">3</option>\\s*</select>", html);
			Assert.Matches("<input[^>]*value=\"首页\"[^>]*disabled=\"disabled\"", html);

			foreach (string command in new string[] { "下页", "末页" })
			{
				NameValueCollection post = HiddenFields(html);
				post[Regex.Match(html, "<input type=\"submit\" name=\"([^\"]+)\" value=\"" + command + "\"").Groups[1].Value] = command;
				html = Run(new HostPage { Build = build }, post);
			}

			Assert.Equal(2, changed);
			Assert.Contains("第3页/共3页&nbsp;共25条记录", html);
			Assert.Matches("<input[^>]*value=\"下页\"[^>]*disabled=\"disabled\"", html);
			Assert.Matches("<input[^>]*value=\"末页\"[^>]*disabled=\"disabled\"", html);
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
		public void MenuBar004_Renders_ButtonCellsAndSeparator()
		{
			string html = Run(new HostPage { Build = (p, f) =>
			{
				MenuBar004.MenuBar bar = new MenuBar004.MenuBar { ID = "mb" };
				bar.Items.Add(new MenuBar004.MenuButton { MenuText = "提交", MenuDesc = "提交日期", MenuScript = "submitDates();" });
				bar.Items.Add(new MenuBar004.MenuSeparator { SeparatorChar = "&nbsp;/&nbsp;" });
				bar.Items.Add(new MenuBar004.MenuButton { MenuText = "清空" });
				f.Controls.Add(bar);
			} });

			Assert.Matches("<td[^>]*OnClick=\"submitDates\\(\\);\"[^>]*><a title='提交日期'>&nbsp;&nbsp;提交&nbsp;&nbsp;</a></td><td width=\"10px\"[^>]*>&nbsp;/&nbsp;</td><td[^>]*OnMouseOver=[^>]*><a title=''>&nbsp;&nbsp;清空&nbsp;&nbsp;</a></td><td></td>", html);
		}
	}
}
