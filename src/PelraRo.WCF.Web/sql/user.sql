-- 站点的演示用户：登录名 demo，密码 demo（登录页按 t_system_user 的登录名和密码检查）。
-- 可重复执行：只插入尚不存在的行。

INSERT INTO t_system_user (user_id, user_name, login_name, login_password)
SELECT 'demo', '演示用户', 'demo', 'demo' FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM t_system_user WHERE login_name = 'demo');
