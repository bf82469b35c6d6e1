all:
	mkdir -p bin
	mcs -t:library -out:bin/LiveUpateHelper.dll src/LiveUpateHelper.cs
	mcs -out:bin/QuaraLor.exe src/GTLUtility.cs
	mcs -r:bin/LiveUpateHelper.dll -out:bin/Example.exe example/Example.cs

test: all
	sh tests/run.sh

.PHONY: all test
