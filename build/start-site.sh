#!/usr/bin/env bash
# Starts the site (src/PelraRo.WCF.Web): builds it (its bin/ gets the framework, the web controls,
# the Oracle client stand-in and MySqlConnector), starts the database stand-in
# (stubs/db/start-db.sh), serves the site with fastcgi-mono-server4 behind nginx on
# 127.0.0.1:${PELRARO_SITE_PORT:-8080} (build/serve.sh) and prints its URL as the last line.
#
#   bash build/start-site.sh          start (or restart)
#   bash build/start-site.sh --stop   stop the site; the database stays up (stubs/db/stop-db.sh)
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SITE="$ROOT/src/PelraRo.WCF.Web"
PORT="${PELRARO_SITE_PORT:-8080}"

if [ "${1:-}" = "--stop" ]; then
	bash "$ROOT/build/serve.sh" --stop "$SITE"
	exit 0
fi

dotnet build "$SITE/PelraRo.WCF.Web.csproj" -nologo -v q >&2
bash "$ROOT/stubs/db/start-db.sh" >&2
URL="$(bash "$ROOT/build/serve.sh" "$SITE" "$PORT")"
echo "site: ${URL}Application/SysManage/Login.aspx" >&2
echo "$URL"
