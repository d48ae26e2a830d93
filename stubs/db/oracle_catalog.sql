-- Stand-in for Oracle's data dictionary views (SYS.USER_TABLES, SYS.USER_VIEWS,
-- SYS.USER_TAB_COLUMNS, SYS.USER_CONSTRAINTS, SYS.USER_CONS_COLUMNS, SYS.USER_COL_COMMENTS) as
-- PelraRo.CodeBuilder's OracleDBUtil reads them, computed from MariaDB's information_schema for
-- the caller's current database (DATABASE(), the "Data Source" of the connection). Loaded by
-- start-db.sh.
-- Names are reported in upper case as Oracle does; the server runs with lower_case_table_names=1,
-- so the upper-case names work in queries and in generated entity code.
-- Column types use Oracle's names: integer types are NUMBER of scale 0 (the code builder makes
-- them int), decimal types NUMBER of their scale, floating types NUMBER without scale (double),
-- date and time types DATE.

CREATE DATABASE IF NOT EXISTS sys;

CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.user_tables AS
SELECT UPPER(t.TABLE_NAME) AS TABLE_NAME
FROM information_schema.TABLES t
WHERE t.TABLE_SCHEMA = DATABASE() AND t.TABLE_TYPE = 'BASE TABLE';

CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.user_views AS
SELECT UPPER(v.TABLE_NAME) AS VIEW_NAME
FROM information_schema.VIEWS v
WHERE v.TABLE_SCHEMA = DATABASE();

CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.user_tab_columns AS
SELECT UPPER(c.TABLE_NAME) AS TABLE_NAME,
	UPPER(c.COLUMN_NAME) AS COLUMN_NAME,
	CASE
		WHEN c.DATA_TYPE IN ('varchar', 'enum', 'set') THEN 'VARCHAR2'
		WHEN c.DATA_TYPE = 'char' THEN 'CHAR'
		WHEN c.DATA_TYPE IN ('tinytext', 'text', 'mediumtext', 'longtext') THEN 'CLOB'
		WHEN c.DATA_TYPE IN ('tinyblob', 'blob', 'mediumblob', 'longblob') THEN 'BLOB'
		WHEN c.DATA_TYPE IN ('binary', 'varbinary') THEN 'RAW'
		WHEN c.DATA_TYPE IN ('tinyint', 'smallint', 'mediumint', 'int', 'bigint', 'bit', 'year',
			'decimal', 'float', 'double') THEN 'NUMBER'
		WHEN c.DATA_TYPE IN ('date', 'datetime', 'timestamp', 'time') THEN 'DATE'
		ELSE UPPER(c.DATA_TYPE)
	END AS DATA_TYPE,
	CASE
		WHEN c.CHARACTER_MAXIMUM_LENGTH IS NOT NULL THEN LEAST(c.CHARACTER_MAXIMUM_LENGTH, 4000)
		WHEN c.DATA_TYPE IN ('date', 'datetime', 'timestamp', 'time') THEN 7
		ELSE 22
	END AS DATA_LENGTH,
	CASE WHEN c.NUMERIC_PRECISION IS NOT NULL AND c.DATA_TYPE NOT IN ('float', 'double')
		THEN c.NUMERIC_PRECISION END AS DATA_PRECISION,
	CASE WHEN c.NUMERIC_PRECISION IS NOT NULL AND c.DATA_TYPE NOT IN ('float', 'double')
		THEN COALESCE(c.NUMERIC_SCALE, 0) END AS DATA_SCALE,
	CASE WHEN c.IS_NULLABLE = 'YES' THEN 'Y' ELSE 'N' END AS NULLABLE,
	c.ORDINAL_POSITION AS COLUMN_ID
FROM information_schema.COLUMNS c
WHERE c.TABLE_SCHEMA = DATABASE();

-- Key constraints with Oracle's CONSTRAINT_TYPE: P primary, U unique, R foreign key; named as in
-- USER_CONS_COLUMNS.
CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.user_constraints AS
SELECT UPPER(DATABASE()) AS OWNER,
	CASE WHEN t.CONSTRAINT_NAME = 'PRIMARY' THEN CONCAT('PK_', UPPER(t.TABLE_NAME))
		ELSE UPPER(t.CONSTRAINT_NAME) END AS CONSTRAINT_NAME,
	CASE t.CONSTRAINT_TYPE WHEN 'PRIMARY KEY' THEN 'P' WHEN 'UNIQUE' THEN 'U'
		WHEN 'FOREIGN KEY' THEN 'R' ELSE 'C' END AS CONSTRAINT_TYPE,
	UPPER(t.TABLE_NAME) AS TABLE_NAME
FROM information_schema.TABLE_CONSTRAINTS t
WHERE t.TABLE_SCHEMA = DATABASE();

-- Every key constraint's columns carry their POSITION (primary, unique and foreign keys alike, as
-- in Oracle).
CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.user_cons_columns AS
SELECT UPPER(DATABASE()) AS OWNER,
	CASE WHEN k.CONSTRAINT_NAME = 'PRIMARY' THEN CONCAT('PK_', UPPER(k.TABLE_NAME))
		ELSE UPPER(k.CONSTRAINT_NAME) END AS CONSTRAINT_NAME,
	UPPER(k.TABLE_NAME) AS TABLE_NAME,
	UPPER(k.COLUMN_NAME) AS COLUMN_NAME,
	k.ORDINAL_POSITION AS POSITION
FROM information_schema.KEY_COLUMN_USAGE k
WHERE k.TABLE_SCHEMA = DATABASE();

CREATE OR REPLACE SQL SECURITY INVOKER VIEW sys.user_col_comments AS
SELECT UPPER(c.TABLE_NAME) AS TABLE_NAME,
	UPPER(c.COLUMN_NAME) AS COLUMN_NAME,
	NULLIF(c.COLUMN_COMMENT, '') AS COMMENTS
FROM information_schema.COLUMNS c
WHERE c.TABLE_SCHEMA = DATABASE();
