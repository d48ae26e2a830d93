-- 站点菜单：菜单条上的“系统管理”及其菜单树中通往站点自身页面的菜单项（组织、部门、用户）。
-- 菜单地址相对于 Menu/MenuBar.aspx（在 MenuTree 框架中打开），菜单项地址相对于 Menu/MenuTree.aspx（在 Main 框架中打开）。
-- menu_item_parent_list 是树的节点键“父节点-节点”，根节点键为 '0-1'。
-- 可重复执行：只插入尚不存在的行。

INSERT INTO t_system_menu (menu_id, menu_text, menu_desc, menu_url, menu_order)
SELECT '1', '系统管理', '组织、部门与用户管理', 'MenuTree.aspx?MenuID=1', 1 FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM t_system_menu WHERE menu_id = '1');

INSERT INTO t_system_menu_item (menu_item_id, menu_item_parent_id, menu_item_parent_list, menu_item_text, menu_item_url, menu_item_order, menu_id)
SELECT '11', '1', '1-11', '组织管理', '../Application/SysManage/Organ_Setup.aspx', 1, '1' FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM t_system_menu_item WHERE menu_item_id = '11');

INSERT INTO t_system_menu_item (menu_item_id, menu_item_parent_id, menu_item_parent_list, menu_item_text, menu_item_url, menu_item_order, menu_id)
SELECT '12', '1', '1-12', '部门管理', '../Application/SysManage/Dept_Setup.aspx', 2, '1' FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM t_system_menu_item WHERE menu_item_id = '12');

INSERT INTO t_system_menu_item (menu_item_id, menu_item_parent_id, menu_item_parent_list, menu_item_text, menu_item_url, menu_item_order, menu_id)
SELECT '13', '1', '1-13', '用户管理', '../Application/SysManage/User_Setup.aspx', 3, '1' FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM t_system_menu_item WHERE menu_item_id = '13');
