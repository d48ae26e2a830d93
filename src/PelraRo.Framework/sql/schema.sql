-- PelraRo.Framework schema: one table for each [ORMaping(TableName=...)] entity under src/Extension.
-- Columns follow the properties' FieldName (joined columns of other tables are left out), the
-- primary keys follow IsPK. Loaded by stubs/db/start-db.sh into the MariaDB database that stands
-- in for Oracle; CREATE TABLE IF NOT EXISTS keeps a second load harmless.

CREATE TABLE IF NOT EXISTS t_system_menu (
	menu_id VARCHAR(50) NOT NULL,
	menu_text VARCHAR(200),
	menu_desc VARCHAR(500),
	menu_url VARCHAR(500),
	menu_order INT,
	PRIMARY KEY (menu_id)
);

CREATE TABLE IF NOT EXISTS t_system_menu_item (
	menu_item_id VARCHAR(50) NOT NULL,
	menu_item_parent_id VARCHAR(50),
	menu_item_parent_list VARCHAR(500),
	menu_item_text VARCHAR(200),
	menu_item_url VARCHAR(500),
	menu_item_order INT,
	menu_id VARCHAR(50),
	PRIMARY KEY (menu_item_id)
);

CREATE TABLE IF NOT EXISTS t_system_auth (
	auth_id VARCHAR(50) NOT NULL,
	`key` VARCHAR(200),
	pass VARCHAR(200),
	times INT,
	PRIMARY KEY (auth_id)
);

CREATE TABLE IF NOT EXISTS t_system_organ (
	organ_id VARCHAR(50) NOT NULL,
	organ_name VARCHAR(200),
	organ_desc VARCHAR(500),
	PRIMARY KEY (organ_id)
);

CREATE TABLE IF NOT EXISTS t_system_dept (
	dept_id VARCHAR(50) NOT NULL,
	parent_id VARCHAR(50),
	dept_name VARCHAR(200),
	dept_desc VARCHAR(500),
	organ_id VARCHAR(50),
	PRIMARY KEY (dept_id)
);

CREATE TABLE IF NOT EXISTS t_system_user (
	user_id VARCHAR(50) NOT NULL,
	user_name VARCHAR(200),
	login_name VARCHAR(200),
	login_password VARCHAR(200),
	PRIMARY KEY (user_id)
);

CREATE TABLE IF NOT EXISTS t_system_dept_user (
	dept_id VARCHAR(50) NOT NULL,
	user_id VARCHAR(50) NOT NULL,
	PRIMARY KEY (dept_id, user_id)
);

CREATE TABLE IF NOT EXISTS t_system_role (
	role_id VARCHAR(50) NOT NULL,
	role_name VARCHAR(200),
	role_desc VARCHAR(500),
	PRIMARY KEY (role_id)
);

CREATE TABLE IF NOT EXISTS t_system_role_dept (
	role_id VARCHAR(50) NOT NULL,
	dept_id VARCHAR(50) NOT NULL,
	PRIMARY KEY (role_id, dept_id)
);

CREATE TABLE IF NOT EXISTS t_system_role_user (
	role_id VARCHAR(50) NOT NULL,
	user_id VARCHAR(50) NOT NULL,
	PRIMARY KEY (role_id, user_id)
);

CREATE TABLE IF NOT EXISTS t_system_visit_log (
	visit_log_id VARCHAR(50) NOT NULL,
	visit_log_date DATETIME,
	visit_log_page VARCHAR(500),
	user_id VARCHAR(50),
	remark VARCHAR(500),
	PRIMARY KEY (visit_log_id)
);

CREATE TABLE IF NOT EXISTS t_system_privilege (
	privilege_id VARCHAR(50) NOT NULL,
	privilege_name VARCHAR(200),
	privilege_desc VARCHAR(500),
	menu_item_id INT,
	PRIMARY KEY (privilege_id)
);

CREATE TABLE IF NOT EXISTS t_system_dept_privilege (
	dept_id VARCHAR(50) NOT NULL,
	privilege_id VARCHAR(50) NOT NULL,
	PRIMARY KEY (dept_id, privilege_id)
);

CREATE TABLE IF NOT EXISTS t_system_role_privilege (
	role_id VARCHAR(50) NOT NULL,
	privilege_id VARCHAR(50) NOT NULL,
	PRIMARY KEY (role_id, privilege_id)
);

CREATE TABLE IF NOT EXISTS t_system_user_privilege (
	user_id VARCHAR(50) NOT NULL,
	privilege_id VARCHAR(50) NOT NULL,
	PRIMARY KEY (user_id, privilege_id)
);
