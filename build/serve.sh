#!/usr/bin/env bash
# Serves an ASP.NET (WebForms) application folder on 127.0.0.1 through Debian's
# fastcgi-mono-server4 behind nginx (FastCGI). xsp4 is not used: it is broken on this Mono.
#
#   bash build/serve.sh APP_DIR PORT     start (or restart) and print the URL
#   bash build/serve.sh --stop APP_DIR   stop what was started for APP_DIR
#
# State (nginx config, pid files, logs, socket) lives under /work/main/.run/NAME, NAME being the
# application folder's name. Environment (e.g. PELRARO_DB_PORT) is handed on to the application.
set -euo pipefail

ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"

usage() { echo "usage: $0 APP_DIR PORT | $0 --stop APP_DIR" >&2; exit 2; }

state_dir() {
	local app="$1"
	echo "$ROOT/.run/$(basename "$app")"
}

stop_pid() {
	local file="$1"
	[ -f "$file" ] || return 0
	local pid
	pid="$(cat "$file" 2>/dev/null || true)"
	if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
		kill "$pid" 2>/dev/null || true
		for _ in $(seq 1 50); do
			kill -0 "$pid" 2>/dev/null || break
			sleep 0.1
		done
		kill -9 "$pid" 2>/dev/null || true
	fi
	rm -f "$file"
}

stop_app() {
	local run="$1"
	stop_pid "$run/nginx.pid"
	stop_pid "$run/fastcgi.pid"
	rm -f "$run/fastcgi.sock"
}

[ $# -ge 1 ] || usage
if [ "$1" = "--stop" ]; then
	[ $# -eq 2 ] || usage
	APP="$(cd "$2" && pwd)"
	stop_app "$(state_dir "$APP")"
	echo "stopped $APP"
	exit 0
fi

[ $# -eq 2 ] || usage
APP="$(cd "$1" && pwd)"
PORT="$2"
RUN="$(state_dir "$APP")"
mkdir -p "$RUN/tmp"

# Restart cleanly if this folder is already served.
stop_app "$RUN"

for cmd in fastcgi-mono-server4 nginx; do
	command -v "$cmd" >/dev/null || { echo "missing $cmd (Debian: mono-fastcgi-server4 nginx-light)" >&2; exit 1; }
done

SOCK="$RUN/fastcgi.sock"

# nginx run as root hands its workers to nobody, who could not open root's socket.
USER_LINE=""
[ "$(id -u)" = "0" ] && USER_LINE="user root;"

cat > "$RUN/nginx.conf" <<EOF
$USER_LINE
worker_processes 1;
daemon on;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
	access_log $RUN/nginx-access.log;
	client_body_temp_path $RUN/tmp/body;
	fastcgi_temp_path $RUN/tmp/fastcgi;
	proxy_temp_path $RUN/tmp/proxy;
	uwsgi_temp_path $RUN/tmp/uwsgi;
	scgi_temp_path $RUN/tmp/scgi;
	client_max_body_size 20m;
	server {
		listen 127.0.0.1:$PORT;
		server_name localhost;
		# Mono sends text/html without a charset; its pages are UTF-8 (a page's own meta must not win).
		charset utf-8;
		root $APP;
		index Default.aspx default.aspx index.html;
		# Folders IIS hides from requests (assemblies, build output, application data).
		location ~* ^/(bin|obj|App_Data|App_Code|App_GlobalResources|App_LocalResources)(/|$) {
			return 404;
		}
		location / {
			fastcgi_pass unix:$SOCK;
			fastcgi_index Default.aspx;
			fastcgi_param QUERY_STRING \$query_string;
			fastcgi_param REQUEST_METHOD \$request_method;
			fastcgi_param CONTENT_TYPE \$content_type;
			fastcgi_param CONTENT_LENGTH \$content_length;
			fastcgi_param SCRIPT_NAME \$fastcgi_script_name;
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_param PATH_INFO "";
			fastcgi_param REQUEST_URI \$request_uri;
			fastcgi_param DOCUMENT_URI \$document_uri;
			fastcgi_param DOCUMENT_ROOT \$document_root;
			fastcgi_param SERVER_PROTOCOL \$server_protocol;
			fastcgi_param GATEWAY_INTERFACE CGI/1.1;
			fastcgi_param SERVER_SOFTWARE nginx;
			fastcgi_param REMOTE_ADDR \$remote_addr;
			fastcgi_param REMOTE_PORT \$remote_port;
			fastcgi_param SERVER_ADDR \$server_addr;
			fastcgi_param SERVER_PORT \$server_port;
			fastcgi_param SERVER_NAME \$host;
		}
	}
}
EOF

# ASP.NET compiles pages under TMPDIR; keep that per application.
export TMPDIR="$RUN/tmp"
nohup fastcgi-mono-server4 /applications=/:"$APP" /socket=unix:"$SOCK" \
	/logfile="$RUN/fastcgi.log" /loglevels=Standard \
	> "$RUN/fastcgi.out" 2>&1 < /dev/null &
echo $! > "$RUN/fastcgi.pid"

for _ in $(seq 1 100); do
	[ -S "$SOCK" ] && break
	kill -0 "$(cat "$RUN/fastcgi.pid")" 2>/dev/null || { echo "fastcgi-mono-server4 exited; see $RUN/fastcgi.out" >&2; cat "$RUN/fastcgi.out" >&2; exit 1; }
	sleep 0.1
done
[ -S "$SOCK" ] || { echo "fastcgi socket did not appear; see $RUN/fastcgi.out" >&2; exit 1; }

nginx -p "$RUN" -c "$RUN/nginx.conf" -e "$RUN/nginx-error.log"

URL="http://127.0.0.1:$PORT/"
# Wait until nginx accepts connections.
for _ in $(seq 1 100); do
	if (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then break; fi
	sleep 0.1
done
echo "$URL"
