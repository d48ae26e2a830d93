#!/usr/bin/env bash
# Starts the code builder (PelraRo.CodeBuilder, a WinForms program) under Mono.
#
#   bash build/start-codebuilder.sh
#
# Builds src/PelraRo.CodeBuilder, starts the database stand-in (stubs/db/start-db.sh: MariaDB with
# the Oracle catalog views) and runs the program. Where there is no display ($DISPLAY unset) it
# runs under xvfb-run. Log in with the kind Oracle, database pelraro, user pelraro, password
# pelraro. PELRARO_DB_HOST / PELRARO_DB_PORT are handed on to the Oracle client stand-in.
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
PROJ="$ROOT/src/PelraRo.CodeBuilder"
EXE="$PROJ/bin/Debug/PelraRo.CodeBuilder.exe"

dotnet build "$PROJ/PelraRo.CodeBuilder.csproj" -nologo -v q
bash "$ROOT/stubs/db/start-db.sh"

cd "$PROJ/bin/Debug"
if [ -n "${DISPLAY:-}" ]; then
	exec mono "$EXE" "$@"
else
	exec xvfb-run -a -s "-screen 0 1280x900x24" mono "$EXE" "$@"
fi
