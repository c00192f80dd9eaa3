#!/usr/bin/env bash
# Builds ace.exe, the stand-ins and the tests, then runs the tests under Mono (on a display: use xvfb-run -a).
set -eu
cd "$(dirname "$0")"
dotnet build src/ace.csproj -nologo -v q
[ -f stubs/build.sh ] && bash stubs/build.sh
dotnet build tests/ace.Tests.csproj -nologo -v q
export MONO_IOMAP=all PATH="$PWD/stubs/install/bin:$PATH"
# The tests keep their settings and registry (~/.mono/registry) in a home of their own, with copies of
# the install and data folders that they may change.
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
home="$(mktemp -d)"
cp -r stubs/install stubs/data "$home/"
export HOME="$home" XDG_CONFIG_HOME="$home/.config" ACE_INSTALL_PATH="$home/install" ACE_DATA_PATH="$home/data"
mono "$runner" tests/bin/Debug/net48/ace.Tests.dll -noshadow "$@"
