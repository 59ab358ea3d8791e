"""Clube LG stand-in: a plain local server for the Clube LG loyalty service, speaking ClubeLGManager's protocol.

    python3 stubs/clubelg_server.py PORT PARTICIPANTS.json

GET  /sessions/{sessionId}  -> 200 with the participant holding that session id, 404 for an unknown session.
POST /points {ParticipantId, Points, Description} -> adds the points to the participant's TotalPrize (kept in memory).
"""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote

FIELDS = ("Email", "Name", "NetworkId", "NetworkName", "ChannelId", "TotalPrize", "PhotoUrl", "ParticipantId")
port, participants_file = int(sys.argv[1]), sys.argv[2]
with open(participants_file, encoding="utf-8") as f:
    participants = json.load(f)


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        session = unquote(self.path[len("/sessions/"):]) if self.path.startswith("/sessions/") else None
        found = [p for p in participants if session and session in p["SessionIds"]]
        if found:
            self.answer(200, {k: found[0][k] for k in FIELDS})
        else:
            self.answer(404, {"Message": "session not found"})

    def do_POST(self):
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length", 0))) or b"{}")
        found = [p for p in participants if self.path == "/points" and p["ParticipantId"] == str(body.get("ParticipantId"))]
        if found:
            found[0]["TotalPrize"] = round(found[0]["TotalPrize"] + float(body.get("Points", 0)), 2)
            self.answer(200, {"ParticipantId": found[0]["ParticipantId"], "TotalPrize": found[0]["TotalPrize"]})
        else:
            self.answer(404, {"Message": "participant not found"})


ThreadingHTTPServer(("127.0.0.1", port), Handler).serve_forever()
