#!/usr/bin/env bash
# Stand-in for the Oracle database server: sets up (first time) and starts Debian's MariaDB with
# its own data folder under .run/mariadb, bound to 127.0.0.1 on port PELRARO_DB_PORT (default
# 3307); creates database pelraro and user pelraro/pelraro; loads the framework's schema, the
# Oracle catalog views (oracle_catalog.sql) and src/PelraRo.WCF.Web/sql/*.sql. Safe to run again:
# a running server is left running and the loads only add what is missing.
# The Oracle client stand-in (stubs/OracleClient) connects to it. Stop it with stop-db.sh.
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/../.." && pwd)"
PORT="${PELRARO_DB_PORT:-3307}"
RUN="$ROOT/.run/mariadb"
CNF="$RUN/my.cnf"
DATA="$RUN/data"
OS_USER="$(id -un)"

mkdir -p "$RUN"
# One start or stop at a time: others may run this script at the same moment.
exec 9>"$RUN/lock"
flock 9
cat > "$CNF" <<CNF
[client]
user=root
socket=$RUN/mariadb.sock
default-character-set=utf8mb4

[mariadbd]
user=$OS_USER
datadir=$DATA
socket=$RUN/mariadb.sock
pid-file=$RUN/mariadb.pid
log-error=$RUN/mariadb.err
bind-address=127.0.0.1
port=$PORT
lower_case_table_names=1
character-set-server=utf8mb4
collation-server=utf8mb4_general_ci
skip-log-bin
skip-name-resolve
CNF

client() { mariadb --defaults-file="$CNF" "$@"; }
alive() { mariadb-admin --defaults-file="$CNF" --connect-timeout=2 ping >/dev/null 2>&1; }

if ! alive; then
	if [ ! -d "$DATA/mysql" ]; then
		echo "start-db: setting up $DATA"
		mariadb-install-db --defaults-file="$CNF" --auth-root-authentication-method=normal \
			--skip-test-db >"$RUN/install.log" 2>&1 || { cat "$RUN/install.log"; exit 1; }
	fi
	echo "start-db: starting MariaDB on 127.0.0.1:$PORT"
	setsid mariadbd --defaults-file="$CNF" >>"$RUN/mariadbd.out" 2>&1 </dev/null 9>&- &
	for _ in $(seq 1 60); do
		alive && break
		sleep 1
	done
	alive || { echo "start-db: MariaDB did not answer; see $RUN/mariadb.err" >&2; exit 1; }
fi

client <<SQL
CREATE DATABASE IF NOT EXISTS pelraro CHARACTER SET utf8mb4;
CREATE USER IF NOT EXISTS 'pelraro'@'127.0.0.1' IDENTIFIED BY 'pelraro';
CREATE USER IF NOT EXISTS 'pelraro'@'localhost' IDENTIFIED BY 'pelraro';
GRANT ALL ON pelraro.* TO 'pelraro'@'127.0.0.1', 'pelraro'@'localhost';
SQL
client pelraro < "$ROOT/src/PelraRo.Framework/sql/schema.sql"
client < "$ROOT/stubs/db/oracle_catalog.sql"
for view in user_tables user_views user_tab_columns user_constraints user_cons_columns user_col_comments; do
	echo "GRANT SELECT ON sys.$view TO 'pelraro'@'127.0.0.1', 'pelraro'@'localhost';"
done | client
for f in "$ROOT"/src/PelraRo.WCF.Web/sql/*.sql; do
	[ -e "$f" ] || continue
	client pelraro < "$f"
done
echo "start-db: MariaDB ready on 127.0.0.1:$PORT, database pelraro (user pelraro/pelraro)"
