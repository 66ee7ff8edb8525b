#!/usr/bin/env bash
# Sets up the database, builds, starts the reporting stand-in in the background and runs the
# service under mono-service in the foreground. SIGUSR1 pauses it, SIGUSR2 continues it and
# SIGTERM (or Ctrl+C) stops it; the stand-in ends with it. The log is in LOGS/ beside the exe.
set -e
cd "$(dirname "$0")"
./setup.sh
dotnet build CyneRen.sln
bin="$PWD/CyneRen.API/bin/Debug/net48"
cp stubs/ClinicalSystem/bin/Debug/net48/ClinicalSystem.dll "$bin/"
[ -d "$bin/ClinicalSystemData" ] || cp -r stubs/ClinicalSystem/Data "$bin/ClinicalSystemData"
mono stubs/ReportingService/bin/Debug/net48/ReportingService.exe &
stub=$!
trap 'kill $stub 2>/dev/null' EXIT
sleep 2
mono-service --no-daemon -d:"$bin" -l:"$bin/CyneRen.API.lock" "$bin/CyneRen.API.exe"
