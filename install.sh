#!/usr/bin/env bash
# Installs what the suite needs on a new Debian machine; running it again does no harm.
set -e
pkgs="mono-complete xvfb xauth gcc make xdotool x11-utils ffmpeg trayer"
missing=$(for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
