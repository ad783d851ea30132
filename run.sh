#!/usr/bin/env bash
# Back end's one command:
#   bash run.sh test            installs what is missing, builds, starts MariaDB and the stand-ins
#                               in stubs/, runs every test, and stops what it started
#   bash run.sh example NAME    the same, but runs the example with the customer's name NAME
set -euo pipefail
cd "$(dirname "$0")"
job=${1:-test}
out=$PWD/build/$job

missing=""
started_db=""
[ -x /usr/bin/mono ] && [ -f /usr/lib/mono/4.5/System.Web.Services.dll ] || missing="$missing mono-devel"
command -v mariadbd >/dev/null || { missing="$missing mariadb-server"; started_db=1; }
command -v gcc >/dev/null || missing="$missing gcc"
if [ -n "$missing" ]; then
  apt-get update -q
  DEBIAN_FRONTEND=noninteractive apt-get install -y -q $missing
fi

stubs=""
stop() {
  [ -z "$stubs" ] || kill "$stubs" 2>/dev/null || true
  [ -z "$started_db" ] || service mariadb stop >/dev/null || true
}
trap stop EXIT

if [ "$job" = test ]; then project=tests/Backend.Tests.csproj; else project=example/Example.csproj; fi
dotnet build stubs/Servers/Servers.csproj -o "$out/stubs" -v q -nologo
dotnet build "$project" -o "$out" -v q -nologo
gcc -shared -fPIC -O2 -Wall -o "$out/libMngCBIOS.so" stubs/MngCBIOS/MngCBIOS.c

if ! mysqladmin ping >/dev/null 2>&1; then
  service mariadb start >/dev/null
  started_db=1
fi
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS backend;
CREATE USER IF NOT EXISTS 'backend'@'localhost' IDENTIFIED BY 'backend';
CREATE USER IF NOT EXISTS 'backend'@'127.0.0.1' IDENTIFIED BY 'backend';
GRANT ALL ON backend.* TO 'backend'@'localhost';
GRANT ALL ON backend.* TO 'backend'@'127.0.0.1';
SQL
mysql -uroot backend < DataProvider/sql/schema.sql
[ "$job" != test ] || mysql -uroot backend < tests/data.sql

dotnet "$out/stubs/Servers.dll" > "$out/stubs.log" 2>&1 &
stubs=$!
for _ in $(seq 60); do grep -q ready "$out/stubs.log" && break; sleep 0.5; done

if [ "$job" = test ]; then
  mono "${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" \
    "$out/Backend.Tests.dll" -parallel none -noshadow
else
  mono "$out/Example.exe" "${2:-Example Customer}"
fi
