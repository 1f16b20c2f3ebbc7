#!/usr/bin/env bash
# Builds the whole solution, then runs the tests under Mono in a virtual display, with a registry of
# their own (MONO_REGISTRY_PATH) so that the machine's settings path is left alone. The tests run in the
# runner's own app domain: under Mono, unloading a test app domain can hang after the last test.
# The timeout ends a run that hangs all the same, the stand-in server that it started included.
set -u
cd "$(dirname "$0")/.." || exit 2
dotnet build ZalvoviaWebAPI.sln -nologo -v quiet || exit 1
work=$(mktemp -d)
export MONO_REGISTRY_PATH="$work/registry"
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
timeout -k 10 1200 xvfb-run -a mono "$runner" tests/ZalvoviaWebAPI.Tests/bin/Debug/net48/ZalvoviaWebAPI.Tests.dll \
  -noshadow -appdomains denied -parallel none -xml "$work/results.xml"
rc=$?
if [ -f "$work/results.xml" ]; then
  passed=$(grep -o 'passed="[0-9]*"' "$work/results.xml" | head -1 | tr -dc 0-9)
  failed=$(grep -o 'failed="[0-9]*"' "$work/results.xml" | head -1 | tr -dc 0-9)
  echo "${passed:-0} passed, ${failed:-0} failed"
fi
exit $rc
