#!/usr/bin/env bash
# Installs what a clean Debian machine lacks, sets up PostgreSQL, builds the solution and runs
# every test. The exit code is the tests'.
set -e
cd "$(dirname "$0")"
./setup.sh
dotnet test CyneRen.sln
