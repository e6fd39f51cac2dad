#!/usr/bin/env python3
"""Stand-in for the TWIC download page, which can't be reached here.

Serves on 127.0.0.1:PORT a page that lists, as links with absolute URLs, every twicNNNNg.zip in
FOLDER, and serves those files. Usage: python3 stubs/twic_server.py PORT FOLDER
"""
import functools
import http.server
import os
import re
import sys

port, folder = int(sys.argv[1]), sys.argv[2]


class Handler(http.server.SimpleHTTPRequestHandler):
    def do_GET(self):
        if self.path.lower().endswith(".zip"):
            return super().do_GET()
        zips = sorted(n for n in os.listdir(folder) if re.fullmatch(r"twic\d+g\.zip", n, re.I))
        links = "".join(f'<li><a href="http://127.0.0.1:{port}/{n}">{n}</a></li>\n' for n in zips)
        body = f"<html><body><h1>TWIC downloads</h1><ul>\n{links}</ul></body></html>\n".encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/html")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)


http.server.ThreadingHTTPServer(("127.0.0.1", port), functools.partial(Handler, directory=folder)).serve_forever()
