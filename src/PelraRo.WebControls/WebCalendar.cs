/*
 * A TextBox that attaches client-side date-picker handlers as it renders, and can block keyboard
 * typing; OnPreRender registers the script those handlers call.
 */
using System;

namespace PelraRo.WebControls
{
	///<summary>
	/// 日期输入框 （可实现只能选择日期而不能键盘输入）
	/// </summary>
	public partial class WebCalendar : System.Web.UI.WebControls.TextBox
	{
		public WebCalendar() 
		{
			// Keyboard entry stays allowed unless IsWrite is set to false.
			m_write = true ;
		}
				
		/// <summary>
		/// 获取或设置Text的值
		/// </summary>
		public  string Value
		{
			get
			{
				return Text ;
			}
			set
			{
				Text = value ;  
			}
		}

		/// <summary>
		/// 文本框是否为可键盘输入的
		/// </summary>
		public  bool IsWrite
		{
			get
			{
				return m_write ;
			}
			set
			{
				
				m_write = value ;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{					
			base.OnPreRender(e);

			// Registering under one key sends the script once per page, even with several
			// calendars.
			this.Page.RegisterStartupScript(SCRIPT_KEY, str_Js);	
			
			
		}

		protected override  void AddAttributesToRender(System.Web.UI.HtmlTextWriter output)
		{
			output.AddAttribute("onfocus", "setday(this);");
			output.AddAttribute("onblur", "validate(this);");

			// Returning false from keypress cancels typed characters, so a date can only come from
			// the picker.
			if(!m_write)
				output.AddAttribute("onkeypress", "return false;");
			
			base.AddAttributesToRender(output);
		}

	}
}
