#!/usr/bin/env bash
# Starts the program under Mono on the database hosprinter (created from db/schema.sql when missing).
set -euo pipefail
cd "$(dirname "$0")/.."
. scripts/services.sh
pg_up
create_db hosprinter
[ -n "${DISPLAY:-}" ] || xvfb_up
dotnet build src/HosPrinter.BangKe.csproj -v q -nologo
cd src/bin/Debug/net48
MONO_IOMAP=all exec mono HosPrinter.BangKe.exe
