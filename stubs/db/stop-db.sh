#!/usr/bin/env bash
# Stops the MariaDB that stands in for the Oracle database server (started by start-db.sh).
set -euo pipefail

RUN="$(cd "$(dirname "${BASH_SOURCE[0]}")/../.." && pwd)/.run/mariadb"
CNF="$RUN/my.cnf"

if [ ! -f "$CNF" ]; then
	echo "stop-db: not running"
	exit 0
fi
exec 9>"$RUN/lock"
flock 9
if mariadb-admin --defaults-file="$CNF" --connect-timeout=2 ping >/dev/null 2>&1; then
	# shutdown returns once the server has exited.
	mariadb-admin --defaults-file="$CNF" shutdown
	echo "stop-db: stopped"
else
	echo "stop-db: not running"
fi
