#!/bin/bash
# Readies this machine for the Reporting Tool: Mono and Xvfb to run it, and PostgreSQL, which
# stands in for the maker's SQL Server, with the role atsii and the databases ATSII and ATSII_Press2.
set -e
if ! command -v mono >/dev/null || ! command -v xvfb-run >/dev/null || [ ! -e /usr/lib/mono/4.5/System.Windows.Forms.dll ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq mono-devel libmono-system-windows-forms4.0-cil xvfb xauth >/dev/null
fi
version=$(ls /usr/lib/postgresql | sort -n | tail -1)
if ! pg_isready -q; then
    # A machine that stopped without shutting the server down leaves its lock files, whose pid may be alive again.
    rm -f "/var/lib/postgresql/$version/main/postmaster.pid" /var/run/postgresql/.s.PGSQL.5432*
    pg_ctlcluster "$version" main start
fi
sql() { runuser -u postgres -- psql -qtAc "$1"; }
[ "$(sql "SELECT 1 FROM pg_roles WHERE rolname = 'atsii'")" = 1 ] || sql "CREATE ROLE atsii LOGIN PASSWORD 'atsii'"
for database in ATSII ATSII_Press2; do
    [ "$(sql "SELECT 1 FROM pg_database WHERE datname = '$database'")" = 1 ] || sql "CREATE DATABASE \"$database\" OWNER atsii"
done
