#!/usr/bin/env bash
# Builds VX80App, starts the VX-80 stand-in on the pseudo-terminal /tmp/vx80 and starts the
# program under Mono. Type /tmp/vx80 into the COM port box. Arguments go to the program
# (for example a .vxa file to open).
set -e
cd "$(dirname "$0")"
dotnet build src/VX80App.csproj -nologo -v q
out=src/bin/Debug/net48
data="${XDG_CONFIG_HOME:-$HOME/.config}/VX80App/data"
mkdir -p "$data"
[ -f "$data/DefSet.vxa" ] || cp "$out/DefSet.vxa" "$data/"
bash stubs/vx80.sh /tmp/vx80 &
stub=$!
trap 'kill $stub 2>/dev/null' EXIT
# the link appears once stubs/vx80.sh has built the LD_PRELOAD library and started socat
for i in $(seq 100); do [ -e /tmp/vx80 ] && break; sleep 0.1; done
echo "VX-80 stand-in: /tmp/vx80"
# the help file opens from the program's folder; xchm shows it where it is installed
[ -n "${MONO_HELP_VIEWER:-}" ] || ! command -v xchm >/dev/null || export MONO_HELP_VIEWER=xchm
preload="$PWD/stubs/ptyioctl.so"
cd "$out"
LD_PRELOAD="$preload" MONO_IOMAP=all mono VX80App.exe "$@"
