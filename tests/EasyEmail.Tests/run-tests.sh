#!/bin/bash
# Builds the solution and runs the xunit tests under Mono and Xvfb; prints "N passed, N failed" and exits non-zero on a failure.
# Two runs: the tests that start the program run in the test host's own AppDomain, because Mono hangs unloading an AppDomain
# in which embedded Firebird ran; LibTests keep xunit's AppDomain, whose configuration file holds the App.config settings.
cd "$(dirname "$0")/../.." || exit 1
# The bulk folder is watched by Mono's polling watcher, as on a machine whose inotify instances are used up.
export FIREBIRD_LOCK=${FIREBIRD_LOCK:-$(mktemp -d)} MONO_IOMAP=all MONO_MANAGED_WATCHER=1
log=$(mktemp /tmp/easyemail-test.XXXXXX)
dotnet build EasyEmail.slnx > $log 2>&1 || { cat $log; echo "0 passed, 1 failed"; exit 1; }
run() {
    timeout -s KILL 1200 xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/EasyEmail.Tests/EasyEmail.Tests.csproj --no-build "$@" 2>&1 | tee -a $log
    return ${PIPESTATUS[0]}
}
run --filter "FullyQualifiedName!~LibTests" -- xUnit.AppDomain=denied; rc1=$?
run --filter "FullyQualifiedName~LibTests"; rc2=$?
awk '/^ *(Passed|Failed)! +- Failed: /{gsub(",","");f+=$4;p+=$6;s+=$8} END{printf "%d passed, %d failed, %d skipped\n",p,f,s}' $log
[ $rc1 -eq 0 ] && [ $rc2 -eq 0 ]
