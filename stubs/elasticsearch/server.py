#!/usr/bin/env python3
"""Stand-in for an Elasticsearch 7.17 server, not the real one: in memory, only the calls the site
makes (see README). Usage: server.py [port]"""
import json
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

indexes = {}


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def answer(self, body, status=200):
        data = json.dumps(body).encode()
        self.send_response(status)
        self.send_header("X-Elastic-Product", "Elasticsearch")
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        self.answer({"version": {"number": "7.17.0"}})

    def do_POST(self):
        parts = self.path.split("?")[0].strip("/").split("/")
        body = json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)) or "{}")
        docs = indexes.setdefault(parts[0], {})
        if len(parts) == 3 and parts[1] == "_doc":
            docs[parts[2]] = body
            return self.answer({"_index": parts[0], "_id": parts[2], "result": "created"}, 201)
        if parts[1:] != ["_search"]:
            return self.answer({"error": "not supported by the stand-in"}, 400)
        word = body.get("query", {}).get("query_string", {}).get("query", "").strip("*").lower()
        hits = [{"_index": parts[0], "_id": key, "_score": 1.0, "_source": doc} for key, doc in docs.items()
                if not word or any(word in str(value).lower() for value in doc.values())]
        self.answer({"took": 0, "timed_out": False, "hits": {"total": {"value": len(hits), "relation": "eq"},
                                                            "max_score": 1.0, "hits": hits[:body.get("size", 10)]}})

    do_PUT = do_POST


ThreadingHTTPServer(("localhost", int(sys.argv[1]) if len(sys.argv) > 1 else 9200), Handler).serve_forever()
