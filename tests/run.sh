#!/bin/bash
# Builds the solution and runs every test under Mono, in a virtual X display, with the
# stand-in xdg-open first on PATH and the settings kept in a folder of their own.
set -e
cd "$(dirname "$0")/.."
dotnet build TFTPServer.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
XDG_CONFIG_HOME="$(mktemp -d)"
export XDG_CONFIG_HOME XDG_OPEN_LOG="$XDG_CONFIG_HOME/opened.txt" PATH="$PWD/stubs:$PATH"
xvfb-run -a mono "$runner" tests/TFTPServer.Tests/bin/Debug/net48/TFTPServer.Tests.dll -noshadow -parallel none
