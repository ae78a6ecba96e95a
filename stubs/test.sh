#!/bin/sh
# Builds the tool, the stand-ins and the tests, then runs the tests under Xvfb inside a network
# namespace where only loopback exists, with the serial shim preloaded (the tests start socat). The
# large nursery keeps Mono's collector, and so font finalizers, from running mid-test (see UiHost).
set -e
cd "$(dirname "$0")/.."
dotnet build tests/WIFI_M01_Tool.Tests
gcc -shared -fPIC -o stubs/serial_shim.so stubs/serial_shim.c -ldl
unshare -n sh -c "ip link set lo up; MONO_GC_PARAMS=nursery-size=128m LD_PRELOAD=$PWD/stubs/serial_shim.so xvfb-run -a dotnet test tests/WIFI_M01_Tool.Tests --no-build"
