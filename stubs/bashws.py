#!/usr/bin/env python3
# Stand-in for the bash.ws DNS leak service, on 127.0.0.1:8053: a plain replacement so that
# TeltaFen's DNS leak test runs on this machine. The real service learns the resolvers from the
# probe lookups themselves; this stand-in does not see them and reports instead the resolvers
# that this machine really asks, the nameservers of /etc/resolv.conf.
import re
from http.server import BaseHTTPRequestHandler, HTTPServer


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if not re.fullmatch(r"/dnsleak/test/\w+\?txt", self.path):
            self.send_error(404)
            return
        with open("/etc/resolv.conf") as f:
            resolvers = [w[1] for w in map(str.split, f) if w[:1] == ["nameserver"] and len(w) > 1]
        lines = ["%s|||ip" % self.client_address[0]]
        lines += ["%s|||dns" % r for r in resolvers]
        lines.append("Resolvedores lidos de /etc/resolv.conf|||conclusion")
        body = "\n".join(lines).encode()
        self.send_response(200)
        self.send_header("Content-Type", "text/plain")
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


HTTPServer(("127.0.0.1", 8053), Handler).serve_forever()
