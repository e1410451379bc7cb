#!/bin/bash
# Starts the game-server stand-in (stubs/GameServer) on 127.0.0.1 at the port of
# src/Resources/server_config.json, waits until it listens, runs the game (start/) on this
# terminal's input and output, and stops the server when the game ends. The server's log goes to
# start/bin/server.log.
cd "$(dirname "$0")/.."
dotnet build stubs/GameServer -nologo -v:q >/dev/null || exit 1
dotnet build start -nologo -v:q >/dev/null || exit 1
mkdir -p start/bin
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll > start/bin/server.log 2>&1 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for i in $(seq 100); do
	grep -q "game server stand-in on" start/bin/server.log 2>/dev/null && break
	sleep 0.1
done
dotnet run --project start --no-build
