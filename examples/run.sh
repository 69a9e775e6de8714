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
# The installation the add-in reads its default settings from: $AWP_ROOT/aisol/AUTODYN/$MELMEDEX_SYSDIR.
# The Icepak add-ins start the Icepak program found there too: $AWP_ROOT/Icepak/bin/icepak (its stand-in).
export AWP_ROOT="${AWP_ROOT:-$PWD/stubs/Host/bin/Debug}"
# The Fluent add-in launches FLUENT_WB_ROOT/bin/fluent: the stand-in solver's launcher, built next to Host.exe.
export FLUENT_WB_ROOT="${FLUENT_WB_ROOT:-$PWD/stubs/Host/bin/Debug}"
# The MELMEDEX solver program is found under AWP_ROOT<version>: point it at its stand-in.
export AWP_ROOT182="${AWP_ROOT182:-$PWD/stubs/MelmedexSolver/bin/Debug}"
# The AQWA add-in starts its external editor from this folder: the editor's stand-in, built with the part.
export MELMEDEX_WB_BIN_DIR="${MELMEDEX_WB_BIN_DIR:-$PWD/stubs/AqwaEditorStandIn/bin/Debug}"
# The FE Modeler and Geometry add-ins start their editors as <install>/aisol/.workbench: the DesignModeler stand-in, built
# with part 014, is that launcher and starts the FE Modeler editor stand-in laid out beside it.
export MELMEDEX_INSTALL_DIR="${MELMEDEX_INSTALL_DIR:-$PWD/stubs/DesignModelerStandIn/bin/Debug}"
# The ICEM CFD add-in starts the mesher $ICEM_ACN/icemcfd.exe: its stand-in, built next to Host.exe.
export ICEM_ACN="${ICEM_ACN:-$PWD/stubs/Host/bin/Debug}"
# The EKM add-ins' repository server is the connector's stand-in: its servers live in EKM_SERVER_ROOT,
# a new folder each run holding the example's account, and the example's projects go beside Host.exe,
# in a folder new each run too (the repository's project is opened into a folder that is not there yet).
if [ -z "${EKM_SERVER_ROOT:-}" ]; then
  export EKM_SERVER_ROOT="$(mktemp -d)"
  cp examples/ekm/users.txt "$EKM_SERVER_ROOT/"
fi
rm -rf stubs/Host/bin/Debug/ekm-example
mkdir -p stubs/Host/bin/Debug/ekm-example stubs/Host/bin/Debug/act-example
# The web browser the EKM web client opens in stands in as echo: it prints the page it is given.
export MELMEDEX_BROWSER="${MELMEDEX_BROWSER:-echo}"
# The ACT console and debugger (079) search the Lib of $ALBION_THIRDPARTY/IronPython/<version>: its stand-in, built next
# to Host.exe.
export ALBION_THIRDPARTY="${ALBION_THIRDPARTY:-$PWD/stubs/Host/bin/Debug/ThirdParty}"
# The IC Engine add-in's Open File... starts %SystemRoot%\system32\notepad.exe: the text viewer's stand-in.
export SystemRoot="${SystemRoot:-$PWD/stubs/TextViewerStandIn/bin/Debug}"
# The CFDPost add-in starts its post-processor from this path: the post-processor's stand-in, built next to Host.exe.
export WB_CFX_CFDPOST_PATH="${WB_CFX_CFDPOST_PATH:-$PWD/stubs/Host/bin/Debug/cfx5post.exe}"
exec mono stubs/Host/bin/Debug/Host.exe "$@"
