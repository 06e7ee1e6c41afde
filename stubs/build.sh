#!/bin/sh
# Builds the native stand-ins into the folder given (the nDVDControl build calls it):
# libuser32.so (stubs/user32), nDVD.exe (stubs/nDVD) and the runtime nDVDControl. Needs gcc, libx11-dev,
# libxtst-dev and libxres-dev.
set -e
out="$1"
here=$(dirname "$0")
mkdir -p "$out"
gcc -shared -fPIC -O2 -Wall -o "$out/libuser32.so" "$here/user32/user32.c" -lX11 -lXtst -lXRes -lpthread
gcc -O2 -Wall -o "$out/nDVD.exe" "$here/nDVD/nDVD.c"
# Under Mono a process is named after its runtime's executable (mono-sgen) for every other process, where
# Windows names it after the program: nDVDControl, run by this copy of the runtime, is a process named
# nDVDControl, as the single-instance check looks for.
cp "$(readlink -f "$(command -v mono)")" "$out/nDVDControl"
