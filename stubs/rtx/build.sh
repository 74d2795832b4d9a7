#!/bin/sh
# Builds the stand-in for the real-time extension's native API (see rtx.c) into bin/librtapi.so.
cd "$(dirname "$0")" && mkdir -p bin && gcc -shared -fPIC -O2 -Wall -o bin/librtapi.so rtx.c -lpthread -lrt
