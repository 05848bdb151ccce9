#!/usr/bin/env bash
# Stand-in for the VX-80 serial device: joins stubs/vx80_stub.py to a pseudo-terminal at $1
# (default /tmp/vx80) with socat, and first builds stubs/ptyioctl.so, the LD_PRELOAD library
# that lets Mono open that pty, when it is missing. Runs until killed.
set -e
here=$(cd "$(dirname "$0")" && pwd)
[ -f "$here/ptyioctl.so" ] || gcc -shared -fPIC -o "$here/ptyioctl.so" "$here/ptyioctl.c" -ldl
exec socat PTY,link="${1:-/tmp/vx80}",raw,echo=0 EXEC:"python3 $here/vx80_stub.py"
