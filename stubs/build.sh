#!/usr/bin/env bash
# Builds the native stand-ins into stubs/bin: the two slicing applications and the user32 stand-in.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
gcc -O2 -o bin/netfabb.exe slicer/slicer.c
gcc -O2 -o bin/RSPrintStudio.exe slicer/slicer.c
gcc -O2 -shared -fPIC -o bin/libuser32.so user32/user32.c
