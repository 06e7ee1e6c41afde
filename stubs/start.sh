#!/bin/sh
# Starts nDVD Control as a person would meet it, on a virtual screen: builds it, starts Xvfb on the display
# given (default :13, 1024x768), the trayer system tray at its top right corner for the icon to dock in, and the
# program with the stand-ins of stubs/ (xdg-open and dvd first on PATH). Ends the screen and the tray when the
# program ends.
set -e
root=$(cd "$(dirname "$0")/.." && pwd)
display=${1:-:13}
dotnet build "$root/003_nDVDControl/nDVDControl.csproj" -nologo -v q
Xvfb "$display" -screen 0 1024x768x24 >/dev/null 2>&1 &
xvfb=$!
export DISPLAY="$display"
sleep 1
trayer --edge top --align right --widthtype pixel --width 100 --heighttype pixel --height 32 >/dev/null 2>&1 &
tray=$!
trap 'kill $tray $xvfb 2>/dev/null' EXIT
sleep 1
export PATH="$root/stubs/xdg-open:$root/stubs/dvd:$PATH"
cd "$root/003_nDVDControl/bin/Debug/net48"
./nDVDControl nDVDControl.exe
