#!/usr/bin/env bash
# Builds the native stand-ins for user32, shell32 and kernel32 into the given output folder
# (default: bin/ at the root) and writes the Mono dllmap .config next to the assemblies that call them.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
out="$(cd "${1:-$here/../../bin}" 2>/dev/null && pwd || (mkdir -p "${1:-$here/../../bin}" && cd "${1:-$here/../../bin}" && pwd))"
work="$here/obj"
if [ ! -f "$out/libuser32.so" ] || [ ! -f "$out/libshell32.so" ] || [ ! -f "$out/libkernel32.so" ] \
	|| [ -n "$(find "$here" -maxdepth 1 \( -name '*.cpp' -o -name CMakeLists.txt \) -newer "$out/libuser32.so")" ]; then
	cmake -S "$here" -B "$work" -DCMAKE_BUILD_TYPE=Release -DCMAKE_LIBRARY_OUTPUT_DIRECTORY="$out" >/dev/null
	cmake --build "$work" >/dev/null
fi
for assembly in ZalbeTia Dranefen.General Dranefen.GlobalConfiguration; do
	cat > "$out/$assembly.dll.config" <<CONFIG
<configuration>
  <dllmap dll="i:user32.dll" target="$out/libuser32.so" />
  <dllmap dll="i:shell32.dll" target="$out/libshell32.so" />
  <dllmap dll="i:kernel32.dll" target="$out/libkernel32.so" />
</configuration>
CONFIG
done
