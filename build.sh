#!/usr/bin/env bash
# Installs the Debian packages a fresh machine lacks, then builds every part.
# ./build.sh test also runs every test under Xvfb and fails when one fails.
set -euo pipefail
cd "$(dirname "$0")"
pkgs="mono-devel xvfb xauth gcc locales libmono-sqlite4.0-cil libsqlite3-0 fonts-ipafont-gothic"
missing=$(for p in $pkgs; do dpkg -s "$p" >/dev/null 2>&1 || echo "$p"; done)
if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing
fi
locale -a | grep -qi '^ja_JP.sjis$' || localedef -i ja_JP -f SHIFT_JIS ja_JP.SJIS || locale -a | grep -qi '^ja_JP.sjis$'

projects="AlvaVel/SlideView/SlideView.csproj SmbSav/SmbSav.csproj FenleRa/FenleRa.csproj"
[ "${1:-}" = test ] && projects="$projects Tests/Tests.csproj"
for p in $projects; do dotnet build -nologo -v q "$p"; done
# The Windows API stand-ins go beside every program that calls them.
for lib in user32 kernel32; do
    gcc -shared -fPIC -o "bin/lib$lib.so" "stubs/$lib.c"
    for d in bin/SmbSav bin/FenleRa bin/Tests; do [ -d "$d" ] && cp "bin/lib$lib.so" "$d/"; done
done

if [ "${1:-}" = test ]; then
    runner=~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
    # The tests keep their settings (Mono's registry is under $HOME/.mono) apart from the user's.
    rm -rf obj/home
    export MONO_IOMAP=all LANG=ja_JP.SJIS HOME="$PWD/obj/home"
    unset LC_ALL
    xvfb-run -a mono "$runner" bin/Tests/Tests.dll -noshadow "${@:2}" | tee obj/test.log
    awk '/Tests  Total:/ { gsub(/,/, ""); print $3 - $5 - $7 - $9 " passed, " $5 + $7 " failed" }' obj/test.log
fi
