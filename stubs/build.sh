#!/usr/bin/env bash
# Builds the stand-ins (run from the repository root, after ace.exe is built): the configuration-server
# and bus stand-in (NkoServer), the tool stand-in (Tool) copied to each tool name in stubs/install/bin,
# the user32 stand-in next to ace.exe, and "ace" next to ace.exe: a copy of the mono launcher, so that
# a run as `ace ace.exe` is named "ace" in the process table as ace.exe is on Windows (Mono lists other
# mono processes by the launcher's name), and a second instance finds the first.
set -eu
dotnet build stubs/NkoServer/NkoServer.csproj -nologo -v q
dotnet build stubs/Tool/Tool.csproj -nologo -v q
ace=src/bin/Debug/net48
mkdir -p $ace stubs/install/bin stubs/user32/bin
gcc -shared -fPIC -o stubs/user32/bin/libuser32.so stubs/user32/user32.c
cp stubs/user32/bin/libuser32.so $ace/
cp "$(readlink -f "$(command -v mono)")" $ace/ace
for tool in InteractiveIO InteractiveLXI IOMonitor RemoteIoServer viFind32 viFind64 VisaAssistant IoControl \
	EventViewer Explorer HelpViewer SoftFrontPanel shutdown; do
	cp stubs/Tool/bin/Debug/net48/Tool.exe stubs/install/bin/$tool.exe
done
# The shell opener (xdg-open) and the browser started by name from PATH (IExplore.exe): scripts, since
# Mono runs a managed .exe found on PATH by its bare name and fails; each runs its tool copy in shell/.
mkdir -p stubs/install/bin/shell
for tool in xdg-open IExplore.exe; do
	cp stubs/Tool/bin/Debug/net48/Tool.exe stubs/install/bin/shell/${tool%.exe}.exe
	printf '#!/bin/sh\n# Stands in for %s: records the call through the tool stand-in.\nexec mono "$(dirname "$0")/shell/%s.exe" "$@"\n' \
		$tool ${tool%.exe} > stubs/install/bin/$tool
done
chmod +x stubs/install/bin/*
