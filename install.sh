#!/usr/bin/env bash
# Installs what the build, the start and the tests need (Debian packages; run as root).
set -euo pipefail
export DEBIAN_FRONTEND=noninteractive
apt-get update -qq
apt-get install -y -qq xvfb xauth libgl1-mesa-dri libsdl2-2.0-0 libopenal-dev libfreeimage-dev ffmpeg fonts-dejavu-core fontconfig
# The content builder runs audio through mgcb-ffprobe and mgcb-ffmpeg, found on PATH.
ln -sf "$(command -v ffprobe)" /usr/local/bin/mgcb-ffprobe
ln -sf "$(command -v ffmpeg)" /usr/local/bin/mgcb-ffmpeg
cd "$(dirname "$0")"
dotnet tool restore
