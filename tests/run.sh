#!/bin/sh
# Runs the example from a copy of bin/ as a user would; ends with "N passed, N failed".
t=$(mktemp -d); cp bin/*.exe bin/*.dll $t; pass=0; fail=0
run(){ out=$(cd $t && mono Example.exe 2>&1); }
check(){ if echo "$out" | grep -q "$2"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL $1: $out"; fi; }
run; check "no Patch folder" "Up to date"
out=$(mono $t/Example.exe 2>&1); check "started from another folder" "Up to date"
mkdir -p $t/Patch/notes $t/Patch/1.0.0.1 $t/Patch/1.0.0.10 $t/Patch/1.0.0.2
cp bin/Example.exe $t/Patch/1.0.0.1
echo 10 > $t/Patch/1.0.0.10/notes.txt
run; check "no newer version folder with Example.exe" "Up to date"
echo 2 > $t/Patch/1.0.0.2/notes.txt
sed s/1.0.0.1/1.0.0.2/ example/Example.cs > $t/v2.cs
mcs -r:bin/LiveUpateHelper.dll -out:$t/Patch/1.0.0.2/Example.exe $t/v2.cs
run; check "patch found" "updating"
run; check "updated" "Patch 1.0.0.2"; check "updated and up to date" "Up to date"
out=$(cat $t/notes.txt); check "version folders applied oldest first" "^10$"
rm $t/QuaraLor.exe; run; check "no updater" "Unhandled Exception"
rm -r $t
echo "$pass passed, $fail failed"; [ $fail = 0 ]
