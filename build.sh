#!/usr/bin/env bash
# Builds the native stand-ins under stubs/ and the whole solution into out/.
set -e
cd "$(dirname "$0")"
[ -f stubs/Makefile ] && make -s -C stubs
dotnet build TabletTools.slnx -nologo -v q
