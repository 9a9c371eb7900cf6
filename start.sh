#!/usr/bin/env bash
# Starts one program of the suite, out/NAME/NAME.exe, under Mono with the stand-ins of stubs/:
# the native ones through LD_LIBRARY_PATH, their state in STUBS_STATE (default ./stubs-state), and
# the preload library (the Windows version that uname gives, a pty's modem lines) in LD_PRELOAD.
# A service (PWSTouchService) runs in the background under mono-service, its lock file
# STUBS_STATE/NAME.lock holding its process id; `kill $(cat STUBS_STATE/NAME.lock)` stops it.
# Usage: ./start.sh NAME [arguments]
here=$(cd "$(dirname "$0")" && pwd)
export LD_LIBRARY_PATH="$here/out/native${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export STUBS_STATE="${STUBS_STATE:-$PWD/stubs-state}"
export MONO_IOMAP=all
export LD_PRELOAD="$here/out/native/libpreload.so${LD_PRELOAD:+:$LD_PRELOAD}"
name=$1
shift
if [ "$name" = PWSTouchService ]; then
  mkdir -p "$STUBS_STATE"
  exec mono-service -l:"$STUBS_STATE/$name.lock" "$here/out/$name/$name.exe" "$@"
fi
exec mono "$here/out/$name/$name.exe" "$@"
