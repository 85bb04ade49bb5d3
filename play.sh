#!/usr/bin/env bash
# Starts the game server stand-in on loopback, then the player (commands on standard input);
# stops the server when the player ends. GAME_SERVER and GAME_SAVE_DIR are passed on.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >&2
dotnet build player/Player.csproj -v q -nologo >&2
export GAME_SERVER="${GAME_SERVER:-http://127.0.0.1:5080}"
port="${GAME_SERVER##*:}"
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "${port%%/*}" &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet player/bin/Debug/net10.0/player.dll
