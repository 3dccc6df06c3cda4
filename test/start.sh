#!/usr/bin/env bash
# Builds Binning, starts copies of Binning.exe under Xvfb and checks the libMrDNA.dll laid beside them.
cd "$(dirname "$0")/.." && dotnet build src -nologo -v q || exit 1
stub=stubs/libMrDNA/bin/Debug/net48/libMrDNA.dll d=$(mktemp -d) pass=0 fail=0
cp src/bin/Debug/net48/Binning.exe $d
dll=$d/libMrDNA.dll new=$d/new-libMrDNA.dll
check() { if eval "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $1"; fi; }
run() { xvfb-run -a timeout 8 mono $d/Binning.exe; [ $? = 124 ]; }
check "first start shows the window, libMrDNA.dll extracted" 'run && cmp $dll $stub && [ ! -e $new ]'
touch -d @0 $dll; touch $new
check "same version kept, new- deleted" 'run && [ $(stat -c %Y $dll) = 0 ] && [ ! -e $new ]'
dotnet build stubs/libMrDNA -nologo -v q -p:Version=2.1.1 -o $d/v2 >/dev/null && cp $d/v2/libMrDNA.dll $dll
check "other version (Major/Minor only) replaced" 'run && cmp $dll $stub && [ ! -e $new ]'
echo bad > $dll
check "unreadable copy kept while its error waits in a message box" 'run && [ "$(cat $dll)" = bad ] && cmp $new $stub'
echo "$pass passed, $fail failed"
[ $fail = 0 ]
