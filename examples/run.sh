#!/usr/bin/env bash
# Builds the start (Host.exe) and runs it under Mono on a journal: bash examples/run.sh examples/<name>.journal
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/Host/Host.csproj -nologo -v q >/dev/null
export MONO_IOMAP=all
# The AUTODYN add-ins register their commands only where the AUTODYN program is installed: point
# them at its stand-in, built next to Host.exe.
export AUTODYN_DEBUG_LOCATION="${AUTODYN_DEBUG_LOCATION:-$PWD/stubs/Host/bin/Debug/autodyn.exe}"
export MELMEDEX_SYSDIR="${MELMEDEX_SYSDIR:-linx64}"
exec mono stubs/Host/bin/Debug/Host.exe "$@"
