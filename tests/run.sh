#!/usr/bin/env bash
# Builds everything, starts the weather replacement (stubs/WeatherServer) on 127.0.0.1, runs the
# tests one at a time with http_proxy pointing at it, then stops it.
set -euo pipefail
cd "$(dirname "$0")/.."
port="${WEATHER_PORT:-18080}"
dotnet build tests/Tests.csproj
dotnet build stubs/WeatherServer/WeatherServer.csproj
dotnet stubs/WeatherServer/bin/Debug/net10.0/WeatherServer.dll --urls "http://127.0.0.1:$port" &
server=$!
trap 'kill $server' EXIT
for _ in $(seq 100); do (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null && break; sleep 0.1; done
http_proxy="http://127.0.0.1:$port" no_proxy= NO_PROXY= dotnet test tests/Tests.csproj --no-build
