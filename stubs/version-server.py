#!/usr/bin/env python3
"""Stand-in for the product's version server, for trying the version check on this machine.

Usage: python3 stubs/version-server.py PORT VERSIONS_FILE
Binds to 127.0.0.1:PORT and answers every GET with the text of VERSIONS_FILE, read anew at
each request: one line per product, "<Application Name>=<major>.<minor>.<build>.<revision>".
Prints the uid, pid and vid that each request carries.
"""
import sys
from http.server import BaseHTTPRequestHandler, HTTPServer
from urllib.parse import parse_qs, urlparse


class VersionHandler(BaseHTTPRequestHandler):
    def do_GET(self):
        query = parse_qs(urlparse(self.path).query)
        print("uid=%s pid=%s vid=%s" % tuple(query.get(k, [""])[0] for k in ("uid", "pid", "vid")), flush=True)
        with open(sys.argv[2], "rb") as f:
            body = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


if __name__ == "__main__":
    HTTPServer(("127.0.0.1", int(sys.argv[1])), VersionHandler).serve_forever()
