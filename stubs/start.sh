#!/bin/sh
# Starts the tool with its stand-ins, all inside a network namespace where only loopback exists:
# the module (UDP 0.0.0.0:8899, firmware image in stubs/run/image.bin), the cloud server
# (TCP 127.0.0.100:9000) and the serial device (COM1 in stubs/run, its other end COM1.peer).
set -e
cd "$(dirname "$0")/.."
dotnet build src
dotnet build stubs/DeviceStubs
gcc -shared -fPIC -o stubs/serial_shim.so stubs/serial_shim.c -ldl
mkdir -p stubs/run
exec unshare -n sh -c '
ip link set lo up
cd stubs/run
socat pty,link=COM1,raw,echo=0 pty,link=COM1.peer,raw,echo=0 &
mono ../DeviceStubs/bin/Debug/net48/DeviceStubs.exe module image.bin > module.log 2>&1 &
mono ../DeviceStubs/bin/Debug/net48/DeviceStubs.exe cloud 127.0.0.100 9000 > cloud.log 2>&1 &
sleep 1
if [ -z "$DISPLAY" ]; then X="xvfb-run -a -s \"-screen 0 1600x1000x24\""; else X=; fi
eval LD_PRELOAD=$PWD/../serial_shim.so $X mono ../../src/bin/Debug/net48/WIFI_M01_Tool.exe
kill $(jobs -p) 2>/dev/null
'
