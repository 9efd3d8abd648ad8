#!/usr/bin/env python3
"""Local stand-in for the program's web servers: the update server (updates.example,
www.updates.example), the component and news feed hosts (www.tech-critic.com and any other).

It serves files from a folder by host and path: a request for http://HOST/x/y.rdf, sent proxy
style (GET http://HOST/x/y.rdf) or plainly (GET /x/y.rdf with a Host header), is answered from
ROOT/HOST/x/y.rdf (host in lower case), 404 when that file is missing. GET and HEAD only.

    python3 stubs/httpserver.py PORT ROOT

It listens on 127.0.0.1 only. Start the program with http_proxy=http://127.0.0.1:PORT and every
fixed address in the code (WebClient, and libcurl in the downloader stand-in) reaches it.
"""
import mimetypes
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit


class Handler(BaseHTTPRequestHandler):
    def local_file(self):
        url = urlsplit(self.path)
        host = url.hostname if url.scheme else self.headers.get("Host", "").split(":")[0]
        parts = [p for p in unquote(url.path).split("/") if p not in ("", ".", "..")]
        path = os.path.join(self.server.root, (host or "").lower(), *parts)
        return path if os.path.isfile(path) else None

    def answer(self, with_body):
        path = self.local_file()
        if path is None:
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", mimetypes.guess_type(path)[0] or "application/octet-stream")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        if with_body:
            self.wfile.write(data)

    def do_GET(self):
        self.answer(True)

    def do_HEAD(self):
        self.answer(False)


if __name__ == "__main__":
    if len(sys.argv) != 3:
        sys.exit("usage: httpserver.py PORT ROOT")
    server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler)
    server.root = os.path.abspath(sys.argv[2])
    server.serve_forever()
