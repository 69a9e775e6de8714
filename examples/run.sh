#!/usr/bin/env bash
# Builds the start (Host.exe) and runs it under Mono on a journal: bash examples/run.sh examples/<name>.journal
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build stubs/Host/Host.csproj -nologo -v q >/dev/null
export MONO_IOMAP=all
exec mono stubs/Host/bin/Debug/Host.exe "$@"
