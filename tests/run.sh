#!/bin/bash
# The test command: installs Mono and Xvfb when missing, builds, then runs the tests under Mono
# and Xvfb inside a private network namespace (stubs/netns.sh), so no broadcast leaves it.
set -e
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -e /usr/lib/mono/4.5/System.Windows.Forms.dll ] || ! command -v ip >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y --no-install-recommends mono-devel libmono-system-windows-forms4.0-cil xvfb xauth iproute2 fonts-dejavu-core
fi
dotnet build tests
bash stubs/netns.sh xvfb-run -a dotnet test tests --no-build
