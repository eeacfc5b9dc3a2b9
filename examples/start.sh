#!/usr/bin/env bash
# Starts the backend stand-in (stubs/Server) and the app on the device stand-in (examples/Host), pointed at each other.
# Usage: examples/start.sh [--tv]     (QUASABEX_API may name the address; default: a free loopback port the server picks)
set -e
cd "$(dirname "$0")/.."

dotnet build stubs/Server/Server.csproj -nologo -v q > /dev/null
dotnet build examples/Host/Host.csproj -nologo -v q > /dev/null

log="$(mktemp)"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls "${QUASABEX_API:-http://127.0.0.1:0}" > "$log" 2>&1 &
server=$!
trap 'kill "$server" 2> /dev/null; rm -f "$log"' EXIT

api=
for _ in $(seq 100); do
    kill -0 "$server" 2> /dev/null || { cat "$log"; exit 1; }
    api="$(sed -n 's/.*Now listening on: \([^[:space:]]*\).*/\1/p' "$log" | head -n 1)"
    [ -n "$api" ] && break
    sleep 0.2
done
[ -n "$api" ] || { cat "$log"; exit 1; }

QUASABEX_API="${QUASABEX_API:-$api}" dotnet examples/Host/bin/Debug/net10.0/Host.dll "$@"
