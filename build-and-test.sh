#!/usr/bin/env bash
# Builds SalonDB and runs its tests under Mono against a local MariaDB, with the cloud database
# evsarel_nailreport made afresh from schema/cloud.sql and a user for the tests and the example.
# Ends with the line "N passed, N failed"; exits non-zero when a test fails or none ran.
set -e
cd "$(dirname "$0")"

if ! dpkg -s mono-complete mariadb-server >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete mariadb-server
fi
mysqladmin ping >/dev/null 2>&1 || service mariadb start

mysql <<'SQL'
DROP DATABASE IF EXISTS evsarel_nailreport;
CREATE DATABASE evsarel_nailreport;
CREATE USER IF NOT EXISTS 'salondb_test'@'%' IDENTIFIED BY 'salondb_test';
GRANT ALL ON evsarel_nailreport.* TO 'salondb_test'@'%';
SQL
mysql evsarel_nailreport < schema/cloud.sql

dotnet build tests/SalonDB.Tests -nologo -v q
dotnet build example -nologo -v q
runner=$(dotnet msbuild tests/SalonDB.Tests -getProperty:XunitConsole48Path)
results=tests/SalonDB.Tests/bin/results.xml
mono "$runner" tests/SalonDB.Tests/bin/Debug/net48/SalonDB.Tests.dll -noshadow -xml "$results" || true

total=$(grep -o -m1 'total="[0-9]*"' "$results" | grep -o '[0-9]*')
passed=$(grep -o -m1 'passed="[0-9]*"' "$results" | grep -o '[0-9]*')
failed=$(grep -o -m1 'failed="[0-9]*"' "$results" | grep -o '[0-9]*')
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ] && [ "$total" -gt 0 ]
