#!/usr/bin/env bash
# Starts the Ralsara API stand-in (http://127.0.0.1:5181) and the vendor web app (http://127.0.0.1:5180) together.
set -euo pipefail
cd "$(dirname "$0")"
(cd Ralsara.Client.Vendor.Web && npm ci --no-audit --no-fund --silent)
dotnet build Ralsara.slnx -v q -nologo
dotnet run --no-build --project stubs/Ralsara.Api.Stub &
stub=$!
trap 'kill $stub 2>/dev/null' EXIT
dotnet run --no-build --project Ralsara.Client.Vendor.Web
