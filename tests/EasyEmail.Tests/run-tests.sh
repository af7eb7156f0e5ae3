#!/bin/bash
# Builds the solution and runs the xunit tests under Mono and Xvfb; prints "N passed, N failed" and exits non-zero on a failure.
cd "$(dirname "$0")/../.." || exit 1
export FIREBIRD_LOCK=${FIREBIRD_LOCK:-$(mktemp -d)} MONO_IOMAP=all
set -o pipefail
timeout -s KILL 2400 xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test EasyEmail.slnx 2>&1 | tee /tmp/easyemail-test.log; rc=${PIPESTATUS[0]}
awk '/^ *(Passed|Failed)! +- Failed: /{gsub(",","");f+=$4;p+=$6;s+=$8} END{printf "%d passed, %d failed, %d skipped\n",p,f,s}' /tmp/easyemail-test.log
exit $rc
