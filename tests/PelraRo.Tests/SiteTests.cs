/*
 * Drives the running site over HTTP the way a browser does. Browser keeps the session cookie along
 * with the last URL and HTML. PostBack resends the hidden fields of the last page it fetched, so
 * each PostBack must follow a Get or PostBack of the same page. Add, Query and Pick wrap that
 * GET-then-postback step for one page. AddOrganAndDept chains them to create an organ and a
 * department under it, then returns the department's ID. Tests check the alert texts, row counts
 * and markup that the pages return.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using PelraRo.Framework.Extension.Organization;
using Xunit;

namespace PelraRo.Tests
{
	/// <summary>
	/// The site's jobs through HTTP, as a browser joins its pages: GETs and ASP.NET postbacks
	/// (hidden __VIEWSTATE/__EVENTVALIDATION taken from the last page), with the session cookie.
	/// The site runs at PELRARO_SITE_URL (default http://127.0.0.1:8080/), started by
	/// build/start-site.sh. Each test uses names of its own, so data of other runs do not matter.
	/// </summary>
	public class SiteTests
	{
		private const string SysManage = "Application/SysManage/";

		/// <summary>
		/// Trimming and re-adding the slash gives one slash before each path, whether or not the
		/// variable ends in one.
		/// </summary>
		private static readonly string Site =
			(Environment.GetEnvironmentVariable("PELRARO_SITE_URL") ?? "http://127.0.0.1:8080/").TrimEnd('/') + "/";

		private sealed class Browser
		{
			/// <summary>
			/// Each Browser has its own cookies, so a new Browser is a new visitor with no session.
			/// </summary>
			private readonly CookieContainer cookies = new CookieContainer();
			public string Url;
			public string Html;

			public string Get(string path)
			{
				return Send(path, null);
			}

			/// <summary>Posts the last page's hidden fields, less those given, back to path with the given name/value pairs.</summary>
			public string PostBack(string path, params string[] fields)
			{
				StringBuilder form = new StringBuilder();
				// Only hidden inputs rendered in the order type, name, id, value are matched.
				// Names given in fields are skipped, so the given values replace them instead of
				// appearing twice. Values are HTML-decoded because the page encodes them inside
				// attributes.
				foreach (Match m in Regex.Matches(Html, "<input type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
					if (Array.IndexOf(fields, m.Groups[1].Value) < 0)
						Add(form, m.Groups[1].Value, WebUtility.HtmlDecode(m.Groups[2].Value));
				// The fields come as name, value pairs; an odd count throws on the last name.
				for (int i = 0; i < fields.Length; i += 2)
					Add(form, fields[i], fields[i + 1]);
				return Send(path, form.ToString());
			}

			private static void Add(StringBuilder form, string name, string value)
			{
				if (form.Length > 0)
					form.Append('&');
				form.Append(Uri.EscapeDataString(name)).Append('=').Append(Uri.EscapeDataString(value));
			}

			private string Send(string path, string form)
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site + path);
				request.CookieContainer = cookies;
				// 120000 ms is two minutes.
				request.Timeout = 120000;
				if (form != null)
				{
					byte[] body = Encoding.UTF8.GetBytes(form);
					request.Method = "POST";
					request.ContentType = "application/x-www-form-urlencoded";
					request.ContentLength = body.Length;
					using (Stream stream = request.GetRequestStream())
						stream.Write(body, 0, body.Length);
				}
				// GetResponse throws WebException on an error status, so a server error fails the
				// test.
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
				{
					// ResponseUri is the address after any redirects, which lets tests see where a
					// login landed.
					Url = response.ResponseUri.ToString();
					Html = reader.ReadToEnd();
				}
				return Html;
			}

			/// <summary>Logs in, by default as the site's demo user (sql/user.sql).</summary>
			public static Browser LogIn(string loginName = "demo", string password = "demo")
			{
				Browser browser = new Browser();
				browser.Get(SysManage + "Login.aspx");
				// ASP.NET treats posted name.x and name.y values as a click on the image button of
				// that name.
				browser.PostBack(SysManage + "Login.aspx", "txtUserName", loginName, "txtPassword", password, "imgLogin.x", "5", "imgLogin.y", "5");
				return browser;
			}
		}

		private static string NewTag()
		{
			// Gives "S" followed by 8 hex digits, unique enough to tell this test's rows apart.
			return "S" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		private static int Rows(string html)
		{
			// Each listed row carries one chkSelect checkbox, so the count is the number of rows
			// on the page.
			return Regex.Matches(html, "name=\"chkSelect\"").Count;
		}

		private static string Alert(string html)
		{
			// Returns the text of the first alert, or "" if the page has none.
			return Regex.Match(html, "alert\\(\"([^\"]*)\"\\)").Groups[1].Value;
		}

		/// <summary>Adds through the Add page and returns the alert it answers with.</summary>
		private static string Add(Browser b, string page, params string[] fields)
		{
			b.Get(SysManage + page);
			// The button's name and caption are appended to the fields, so the postback runs that
			// button's click handler.
			string[] post = new string[fields.Length + 2];
			fields.CopyTo(post, 0);
			post[fields.Length] = "btnAdd";
			post[fields.Length + 1] = "新增";
			return Alert(b.PostBack(SysManage + page, post));
		}

		/// <summary>Queries a list or select page and returns the page.</summary>
		private static string Query(Browser b, string page, params string[] fields)
		{
			b.Get(SysManage + page);
			string[] post = new string[fields.Length + 2];
			fields.CopyTo(post, 0);
			post[fields.Length] = "btnQuery";
			post[fields.Length + 1] = "查询";
			return b.PostBack(SysManage + page, post);
		}

		/// <summary>The ID the select page's 选择 button hands back through ClickOK for the named row.</summary>
		private static string Pick(Browser b, string page, string nameBox, string name)
		{
			string html = Query(b, page, nameBox, name);
			// The name is escaped so that it matches literally. On failure, the page's HTML is
			// shown as the assertion message.
			Match m = Regex.Match(html, "ClickOK\\('([^']*)','" + Regex.Escape(name) + "'\\)");
			Assert.True(m.Success, html);
			return m.Groups[1].Value;
		}

		private static string FirstSelected(string html)
		{
			// The first row's checkbox value is the record's ID, which the Modify links and Delete
			// use.
			return Regex.Match(html, "name=\"chkSelect\" value=\"([^\"]*)\"").Groups[1].Value;
		}

		private static string AddOrganAndDept(Browser b, string tag)
		{
			Add(b, "Organ_Add.aspx", "txtOrganName", tag + "组织", "txtOrganDesc", "");
			string organ = Pick(b, "SelectOrgan.aspx", "txtOrganName", tag + "组织");
			// An empty hidParentID adds the department with no parent.
			Assert.Equal("新增部门成功！", Add(b, "Dept_Add.aspx", "txtDeptName", tag + "部门", "txtDeptDesc", "",
				"hidOrganID", organ, "hidParentID", ""));
			return Pick(b, "SelectDept.aspx", "txtDeptName", tag + "部门");
		}

		[Fact]
		public void Login_OpensTheWorkPlaceFrameset()
		{
			Browser b = Browser.LogIn();

			Assert.EndsWith("Menu/MenuWorkPlace.aspx", b.Url);
			Assert.Contains("src=\"MenuBar.aspx\"", b.Html);
			Assert.Contains("name=\"MenuTree\"", b.Html);
			Assert.Contains("name=\"Main\"", b.Html);

			// A wrong password keeps the visitor on the login page, not logged in.
			b = Browser.LogIn("demo", "wrong");
			Assert.EndsWith("Login.aspx", b.Url);
			Assert.Contains("用户名或密码错误！", b.Html);
			Assert.Contains("登录超时，请重新登录！", b.Get(SysManage + "Organ_Setup.aspx"));
		}

		[Fact]
		public void MenuBar_ListsTheMenus_TheTreeListsTheChosenMenusItems_LogoffEndsTheSession()
		{
			Browser b = Browser.LogIn();

			string bar = b.Get("Menu/MenuBar.aspx");
			Assert.Contains("系统管理", bar);
			Assert.Contains("frames['MenuTree'].location.href='MenuTree.aspx?MenuID=1'", bar);
			string tree = b.Get("Menu/MenuTree.aspx?MenuID=1");
			Assert.Contains("<script type=\"text/javascript\" src=\"TreeView.js\">", tree);
			Assert.Contains("var tree = new TreeView('tree');", tree);
			Assert.Contains("tree.nodes['1-11'] = 'text:组织管理;url:../Application/SysManage/Organ_Setup.aspx';", tree);

			b.Get("Menu/MenuBar.aspx");
			// Posting __EVENTTARGET as aLogoff raises the postback event of the logoff link.
			Assert.Contains("top.open('../Application/SysManage/Login.aspx', '_self');", b.PostBack("Menu/MenuBar.aspx", "__EVENTTARGET", "aLogoff"));
			Assert.Contains("登录超时，请重新登录！", b.Get(SysManage + "Organ_Setup.aspx"));

			// The bar greets a user by the name stored for them, as text.
			TestSettings.Restore();
			UserEntity user = new UserEntity();
			user.UserName = "<b>" + NewTag() + "</b>";
			user.LoginName = NewTag();
			user.LoginPassword = "p";
			new UserBLL().Insert(user, NewTag());
			bar = Browser.LogIn(user.LoginName, "p").Get("Menu/MenuBar.aspx");
			// The user name holds markup, and the bar must show it HTML-encoded instead of as
			// tags.
			Assert.Contains("欢迎&nbsp;&nbsp;" + HttpUtility.HtmlEncode(user.UserName), bar);
		}

		[Fact]
		public void Organs_AddDuplicateListModifyDelete()
		{
			Browser b = Browser.LogIn();
			string tag = NewTag();

			Assert.Equal("新增组织成功！", Add(b, "Organ_Add.aspx", "txtOrganName", tag + "甲", "txtOrganDesc", "一"));
			Assert.Equal("新增组织成功！", Add(b, "Organ_Add.aspx", "txtOrganName", tag + "乙", "txtOrganDesc", "二"));
			Assert.Equal("组织名称：" + tag + "甲 已存在！", Add(b, "Organ_Add.aspx", "txtOrganName", tag + "甲", "txtOrganDesc", ""));

			// The name filter with the tag matches the two added organs only, so the list holds
			// exactly 2 rows.
			string list = Query(b, "Organ_Setup.aspx", "txtOrganName", tag, "txtOrganDesc", "");
			Assert.Equal(2, Rows(list));
			Assert.Contains("共2条记录", list);
			string id = FirstSelected(list);
			Assert.Contains("Organ_Modify.aspx?ID=" + id, list);

			b.Get(SysManage + "Organ_Modify.aspx?ID=" + id);
			string saved = b.PostBack(SysManage + "Organ_Modify.aspx?ID=" + id,
				"txtOrganName", tag + "丙", "txtOrganDesc", "改", "btnSave", "保存");
			Assert.Contains("window.opener.refresh();window.close();", saved);
			Assert.Contains(tag + "丙", Query(b, "Organ_Setup.aspx", "txtOrganName", tag, "txtOrganDesc", ""));

			// The list page is still the last page, so its hidden fields are reused. chkSelect
			// names the row to delete, which leaves 1 of 2.
			list = b.PostBack(SysManage + "Organ_Setup.aspx", "txtOrganName", tag, "txtOrganDesc", "", "chkSelect", id, "btnDelete", "删除选中");
			Assert.Equal(1, Rows(list));
			Assert.DoesNotContain(tag + "丙", list);
		}

		[Fact]
		public void OrganList_PagesThroughTheNavigator_AndSaysWhenNothingMatches()
		{
			Browser b = Browser.LogIn();
			string tag = NewTag();
			// Eleven organs make 2 pages when a page lists 10, so the first page has 10 rows and
			// the second 1.
			for (int i = 0; i < 11; i++)
				Add(b, "Organ_Add.aspx", "txtOrganName", tag + i, "txtOrganDesc", "");

			string list = Query(b, "Organ_Setup.aspx", "txtOrganName", tag, "txtOrganDesc", "");
			Assert.Equal(10, Rows(list));
			Assert.Contains("第1页/共2页&nbsp;共11条记录", list);
			// The next-page button's name is read from the page, then posted with its caption to
			// press it.
			string next = Regex.Match(list, "name=\"([^\"]+)\" value=\"下页\"").Groups[1].Value;
			list = b.PostBack(SysManage + "Organ_Setup.aspx", "txtOrganName", tag, "txtOrganDesc", "", next, "下页");
			Assert.Equal(1, Rows(list));
			Assert.Contains("第2页/共2页", list);

			// No organ name contains the tag followed by 无, so the list is empty.
			Assert.Contains("未找到记录！", Query(b, "Organ_Setup.aspx", "txtOrganName", tag + "无", "txtOrganDesc", ""));
		}

		[Fact]
		public void Departments_WithOrganAndParentPicked_ListModifyDelete()
		{
			Browser b = Browser.LogIn();
			string tag = NewTag();
			string parent = AddOrganAndDept(b, tag);
			// The organ is looked up again because AddOrganAndDept returns only the department's
			// ID.
			string organ = Pick(b, "SelectOrgan.aspx", "txtOrganName", tag + "组织");
			Assert.Equal("新增部门成功！", Add(b, "Dept_Add.aspx", "txtDeptName", tag + "子部门", "txtDeptDesc", "",
				"hidOrganID", organ, "hidParentID", parent));

			string list = Query(b, "Dept_Setup.aspx", "txtDeptName", tag + "子", "txtDeptDesc", "");
			Assert.Equal(1, Rows(list));
			// The child's row shows the parent department's name followed by the organ's name.
			Assert.Contains("<td>" + tag + "部门</td><td>" + tag + "组织</td>", list);
			string id = FirstSelected(list);

			string modify = b.Get(SysManage + "Dept_Modify.aspx?ID=" + id);
			Assert.Contains("value=\"" + tag + "部门\"", modify);
			string saved = b.PostBack(SysManage + "Dept_Modify.aspx?ID=" + id, "txtDeptName", tag + "子部门",
				"txtDeptDesc", "改", "hidOrganID", organ, "hidParentID", parent, "btnSave", "保存");
			Assert.Contains("window.opener.refresh();window.close();", saved);

			list = Query(b, "Dept_Setup.aspx", "txtDeptName", tag + "子", "txtDeptDesc", "");
			Assert.Contains("<td>改</td>", list);
			list = b.PostBack(SysManage + "Dept_Setup.aspx", "txtDeptName", tag + "子", "txtDeptDesc", "", "chkSelect", id, "btnDelete", "删除选中");
			Assert.Contains("未找到记录！", list);
		}

		[Fact]
		public void Users_WithDeptPicked_DuplicateNameShowsTheBusinessErrorPage_ModifyMovesTheDept()
		{
			Browser b = Browser.LogIn();
			string tag = NewTag();
			string dept = AddOrganAndDept(b, tag);

			Assert.Equal("新增用户成功！", Add(b, "User_Add.aspx", "txtUserName", tag + "用户", "txtLoginName", tag,
				"txtLoginPwd", "p", "hidDeptID", dept));
			b.Get(SysManage + "User_Add.aspx");
			// Only the login name differs from the first user, so the duplicate user name alone
			// triggers the error page.
			string error = b.PostBack(SysManage + "User_Add.aspx", "txtUserName", tag + "用户", "txtLoginName", tag + "2",
				"txtLoginPwd", "p", "hidDeptID", dept, "btnAdd", "新增");
			Assert.Contains("<P><B>信息提示：</B></P>用户名称：" + tag + "用户 已存在！", error);

			string list = Query(b, "User_Setup.aspx", "txtUserName", tag, "txtDeptName", "");
			Assert.Equal(1, Rows(list));
			Assert.Contains("<td>" + tag + "部门</td>", list);
			string id = FirstSelected(list);

			// A second organ and department under another tag give the user a department to move
			// to.
			string other = AddOrganAndDept(b, tag + "乙");
			Assert.Contains("value=\"" + tag + "部门\"", b.Get(SysManage + "User_Modify.aspx?ID=" + id));
			string saved = b.PostBack(SysManage + "User_Modify.aspx?ID=" + id, "txtUserName", tag + "用户",
				"txtLoginName", tag + "新", "txtLoginPwd", "q", "hidDeptID", other, "btnSave", "保存");
			Assert.Contains("window.opener.refresh();window.close();", saved);

			list = Query(b, "User_Setup.aspx", "txtUserName", tag, "txtDeptName", "");
			Assert.Contains("<td>" + tag + "新</td>", list);
			Assert.Contains("<td>" + tag + "乙部门</td>", list);
			list = b.PostBack(SysManage + "User_Setup.aspx", "txtUserName", tag, "txtDeptName", "", "chkSelect", id, "btnDelete", "删除选中");
			Assert.Contains("未找到记录！", list);
		}

		[Fact]
		public void WebForm1_ShowsTheMenuBarOfItsMarkup()
		{
			// A new Browser fetches the page without logging in.
			string html = new Browser().Get("WebForm1.aspx");

			Assert.Contains("window.open('Menu/MenuWorkPlace.aspx', '_self');", html);
			Assert.Contains("&nbsp;&nbsp;组织管理&nbsp;&nbsp;", html);
			Assert.Contains("SetCurrentMenu('0' , 'menuCell', true);", html);
		}

		[Fact]
		public void PageOpenedWithoutLogin_ShowsTheTimeoutPage()
		{
			// Without a session the page answers with the timeout page, which sends the top frame
			// to the login page, and not with its grid.
			string html = new Browser().Get(SysManage + "Organ_Setup.aspx");

			Assert.Contains("<TITLE>登录超时!</TITLE>", html);
			Assert.Contains("top.location='" + Site + "Application/SysManage/Login.aspx';", html);
			Assert.DoesNotContain("dgMain", html);
		}
	}
}
