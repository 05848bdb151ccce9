#!/usr/bin/env bash
# Builds VX80App and its tests and runs them under Xvfb, with the VX-80 stand-in's LD_PRELOAD
# library and a settings folder of their own (holding the shipped DefSet.vxa).
set -e
cd "$(dirname "$0")/.."
gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl
export XDG_CONFIG_HOME=$(mktemp -d)
mkdir -p "$XDG_CONFIG_HOME/VX80App/data"
[ ! -f src/data/DefSet.vxa ] || cp src/data/DefSet.vxa "$XDG_CONFIG_HOME/VX80App/data/"
# the printer: CUPS with cups-pdf (PDFs in ~/PDF)
pgrep -x cupsd >/dev/null || cupsd
for i in 1 2 3 4 5; do lpstat -r >/dev/null 2>&1 && break; sleep 1; done
lpstat -p PDF >/dev/null 2>&1 || { lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd && lpadmin -d PDF; }
export MONO_IOMAP=all
LD_PRELOAD="$PWD/stubs/ptyioctl.so" xvfb-run -a -s "-screen 0 1280x1024x24" \
  dotnet test tests/VX80App.Tests/VX80App.Tests.csproj -nologo --logger "console;verbosity=normal" "$@"
