#!/usr/bin/env bash
# Serves tests/data/www and, beside its component descriptions, the built TechCritic DLL and an
# image, for the installer.exe jobs: bash tests/installer-server.sh PORT
# then start installer.exe with http_proxy=http://127.0.0.1:PORT.
set -eu
cd "$(dirname "$0")/.."
root=$(mktemp -d)
cp -r tests/data/www/. "$root"
cp "build/Dashboard/Downloaded Components/QuaviLor.Dashboard.TechCritic.dll" "$root/www.updates.example/Components/"
cp build/Dashboard/Images/defaultfolder.gif "$root/www.updates.example/Components/techcritic.gif"
exec python3 stubs/httpserver.py "${1:-8391}" "$root"
