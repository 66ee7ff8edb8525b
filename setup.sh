#!/usr/bin/env bash
# Installs what a clean Debian machine lacks (Mono, PostgreSQL, its ODBC driver), starts
# PostgreSQL and creates the privofen role, database and tables. Safe to repeat.
set -e
cd "$(dirname "$0")"
need=()
for pkg in mono-complete postgresql unixodbc odbc-postgresql; do
    dpkg -s "$pkg" >/dev/null 2>&1 || need+=("$pkg")
done
if [ ${#need[@]} -gt 0 ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y "${need[@]}"
fi
pg_lsclusters -h | while read -r ver name port status rest; do
    [ "$status" = online ] || pg_ctlcluster "$ver" "$name" start
done
as_postgres() { runuser -u postgres -- psql -v ON_ERROR_STOP=1 -qtAc "$1"; }
[ "$(as_postgres "select 1 from pg_roles where rolname = 'privofen'")" = 1 ] ||
    as_postgres "create role privofen login password 'privofen'"
[ "$(as_postgres "select 1 from pg_database where datname = 'privofen'")" = 1 ] ||
    as_postgres "create database privofen owner privofen"
PGPASSWORD=privofen psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U privofen -d privofen \
    -f Evmeria.PrivoFen.Data/Database/CreateTables.sql
