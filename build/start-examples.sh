#!/usr/bin/env bash
# Builds the web controls example (examples/WebControls: two WebCalendar boxes and the MenuBar
# of PelraRo.MenuBar; the build puts PelraRo.WebControls.dll and PelraRo.MenuBar.dll into its
# bin/) and serves it through build/serve.sh on 127.0.0.1:${PELRARO_EXAMPLES_PORT:-8081},
# printing the URL. Stop with: bash build/serve.sh --stop examples/WebControls
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
APP="$ROOT/examples/WebControls"
PORT="${PELRARO_EXAMPLES_PORT:-8081}"

dotnet build "$APP/PelraRo.Examples.WebControls.csproj" -nologo -v q >&2
bash "$ROOT/build/serve.sh" "$APP" "$PORT"
