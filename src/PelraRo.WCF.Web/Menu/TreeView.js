// 简单的客户端树，供 MenuTree.aspx 写出的脚本使用：
//   var tree = new TreeView('tree');
//   tree.setTarget('Main');            // 节点链接打开的框架
//   tree.setIconPath('Image/');        // 图标所在的目录（folder.gif、page.gif）
//   tree.nodes['0-1'] = 'text:根节点';
//   tree.nodes['1-11'] = 'text:组织管理;url:../Application/SysManage/Organ_Setup.aspx';
//   document.write(tree.toString());
// 节点键是以“-”分隔的祖先列表，最后一段是节点自己的编号，倒数第二段是父节点编号；
// 父节点不在树中的节点作为根节点显示。值由“名称:值”组成，以“;”分隔（text、url）。
function TreeView(name)
{
	this.name = name;
	this.nodes = {};
	this.target = '';
	this.iconPath = '';
}

TreeView.prototype.setTarget = function (target)
{
	this.target = target;
};

TreeView.prototype.setIconPath = function (path)
{
	this.iconPath = path;
};

// 展开或收起一个节点的子节点
TreeView.toggle = function (id)
{
	var children = document.getElementById(id);
	if (children)
		children.style.display = (children.style.display == 'none') ? '' : 'none';
};

TreeView.encode = function (text)
{
	return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;')
		.replace(/"/g, '&quot;').replace(/'/g, '&#39;');
};

TreeView.parse = function (value)
{
	var result = { text: '', url: '' };
	var parts = String(value).split(';');
	for (var i = 0; i < parts.length; i++)
	{
		var pos = parts[i].indexOf(':');
		if (pos > 0)
			result[parts[i].substring(0, pos).replace(/^\s+|\s+$/g, '')] = parts[i].substring(pos + 1);
	}
	return result;
};

TreeView.prototype.toString = function ()
{
	var items = [], byId = {}, children = {};
	for (var key in this.nodes)
	{
		if (!this.nodes.hasOwnProperty(key))
			continue;
		var ids = String(key).split('-');
		var node = TreeView.parse(this.nodes[key]);
		node.id = ids[ids.length - 1];
		node.parent = ids.length > 1 ? ids[ids.length - 2] : '';
		items.push(node);
		byId[node.id] = node;
	}
	for (var i = 0; i < items.length; i++)
	{
		var parent = byId[items[i].parent] ? items[i].parent : '';
		(children[parent] = children[parent] || []).push(items[i]);
	}
	return '<div class="TreeView">' + this.render(children, '', {}) + '</div>';
};

TreeView.prototype.render = function (children, parent, seen)
{
	var list = children[parent] || [], html = '';
	for (var i = 0; i < list.length; i++)
	{
		var node = list[i];
		if (seen[node.id])
			continue;
		seen[node.id] = true;
		var boxId = this.name + '_' + node.id;
		var inner = this.render(children, node.id, seen);
		var icon = '<img src="' + TreeView.encode(this.iconPath + (inner ? 'folder.gif' : 'page.gif')) + '" alt="">';
		var text = TreeView.encode(node.text);
		html += '<div class="TreeNode">';
		if (inner)
			html += '<a href="javascript:void(0)" onclick="TreeView.toggle(\'' + TreeView.encode(boxId) + '\');return false;">' + icon + '</a>';
		else
			html += icon;
		if (node.url)
			html += '<a href="' + TreeView.encode(node.url) + '" target="' + TreeView.encode(this.target) + '">' + text + '</a>';
		else if (inner)
			html += '<a href="javascript:void(0)" onclick="TreeView.toggle(\'' + TreeView.encode(boxId) + '\');return false;">' + text + '</a>';
		else
			html += '<span>' + text + '</span>';
		html += '</div>';
		if (inner)
			html += '<div class="TreeChildren" id="' + TreeView.encode(boxId) + '">' + inner + '</div>';
	}
	return html;
};
