#!/usr/bin/env python3
"""Stand-in for the game's two web servers, on 127.0.0.1: build.php answers the latest build number
(--latest-build N) and update2.php records each event's query fields as one line in the log file (--log FILE)
and prints it. Standard library only."""
import argparse
import http.server
import urllib.parse

parser = argparse.ArgumentParser()
parser.add_argument("--port", type=int, default=8099)
parser.add_argument("--latest-build", type=int, default=0)
parser.add_argument("--log", default="events.log")
args = parser.parse_args()


class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        if url.path.endswith("/build.php"):
            body = str(args.latest_build)
        elif url.path.endswith("/update2.php"):
            body = " ".join(k + "=" + v for k, v in urllib.parse.parse_qsl(url.query, keep_blank_values=True))
            with open(args.log, "a") as log:
                log.write(body + "\n")
            print(body, flush=True)
        else:
            return self.send_error(404)
        self.send_response(200)
        self.end_headers()
        self.wfile.write(body.encode())

    def log_message(self, *_):
        pass


http.server.ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()
