#!/usr/bin/env bash
# Builds and starts FieldDiagnostic. Any arguments start the analyzer stand-in first, with those
# options and result lines (python3 stubs/analyzer/analyzer.py --help); it stops when the program
# exits. With no arguments the program starts with no analyzer.
set -e
cd "$(dirname "$0")"
dotnet build src/FieldDiagnostic.csproj -nologo -v q
cc -shared -fPIC -o stubs/analyzer/modemlines.so stubs/analyzer/modemlines.c -ldl
if [ $# -gt 0 ]; then
    python3 stubs/analyzer/analyzer.py "$@" &
    trap "kill $!" EXIT
    sleep 1
fi
LD_PRELOAD=$PWD/stubs/analyzer/modemlines.so mono src/bin/Debug/net48/FieldDiagnostic.exe
