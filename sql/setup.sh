#!/usr/bin/env bash
# Creates the WMS6 database from nothing on the PostgreSQL server at 127.0.0.1:5432: the role and
# database named in the App.config files (wms6/wms6), then 00_database.sql (sysadm, DB_CONFIG, wh1,
# T-SQL functions), then every script of warehouse/ once in each schema that DB_CONFIG lists.
# WMS6_DB names another database (default wms6), for a second checkout beside this one.
# Run it as a user that can become the postgres superuser (root, or postgres itself).
set -euo pipefail
cd "$(dirname "$0")"
db="${WMS6_DB:-wms6}"
as_pg() { if [ "$(id -un)" = postgres ]; then "$@"; else su postgres -c "$(printf '%q ' "$@")"; fi; }
as_pg psql -v ON_ERROR_STOP=1 -qc "DROP DATABASE IF EXISTS $db" postgres
as_pg psql -v ON_ERROR_STOP=1 -qc "DO \$\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'wms6') THEN CREATE ROLE wms6 LOGIN PASSWORD 'wms6'; END IF; END \$\$" postgres
as_pg psql -v ON_ERROR_STOP=1 -qc "CREATE DATABASE $db OWNER wms6" postgres
export PGPASSWORD=wms6
run() { psql -h 127.0.0.1 -U wms6 -d "$db" -v ON_ERROR_STOP=1 -q "$@"; }
run -f 00_database.sql
for schema in $(run -Atc "SELECT DB_LOGIN_ID FROM sysadm.DB_CONFIG ORDER BY IS_GLOBAL DESC, WH_DB_ID"); do
    for f in warehouse/*.sql; do
        [ -e "$f" ] || continue
        PGOPTIONS="-c search_path=$schema,public" run -f "$f"
    done
done
