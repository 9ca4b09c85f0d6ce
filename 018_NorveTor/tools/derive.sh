#!/bin/bash
# Rewrites the derived parts of the company baseline (src/UpgradeScripts/Baseline.sql) from the code:
# derive.py reads the SQL text and MiddleMan field lists of the parts that use the company database,
# gen.py writes the tables (typed by how the code uses each column) and their field library rows,
# menu.py the main menu rows, objlib.py the XML API's object library for the plug-ins' add requests.
# The hand-written parts of the script stay as they are.
set -e
HERE=$(cd "$(dirname "$0")" && pwd); ROOT=$(cd "$HERE/../.." && pwd); OUT="$HERE/../src/UpgradeScripts/Baseline.sql"
python3 "$HERE/derive.py" "$ROOT" > /tmp/derive_out.json
python3 "$HERE/gen.py" /tmp/derive_out.json > /tmp/derive_tables.sql
python3 - "$OUT" /tmp/derive_tables.sql <(python3 "$HERE/menu.py" "$ROOT") <(python3 "$HERE/objlib.py" "$ROOT" /tmp/derive_tables.sql) <<'PY'
import re, sys
text = open(sys.argv[1]).read()
parts = [open(p).read() for p in sys.argv[2:]]
blocks = re.split(r'(-- BEGIN derived[^\n]*\n)(?:.*?)(-- END derived\n)', text, flags=re.S)
out = blocks[0] + ''.join(blocks[3 * k + 1] + part + blocks[3 * k + 2] + blocks[3 * k + 3] for k, part in enumerate(parts))
open(sys.argv[1], 'w').write(out)
PY
