#!/bin/sh
# Builds the tool, the stand-ins and the tests, then runs the tests under Xvfb inside a network
# namespace where only loopback exists, with the serial shim preloaded (the tests start socat).
set -e
cd "$(dirname "$0")/.."
dotnet build tests/WIFI_M01_Tool.Tests
gcc -shared -fPIC -o stubs/serial_shim.so stubs/serial_shim.c -ldl
unshare -n sh -c "ip link set lo up; LD_PRELOAD=$PWD/stubs/serial_shim.so xvfb-run -a dotnet test tests/WIFI_M01_Tool.Tests --no-build"
