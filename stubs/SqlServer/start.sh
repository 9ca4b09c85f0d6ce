#!/bin/bash
# SQL Server stand-in: installs and starts PostgreSQL, makes the SQL login, builds the stand-in and starts it
# in the background on 127.0.0.1. Programs then connect to "tcp:127.0.0.1,14330" with SQL authentication.
#   SQLSTUB_PORT         port to listen on (14330)
#   SQLSTUB_SA_PASSWORD  password of the login "sa" (StandIn-sa-1)
set -e
PORT=${SQLSTUB_PORT:-14330}
SA_PASSWORD=${SQLSTUB_SA_PASSWORD:-StandIn-sa-1}
HERE=$(cd "$(dirname "$0")" && pwd)

if ! command -v pg_ctlcluster >/dev/null; then
    apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
VER=$(ls /usr/lib/postgresql | sort -n | tail -1)
[ -d "/etc/postgresql/$VER/main" ] || pg_createcluster "$VER" main >/dev/null
pg_ctlcluster "$VER" main start >/dev/null 2>&1 || true
for i in $(seq 1 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done

# The login "sa" is a PostgreSQL role; "master" is a PostgreSQL database. template1 carries the
# stand-in's functions and views into every database that CREATE DATABASE makes.
su postgres -c "psql -q -v ON_ERROR_STOP=1 -v pw=\"$SA_PASSWORD\"" <<'SQL'
SELECT NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'sa') AS missing \gset
\if :missing
CREATE ROLE sa LOGIN SUPERUSER;
\endif
ALTER ROLE sa PASSWORD :'pw';
SELECT NOT EXISTS (SELECT FROM pg_database WHERE datname = 'master') AS missing \gset
\if :missing
CREATE DATABASE master;
\endif
SQL
for db in template1 master; do
    su postgres -c "PGOPTIONS=--client-min-messages=warning psql -q -v ON_ERROR_STOP=1 -d $db" < "$HERE/Bootstrap.sql" >/dev/null
done

dotnet build "$HERE/SqlServerStub.csproj" -c Release -o "$HERE/bin/out" -nologo -v q >/dev/null
# Windows (integrated) logins are checked with the keytab that kerberos.sh makes, when it is there.
KEYTAB=${SQLSTUB_KEYTAB:-/etc/krb5kdc/sqlserverstub.keytab}
[ -f "$KEYTAB" ] && export KRB5_KTNAME="$KEYTAB"
if ! (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null; then
    nohup dotnet "$HERE/bin/out/SqlServerStub.dll" --port "$PORT" >/tmp/sqlserverstub.log 2>&1 &
    echo $! >/tmp/sqlserverstub.pid
    for i in $(seq 1 30); do (exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null && break; sleep 1; done
fi
(exec 3<>/dev/tcp/127.0.0.1/$PORT) 2>/dev/null || { cat /tmp/sqlserverstub.log; exit 1; }
echo "SQL Server stand-in listening on tcp:127.0.0.1,$PORT (log /tmp/sqlserverstub.log)"
