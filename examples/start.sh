#!/usr/bin/env bash
# Starts the backend stand-in (stubs/Server) and the app on the device stand-in (examples/Host), pointed at each other.
# Usage: examples/start.sh [--tv]     (QUASABEX_API may name the address; default http://127.0.0.1:<first free port from 5080>)
set -e
cd "$(dirname "$0")/.."
port=5080
while (exec 3<> "/dev/tcp/127.0.0.1/$port") 2> /dev/null; do port=$((port + 1)); done
api="${QUASABEX_API:-http://127.0.0.1:$port}"

dotnet build stubs/Server/Server.csproj -nologo -v q > /dev/null
dotnet build examples/Host/Host.csproj -nologo -v q > /dev/null

log="$(mktemp)"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls "$api" > "$log" 2>&1 &
server=$!
trap 'kill "$server" 2> /dev/null; rm -f "$log"' EXIT

hostport="${api#*://}"
for _ in $(seq 100); do
    kill -0 "$server" 2> /dev/null || { cat "$log"; exit 1; }
    (exec 3<> "/dev/tcp/${hostport%:*}/${hostport##*:}") 2> /dev/null && break
    sleep 0.2
done

QUASABEX_API="$api" dotnet examples/Host/bin/Debug/net10.0/Host.dll "$@"
