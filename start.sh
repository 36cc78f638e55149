#!/usr/bin/env bash
# The start: makes the file lists and the full-package zip from cdn/, serves cdn/ on 127.0.0.1 and runs
# the host against it. Arguments are passed on to the host (e.g. --frames 600).
set -euo pipefail
cd "$(dirname "$0")"
base=cdn/3.3.9_pdxandroid/and
python3 - "$base" <<'PY'
import hashlib, os, sys, zipfile
base = sys.argv[1]
names = sorted(os.path.relpath(os.path.join(d, f), base).replace(os.sep, "/")
               for d, _, fs in os.walk(base) for f in fs
               if not f.endswith((".zip", "files.txt", "filesmd5.txt", "zipSize.txt")))
md5 = lambda p: hashlib.md5(open(p, "rb").read()).hexdigest()
with open(os.path.join(base, "files.txt"), "w", newline="\n") as out:
    for n in names:
        p = os.path.join(base, n)
        out.write("%s=%d,%s\n" % (n, os.path.getsize(p), md5(p)))
open(os.path.join(base, "filesmd5.txt"), "w").write(md5(os.path.join(base, "files.txt")))
with zipfile.ZipFile(os.path.join(base, "3.3.9_pdxandroid.zip"), "w", zipfile.ZIP_DEFLATED) as z:
    for n in names + ["files.txt", "filesmd5.txt"]:
        z.write(os.path.join(base, n), n)
size = os.path.getsize(os.path.join(base, "3.3.9_pdxandroid.zip"))
open(os.path.join(base, "zipSize.txt"), "w").write("%.3f" % (size / 1048576.0))  # MB; the dialog adds the unit
PY
port=${PORT:-$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')}
python3 -m http.server "$port" --bind 127.0.0.1 --directory cdn >/dev/null 2>&1 &
server=$!
trap 'kill $server' EXIT
sleep 0.5
dotnet run --project host -- --cdn "http://127.0.0.1:$port" --data run "$@"
