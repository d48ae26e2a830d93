#!/usr/bin/env bash
# Builds every part, starts the database stand-in (stubs/db), the site and the web controls
# example, and runs all tests (under Xvfb where there is no display, for the code builder's
# forms). The database, the site and the example are left running; stop them with:
# bash build/serve.sh --stop src/PelraRo.WCF.Web; bash build/serve.sh --stop examples/WebControls; bash stubs/db/stop-db.sh
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
cd "$ROOT"

dotnet build PelraRo.slnx -nologo -v q
bash stubs/db/start-db.sh
bash build/start-site.sh
export PELRARO_SITE_URL="http://127.0.0.1:${PELRARO_SITE_PORT:-8080}/"
bash build/start-examples.sh
export PELRARO_EXAMPLES_URL="http://127.0.0.1:${PELRARO_EXAMPLES_PORT:-8081}/"

if [ -n "${DISPLAY:-}" ]; then
	dotnet test tests/PelraRo.Tests/PelraRo.Tests.csproj --no-build -nologo
else
	xvfb-run -a -s "-screen 0 1280x900x24" dotnet test tests/PelraRo.Tests/PelraRo.Tests.csproj --no-build -nologo
fi
