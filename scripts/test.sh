#!/usr/bin/env bash
# Builds the program and runs its tests against a fresh database hosprinter_test, in windows under Xvfb.
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/services.sh
pg_up
create_db hosprinter_test fresh
xvfb_up
export MONO_IOMAP=all
dotnet test HosPrinter.BangKe.sln "$@"
