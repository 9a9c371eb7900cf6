#!/usr/bin/env bash
# Builds everything (the native stand-ins and the solution) and runs all tests under Mono.
set -e
cd "$(dirname "$0")"
bash build.sh
if [ -z "$DISPLAY" ]; then
  Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
  trap "kill $! 2>/dev/null" EXIT
  export DISPLAY=:97
  sleep 1
fi
# The in-process tests reach the native stand-ins and backslashed paths as start.sh does.
export LD_LIBRARY_PATH="$PWD/out/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_IOMAP=all
# They also get the preload library with STUBS_WINDOWS unset: Windows 10 on any kernel.
export LD_PRELOAD="$PWD/out/native/libpreload.so" STUBS_WINDOWS=
dotnet test TabletTools.slnx --no-build "$@"
