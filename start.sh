#!/usr/bin/env bash
# Builds the program and starts it under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -c Release src/protocol3KSim
mono src/protocol3KSim/bin/Release/net48/protocol3KSim.exe
