#!/usr/bin/env bash
# Starts ace.exe with the stand-ins it needs: the configuration-server stand-in first (unless one already
# runs), then `mono ace.exe` with the given arguments. Its exit code is ace.exe's.
cd "$(dirname "$0")"
export MONO_IOMAP=all ACE_INSTALL_PATH="$PWD/stubs/install" ACE_DATA_PATH="$PWD/stubs/data" PATH="$PWD/stubs/install/bin:$PATH"
export ACE_SERVER_PORT=${ACE_SERVER_PORT:-47011}
port=$ACE_SERVER_PORT
server=
if ! (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null; then
  mono stubs/NkoServer/bin/Debug/net48/NkoServer.exe $port &
  server=$!
  for i in $(seq 50); do (exec 3<>/dev/tcp/127.0.0.1/$port) 2>/dev/null && break; sleep 0.1; done
fi
# The mono launcher copied as "ace" names the process as ace.exe is named on Windows.
src/bin/Debug/net48/ace src/bin/Debug/net48/ace.exe "$@"
status=$?
[ -n "$server" ] && kill $server
exit $status
