#!/bin/sh
# Example of part 076: builds the ACT launcher and runs its headless jobs on a user folder of its
# own that holds the example extension (an application, Greeter), then a test script.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
dotnet build "$root/076_MelmedexACTAppLauncher/Melmedex.ACT.AppLauncher.csproj" -nologo -v q
userdata=$(mktemp -d)
trap 'rm -rf "$userdata"' EXIT
mkdir -p "$userdata/ACT"
cp -r "$here/extensions" "$userdata/ACT/extensions"
launcher="$root/076_MelmedexACTAppLauncher/bin/Debug/Melmedex.ACT.AppLauncher.exe"
MELMEDEX_USERDATA="$userdata" mono "$launcher" -batch -application Greeter -D who=world
MELMEDEX_USERDATA="$userdata" mono "$launcher" -batch -script_test "$here/test.py" -stop_after_script
# Scene-graph mode (the desktop window under a virtual display): the scene window needs the graphics
# folders of an installation (AWP_ROOT); the Contours application prints its plots and ends.
awp="$userdata/awp"
mkdir -p "$awp/Graphics/Fonts" "$awp/Graphics/Textures" "$awp/Graphics/DebugControl"
touch "$awp/Graphics/DebugControl/Graphics.ini"
MELMEDEX_USERDATA="$userdata" AWP_ROOT="$awp" TMPDIR="$userdata" xvfb-run -a mono "$launcher" -application Contours
# The ROM viewer (090) on the ROM folder rom/ (two inputs, a field on the cells of its mesh blocks.cas), started as
# 018's "Open in ROM Viewer" starts it (its extension in ACT_Default_Extension); romviewer.py plays the user: two
# inputs set and evaluated, a second evaluation, the first shown again from the history, a length out of its range.
dotnet build "$root/090_MelmedexDesignXplorerRomViewer/Melmedex.DesignXplorer.RomViewer.csproj" -nologo -v q
MELMEDEX_USERDATA="$userdata" AWP_ROOT="$awp" TMPDIR="$userdata" \
  ACT_Default_Extension="$root/090_MelmedexDesignXplorerRomViewer/bin/Debug/extensions/ROMViewer.xml" \
  xvfb-run -a mono "$launcher" -application ROMViewer -romfolder "$here/rom" -script_test "$here/romviewer.py" -stop_after_script
# The App Builder (-ide) on a new project: edited, saved and built as Pump.wbex (appbuilder.py).
MELMEDEX_USERDATA="$userdata" mono "$launcher" -batch -script_test "$here/newproject.py" -stop_after_script
MELMEDEX_USERDATA="$userdata" xvfb-run -a mono "$launcher" -nosg -ide -feature_UICreation -project "$userdata/Pump.actpj" -script_test "$here/appbuilder.py" -stop_after_script
unzip -l "$userdata/Pump.wbex"
# A product (stubs/ACTProductStandIn) opens the App Builder on Pump.actpj over .NET remoting on 127.0.0.1: the
# App Builder records a callback from the product's journal (the product runs two commands, a line each) and reloads it there.
dotnet build "$root/stubs/ACTProductStandIn/ACTProductStandIn.csproj" -nologo -v q
MELMEDEX_USERDATA="$userdata" xvfb-run -a mono "$root/stubs/ACTProductStandIn/bin/Debug/ACTProductStandIn.exe" -command "flow = 3" -command "grade = 'A4'" \
  "$launcher" -nosg -project "$userdata/Pump.actpj" -script_test "$here/record.py" -stop_after_script
