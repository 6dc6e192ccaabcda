#!/usr/bin/env bash
# Builds the program and starts it under Mono, with the cable and the boot loader
# stand-ins of stubs/ at /dev/ttyUSB0; what the loader receives goes to /tmp/received.bin.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build -c Release src/protocol3KSim
dotnet build -c Release stubs/BootLoader
source stubs/cable.sh
LD_PRELOAD="$MODEMLINES" mono stubs/BootLoader/bin/Release/net48/BootLoader.exe /tmp/loader-tty /tmp/received.bin &
LD_PRELOAD="$MODEMLINES" mono src/protocol3KSim/bin/Release/net48/protocol3KSim.exe
