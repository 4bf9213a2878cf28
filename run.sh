#!/bin/sh
# The start: builds everything, starts the leaderboard's stand-in server on 127.0.0.1:8888 (its log
# in leaderboard.log), then the example on this terminal. Usage: ./run.sh [LEVEL]
cd "$(dirname "$0")" || exit 1
dotnet build -v q --nologo -clp:"ErrorsOnly;NoSummary" Drone.slnx || exit 1
rm -f leaderboard.log
dotnet stubs/LeaderboardServer/bin/Debug/net10.0/LeaderboardServer.dll 8888 > leaderboard.log &
trap 'kill $!' EXIT
until grep -q leaderboard leaderboard.log 2>/dev/null; do kill -0 $! || exit 1; sleep 0.1; done
dotnet example/bin/Debug/net10.0/Example.dll "$@"
