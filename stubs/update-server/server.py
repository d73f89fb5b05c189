#!/usr/bin/env python3
"""Stand-in for the product's update site: a small HTTP server on 127.0.0.1 that the program
reaches as its proxy (http_proxy=http://127.0.0.1:PORT/), so that the addresses the code names
are never called. Whatever the host, a path ending in version.xml gets the version file (with the
version given here and its inno and nsis parts) and a path ending in .exe gets a setup file of
the given size, sent in pieces so that the progress can be seen and cancelled.

    python3 server.py [--port 8765] [--version 1.0.2.0] [--size-mb 4] [--delay 0.05]
"""
import argparse, http.server, time
from urllib.parse import urlsplit

VERSION_XML = """<?xml version="1.0" encoding="utf-8"?>
<appinfo>
  <version>{version}</version>
  <detail>Faster script preview and new controls.</detail>
  <url>http://{host}/download.html</url>
  <email>customers@vendor.example</email>
  <installer>http://{host}/id-setup.exe</installer>
  <date>2026-12-01</date>
  <text>%NAME% %LATEST_VERSION% is available (you have %CURRENT_VERSION%, released %DATE%).\\n%DETAIL%\\nDownload %INSTALLER% now?%PURCHASE%</text>
  <inno>
    <version>6.2.2</version>
    <detail>Inno Setup 6.2.2</detail>
    <url>http://{host}/inno.html</url>
    <text>%INNO_%NAME% %INNO_%LATEST_VERSION% is available.</text>
  </inno>
  <nsis>
    <version>3.10</version>
    <detail>NSIS 3.10</detail>
    <url>http://{host}/nsis.html</url>
    <text>%NSIS_%NAME% %NSIS_%LATEST_VERSION% is available.</text>
  </nsis>
</appinfo>
"""

class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = url.netloc or self.headers.get('Host', 'localhost')
        if url.path.endswith('version.xml'):
            body = VERSION_XML.format(version=self.server.options.version, host=host).encode('utf-8')
            self.send_response(200)
            self.send_header('Content-Type', 'text/xml; charset=utf-8')
            self.send_header('Content-Length', str(len(body)))
            self.end_headers()
            self.wfile.write(body)
        elif url.path.endswith('.exe'):
            size = int(self.server.options.size_mb * 1024 * 1024)
            self.send_response(200)
            self.send_header('Content-Type', 'application/octet-stream')
            self.send_header('Content-Length', str(size))
            self.end_headers()
            chunk = b'\0' * 65536
            sent = 0
            try:
                while sent < size:
                    piece = chunk[:min(len(chunk), size - sent)]
                    self.wfile.write(piece)
                    sent += len(piece)
                    time.sleep(self.server.options.delay)
            except (BrokenPipeError, ConnectionResetError):
                pass
        else:
            self.send_error(404)

if __name__ == '__main__':
    parser = argparse.ArgumentParser()
    parser.add_argument('--port', type=int, default=8765)
    parser.add_argument('--version', default='1.0.2.0')
    parser.add_argument('--size-mb', type=float, default=4)
    parser.add_argument('--delay', type=float, default=0.05)
    server = http.server.ThreadingHTTPServer(('127.0.0.1', parser.parse_args().port), Handler)
    server.options = parser.parse_args()
    server.serve_forever()
