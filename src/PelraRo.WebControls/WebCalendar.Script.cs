using System;

namespace PelraRo.WebControls
{
	/// <summary>
	/// 日期输入框的另一部分：字段与弹出选择日期的客户端脚本
	/// </summary>
	public partial class WebCalendar
	{
		/// <summary>
		/// 是否允许键盘输入
		/// </summary>
		private bool m_write ;

		/// <summary>
		/// 脚本注册的键，一个页面只输出一次脚本
		/// </summary>
		private const string SCRIPT_KEY = "PelraRo.WebControls.WebCalendar" ;

		/// <summary>
		/// 客户端脚本：setday(input) 在输入框下弹出日历，点日期填入 yyyy-MM-dd；
		/// validate(input) 收起日历并检查输入的日期，不正确时提示并清空
		/// </summary>
		private const string str_Js = @"<script type=""text/javascript"">
var __cal = { box: null, input: null, year: 0, month: 0 };
function __calParse(s)
{
	var m = /^\s*(\d{4})[-\/](\d{1,2})[-\/](\d{1,2})\s*$/.exec(s);
	if (!m) return null;
	var y = parseInt(m[1], 10), mo = parseInt(m[2], 10) - 1, d = parseInt(m[3], 10);
	var dt = new Date(y, mo, d);
	if (dt.getFullYear() != y || dt.getMonth() != mo || dt.getDate() != d) return null;
	return dt;
}
function __calPad(n)
{
	return (n < 10 ? '0' : '') + n;
}
function __calDraw()
{
	var y = __cal.year, m = __cal.month, cur = __calParse(__cal.input.value), i, d;
	var h = '<table cellspacing=""0"" cellpadding=""2"" style=""font-size:12px;text-align:center;cursor:pointer"">'
		+ '<tr><td data-move=""-1"">&lt;</td><td colspan=""5"">' + y + '年' + (m + 1) + '月</td><td data-move=""1"">&gt;</td></tr><tr>';
	for (i = 0; i < 7; i++)
		h += '<td style=""color:#999999"">' + '日一二三四五六'.charAt(i) + '</td>';
	h += '</tr><tr>';
	var first = new Date(y, m, 1).getDay(), days = new Date(y, m + 1, 0).getDate();
	for (i = 0; i < first; i++)
		h += '<td></td>';
	for (d = 1; d <= days; d++)
	{
		if (d > 1 && (first + d - 1) % 7 == 0)
			h += '</tr><tr>';
		var sel = cur && cur.getFullYear() == y && cur.getMonth() == m && cur.getDate() == d;
		h += '<td data-day=""' + d + '""' + (sel ? ' style=""background-color:#cccccc""' : '') + '>' + d + '</td>';
	}
	__cal.box.innerHTML = h + '</tr></table>';
}
function setday(input)
{
	var box = __cal.box;
	if (!box)
	{
		box = __cal.box = document.createElement('div');
		box.style.cssText = 'position:absolute;z-index:1000;background-color:#ffffff;border:1px solid #999999;padding:2px';
		// 按下鼠标不让输入框失去焦点，否则 onblur 会先收起日历
		box.onmousedown = function () { return false; };
		box.onclick = function (e)
		{
			var t = (e || window.event).target || (e || window.event).srcElement;
			var move = t.getAttribute('data-move'), day = t.getAttribute('data-day');
			if (move)
			{
				var dt = new Date(__cal.year, __cal.month + parseInt(move, 10), 1);
				__cal.year = dt.getFullYear();
				__cal.month = dt.getMonth();
				__calDraw();
			}
			else if (day)
			{
				__cal.input.value = __cal.year + '-' + __calPad(__cal.month + 1) + '-' + __calPad(parseInt(day, 10));
				__cal.box.style.display = 'none';
			}
		};
		document.body.appendChild(box);
	}
	var dt = __calParse(input.value) || new Date();
	__cal.input = input;
	__cal.year = dt.getFullYear();
	__cal.month = dt.getMonth();
	var r = input.getBoundingClientRect();
	box.style.left = (r.left + (window.pageXOffset || document.documentElement.scrollLeft)) + 'px';
	box.style.top = (r.bottom + (window.pageYOffset || document.documentElement.scrollTop)) + 'px';
	__calDraw();
	box.style.display = 'block';
}
function validate(input)
{
	if (__cal.box)
		__cal.box.style.display = 'none';
	if (input.value != '' && !__calParse(input.value))
	{
		alert('日期格式不正确，请按 yyyy-MM-dd 输入，如 2024-01-31');
		input.value = '';
	}
}
</script>
" ;
	}
}
