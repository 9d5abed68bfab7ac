#!/usr/bin/env bash
# Sourced by scripts/test.sh and scripts/start.sh: starts PostgreSQL and Xvfb when they are not running,
# makes the login role, and (re)creates a database from db/schema.sql.
pg_up() {
    if ! pg_isready -q -h 127.0.0.1; then
        pg_ctlcluster 15 main start
        for _ in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
    fi
    su postgres -c "psql -qtAc \"SELECT 1 FROM pg_roles WHERE rolname = 'hosprinter'\"" | grep -q 1 ||
        su postgres -c "psql -qc \"CREATE ROLE hosprinter LOGIN CREATEDB PASSWORD 'hosprinter'\""
}

# create_db NAME [fresh]: creates NAME from db/schema.sql; with "fresh" an existing NAME is dropped first.
create_db() {
    if [ "${2:-}" = fresh ]; then
        su postgres -c "dropdb --if-exists $1"
    elif su postgres -c "psql -qtAc \"SELECT 1 FROM pg_database WHERE datname = '$1'\"" | grep -q 1; then
        return 0
    fi
    su postgres -c "createdb -O hosprinter $1"
    PGPASSWORD=hosprinter psql -q -v ON_ERROR_STOP=1 -h 127.0.0.1 -U hosprinter -d "$1" -f db/schema.sql >/dev/null
}

xvfb_up() {
    if [ -z "${DISPLAY:-}" ] || ! xdpyinfo >/dev/null 2>&1; then
        export DISPLAY=:99
        if ! xdpyinfo >/dev/null 2>&1; then
            Xvfb :99 -screen 0 1366x900x24 >/dev/null 2>&1 &
            for _ in $(seq 30); do xdpyinfo >/dev/null 2>&1 && break; sleep 0.5; done
        fi
    fi
}
