#!/usr/bin/env bash
# Builds the native stand-ins (C sources beside this script) into shared libraries.
# Usage: stubs/native/build.sh   (writes stubs/native/bin/lib<name>.so)
# Run it before `dotnet build`: the projects that P/Invoke them copy the libraries from there
# into native/ beside their output, and their <assembly>.dll.config maps the DLL names for Mono.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$here/bin"
mkdir -p "$out"
for src in "$here"/*.c; do
  name="$(basename "$src" .c)"
  ${CC:-cc} -shared -fPIC -O2 -o "$out/lib$name.so" "$src" -ldl
done
${CC:-cc} -shared -fPIC -O2 -DS7EPAAPI_WIDE -o "$out/libs7epaapi64x.so" "$here/s7epaapi.c"
