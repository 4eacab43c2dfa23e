#!/usr/bin/env bash
# Builds the control, the host stand-in, the example host and the tests, and runs the tests under
# Mono (with Xvfb for Windows Forms). Ends with the line "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")"
dotnet build example/ExampleHost.csproj -nologo -v q || exit 1
dotnet build tests/FF912Control.Tests.csproj -nologo -v q || exit 1
packages=$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')
log=$(mktemp)
xvfb-run -a -s "-screen 0 1400x800x24" mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    tests/bin/Debug/net48/FF912Control.Tests.dll "$@" 2>&1 | tee "$log"
totals=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' "$log" | tail -n 1)
rm -f "$log"
read -r total errors failed skipped <<< "$(echo "$totals" | grep -o '[0-9]\+' | tr '\n' ' ')"
failed=$(( ${failed:-0} + ${errors:-1} ))
passed=$(( ${total:-0} - failed - ${skipped:-0} ))
echo "$passed passed, $failed failed"
[ -n "$totals" ] && [ "$failed" -eq 0 ] && [ "$passed" -gt 0 ]
