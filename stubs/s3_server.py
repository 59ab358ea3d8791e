"""Amazon S3 stand-in: a small local server keeping the objects that S3StorageManager uploads in a folder.

    python3 stubs/s3_server.py PORT FOLDER

The AWS SDK is pointed at it by AWS_ENDPOINT_URL_S3 (path-style requests, the bucket's slash percent-encoded).
PUT stores the decoded object (aws-chunked signed bodies are decoded) and answers its MD5 as ETag;
GET returns it (404 when absent); DELETE removes it (204).
"""
import hashlib
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote, urlsplit

port, folder = int(sys.argv[1]), os.path.abspath(sys.argv[2])


def decode_chunked(body):
    data, rest = b"", body
    while rest:
        header, rest = rest.split(b"\r\n", 1)
        size = int(header.split(b";")[0], 16)
        if size == 0:
            break
        data, rest = data + rest[:size], rest[size + 2:]
    return data


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def target(self):
        path = os.path.normpath(os.path.join(folder, unquote(urlsplit(self.path).path).lstrip("/")))
        return path if path.startswith(folder + os.sep) else None

    def answer(self, status, body=b"", headers=()):
        self.send_response(status)
        for name, value in headers:
            self.send_header(name, value)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_PUT(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        if self.headers.get("X-Amz-Content-SHA256", "").startswith("STREAMING-"):
            body = decode_chunked(body)
        path = self.target()
        os.makedirs(os.path.dirname(path), exist_ok=True)
        with open(path, "wb") as f:
            f.write(body)
        self.answer(200, headers=[("ETag", '"%s"' % hashlib.md5(body).hexdigest())])

    def do_GET(self):
        path = self.target()
        if path and os.path.isfile(path):
            with open(path, "rb") as f:
                self.answer(200, f.read(), [("Content-Type", "application/octet-stream")])
        else:
            self.answer(404)

    def do_DELETE(self):
        path = self.target()
        if path and os.path.isfile(path):
            os.remove(path)
        self.answer(204)


ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
