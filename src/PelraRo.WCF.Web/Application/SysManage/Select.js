// SelectDept.aspx 与 SelectOrgan.aspx 共用：打开者以 ?idField=...&nameField=... 指明要填回的两个输入框。
function getQueryArgument(name)
{
	var pairs = window.location.search.substring(1).split('&');
	for (var i = 0; i < pairs.length; i++)
	{
		var pos = pairs[i].indexOf('=');
		if (pos > 0 && decodeURIComponent(pairs[i].substring(0, pos)) == name)
			return decodeURIComponent(pairs[i].substring(pos + 1).replace(/\+/g, ' '));
	}
	return '';
}

// 行上的“选择”按钮调用：把编号和名称交给打开本页的页面，然后关闭本窗口
function ClickOK(id, name)
{
	var opener = window.opener;
	if (opener && !opener.closed)
	{
		var idBox = opener.document.getElementById(getQueryArgument('idField'));
		var nameBox = opener.document.getElementById(getQueryArgument('nameField'));
		if (idBox)
			idBox.value = id;
		if (nameBox)
			nameBox.value = name;
	}
	window.close();
}
