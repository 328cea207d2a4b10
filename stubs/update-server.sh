#!/bin/sh
# Replacement of the update server, which cannot be had: serves update-server/version.txt (the
# latest version's text, here 9.9.0.0) at http://127.0.0.1:8765/version.txt, the default of the
# UpdateCheckAddress setting that the program's update check reads. Edit version.txt to try an
# older or equal version.
cd "$(dirname "$0")/update-server" && exec python3 -m http.server 8765 --bind 127.0.0.1
