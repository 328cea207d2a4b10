#!/bin/sh
# Replacement of the update server, which cannot be had: serves update-server/version.txt (the
# latest version's text, here 9.9.0.0) at http://127.0.0.1:8765/version.txt, the default of the
# UpdateCheckAddress setting that the program's update check reads. Edit version.txt to try an
# older or equal version. The program's request names its HTTP method by a hidden string, so the
# stub answers any method as it answers GET.
cd "$(dirname "$0")/update-server" && exec python3 -c '
import http.server

class Handler(http.server.SimpleHTTPRequestHandler):
    def __getattr__(self, name):
        if name.startswith("do_"):
            return self.do_GET
        raise AttributeError(name)

http.server.ThreadingHTTPServer(("127.0.0.1", 8765), Handler).serve_forever()
'
