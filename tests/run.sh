#!/bin/bash
# Runs the built program (folder $1) as a user does; the sample's page count is 2.
out=$(realpath "$1"); sample=$(realpath src/Original.xps); pass=0; fail=0
check() { if "$@"; then pass=$((pass+1)); else fail=$((fail+1)); echo "FAIL: $*"; fi; }
pages() { pdfinfo "$1" 2>/dev/null | awk '/^Pages:/{print $2}'; }
cd "$(mktemp -d)"

cp "$sample" in.xps; echo old > out.pdf
"$out/BoardXpsConverter" in.xps out.pdf
check [ "$(pages out.pdf)" = 2 ]
check [ ! -e in.xps -a ! -e out.pdf.exp ]

mkdir noargs && cp "$sample" noargs/Original.xps && echo junk > noargs/test.xps
(cd noargs && "$out/BoardXpsConverter")
check [ "$(pages noargs/test.pdf)" = 2 ]
check [ -e noargs/Original.xps -a ! -e noargs/test.xps ]

echo junk > bad.xps
"$out/BoardXpsConverter" bad.xps bad.pdf
check [ $? = 0 -a -e bad.xps -a ! -e bad.pdf -a ! -e bad.pdf.exp ]

echo "$pass passed, $fail failed"
[ $fail = 0 ]
