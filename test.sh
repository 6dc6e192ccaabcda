#!/usr/bin/env bash
# Installs what a new machine lacks (as root), builds, and runs every test under Xvfb,
# over the cable of stubs/cable.sh.
set -euo pipefail
cd "$(dirname "$0")"
need=""
for p in mono-devel libmono-system-windows-forms4.0-cil xvfb xauth socat gcc; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $need
fi
dotnet build tests/FlashLoader.Tests
source stubs/cable.sh
# The tests' user settings go to a folder of their own, not the user's.
settings="$PWD/tests/FlashLoader.Tests/bin/user-settings"
rm -rf "$settings"
xvfb-run -a env LD_PRELOAD="$MODEMLINES" XDG_DATA_HOME="$settings" dotnet test --no-build tests/FlashLoader.Tests
