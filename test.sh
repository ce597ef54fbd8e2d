#!/usr/bin/env bash
# Builds the program, the native stand-in and the tests, runs the tests on Mono and prints
# "N passed, N failed". Exits non-zero when a test fails.
set -uo pipefail
cd "$(dirname "$0")"
dotnet build tests -nologo -v q || exit 1
summary_file=$(mktemp)
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" tests/bin/Debug/net48/Tests.dll -noshadow | tee "$summary_file"
status=${PIPESTATUS[0]}
summary=$(grep -E '^ *Tests *Total:' "$summary_file" | tail -1)
rm -f "$summary_file"
[ -n "$summary" ] || { echo "0 passed, 1 failed"; exit 1; }
total=$(sed -E 's/.*Total: ([0-9]+).*/\1/' <<<"$summary")
failed=$(sed -E 's/.*Failed: ([0-9]+).*/\1/' <<<"$summary")
errors=$(sed -E 's/.*Errors: ([0-9]+).*/\1/' <<<"$summary")
skipped=$(sed -E 's/.*Skipped: ([0-9]+).*/\1/' <<<"$summary")
echo "$((total - failed - skipped)) passed, $((failed + errors)) failed"
exit "$status"
