#!/bin/sh
# Stand-in of the FORTE launcher (see README): runs the FORTE stand-in program under Mono.
here="$(cd "$(dirname "$0")" && pwd)"
exec mono "$here/../../../ForteStandIn.exe" "$@"
