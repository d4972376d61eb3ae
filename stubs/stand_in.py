#!/usr/bin/env python3
"""Stand-in for the two servers that ImageAcquisition needs and that can't be had here.

- The maker's licence server: GET /passlist answers the licence list, two lines of random values
  drawn at each start. No password is known for them, so every password is refused.
- Google Images, as an HTTPS proxy for Chromium: CONNECT to www.google.com:443 or
  www.google.co.jp:443 gets TLS under a certificate for both names, signed by a CA made once in
  stubs/certs/; CONNECT to any other host is refused. Inside, /search?q=KEYWORD&tbm=isch answers
  a results page with one tile for each file in stubs/images/ whose name holds the keyword, and
  &imgidx=N adds the preview panel of the N-th tile. After STAND_IN_SEARCH_LIMIT searches (unset
  or 0: no limit) every further search gets the reCAPTCHA block page.
- GET /images/FILE answers that file of stubs/images/.

It listens on 127.0.0.1 at STAND_IN_PORT (8765 by default) and prints one line per request.
"""
import html
import mimetypes
import os
import secrets
import ssl
import subprocess
import sys
import threading
import urllib.parse
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT = int(os.environ.get("STAND_IN_PORT", "8765"))
SEARCH_LIMIT = int(os.environ.get("STAND_IN_SEARCH_LIMIT", "0") or "0")
HERE = os.path.dirname(os.path.abspath(__file__))
IMAGES = os.path.join(HERE, "images")
CERTS = os.path.join(HERE, "certs")
GOOGLE_HOSTS = ("www.google.com", "www.google.co.jp")
PASS_LIST = "".join(secrets.token_hex(32) + "\r\n" for _ in range(2))

search_count = 0
search_lock = threading.Lock()


def make_certificates():
    """Makes the CA once, and the certificate for the Google hosts that it signs."""
    os.makedirs(CERTS, exist_ok=True)
    ca_key, ca_pem = os.path.join(CERTS, "ca.key"), os.path.join(CERTS, "ca.pem")
    host_key, host_pem = os.path.join(CERTS, "host.key"), os.path.join(CERTS, "host.pem")
    if not os.path.exists(ca_pem):
        subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "3650",
                        "-keyout", ca_key, "-out", ca_pem, "-subj", "/CN=ImageAcquisition stand-in CA",
                        "-addext", "basicConstraints=critical,CA:TRUE",
                        "-addext", "keyUsage=critical,keyCertSign,cRLSign"],
                       check=True, capture_output=True)
    if not os.path.exists(host_pem) or os.path.getmtime(host_pem) < os.path.getmtime(ca_pem):
        ext = os.path.join(CERTS, "host.ext")
        with open(ext, "w") as f:
            f.write("subjectAltName=" + ",".join("DNS:" + h for h in GOOGLE_HOSTS) + "\n"
                    "extendedKeyUsage=serverAuth\nbasicConstraints=CA:FALSE\n")
        csr = os.path.join(CERTS, "host.csr")
        subprocess.run(["openssl", "req", "-newkey", "rsa:2048", "-nodes", "-keyout", host_key,
                        "-out", csr, "-subj", "/CN=" + GOOGLE_HOSTS[0]], check=True, capture_output=True)
        subprocess.run(["openssl", "x509", "-req", "-in", csr, "-CA", ca_pem, "-CAkey", ca_key,
                        "-CAcreateserial", "-days", "365", "-out", host_pem, "-extfile", ext],
                       check=True, capture_output=True)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(host_pem, host_key)
    return context


def image_files(keyword):
    return [name for name in sorted(os.listdir(IMAGES)) if keyword and keyword.lower() in name.lower()]


def image_url(name):
    return "http://127.0.0.1:%d/images/%s" % (PORT, urllib.parse.quote(name))


def preview_panel(src):
    """The preview panel, whose img stands at the XPath that the program reads:
    //*[@id='Sva75c']/div/div/div[3]/div[2]/c-wiz/div[1]/div[1]/div/div[2]/a/img"""
    src = html.escape(src)
    return ('<div id="Sva75c"><div><div><div></div><div></div><div><div></div><div><c-wiz>'
            '<div><div><div><div></div><div><a href="%s"><img src="%s" alt=""></a></div></div></div></div>'
            '</c-wiz></div></div></div></div></div>' % (src, src))


def results_page(query):
    """The results grid, tiles at //*[@id='islrg']/div[1]/div[N]/a[1], and the preview of the
    tile that imgidx names."""
    keyword = query.get("q", [""])[0]
    files = image_files(keyword)
    base = {key: values[0] for key, values in query.items() if key != "imgidx"}
    tiles = []
    for index, name in enumerate(files, 1):
        link = "/search?" + urllib.parse.urlencode(dict(base, imgidx=index))
        tiles.append('<div><a href="%s"><img src="%s" alt="%s" width="100" height="100"></a></div>'
                     % (html.escape(link), html.escape(image_url(name)), html.escape(name)))
    preview = ""
    index = query.get("imgidx", [""])[0]
    if index.isdigit() and 1 <= int(index) <= len(files):
        preview = preview_panel(image_url(files[int(index) - 1]))
    return ('<!DOCTYPE html><html><head><meta charset="utf-8"><title>%s - 画像検索</title></head><body>'
            '<div id="islrg"><div>%s</div></div>%s</body></html>'
            % (html.escape(keyword), "".join(tiles), preview))


BLOCK_PAGE = ('<!DOCTYPE html><html><head><meta charset="utf-8"><title>reCAPTCHA</title></head><body>'
              '<p>Our systems have detected unusual traffic from your computer network.</p>'
              '<div id="recaptcha-accessible-status">reCAPTCHA</div></body></html>')


class Handler(BaseHTTPRequestHandler):
    host = "127.0.0.1:%d" % PORT

    def log_message(self, format, *args):
        pass

    def send_body(self, status, body, content_type):
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_CONNECT(self):
        host, _, port = self.path.rpartition(":")
        print("CONNECT %s" % self.path, flush=True)
        if host not in GOOGLE_HOSTS or port != "443":
            self.send_error(403, "refused by the stand-in")
            return
        self.send_response(200, "Connection Established")
        self.end_headers()
        self.close_connection = True
        try:
            tls = self.server.tls_context.wrap_socket(self.connection, server_side=True)
        except (ssl.SSLError, OSError) as error:
            print("TLS %s failed: %s" % (host, error), flush=True)
            return
        handler = type("GoogleHandler", (Handler,), {"host": host})
        try:
            handler(tls, self.client_address, self.server)
        except (ssl.SSLError, OSError):
            pass

    def do_GET(self):
        url = urllib.parse.urlsplit(self.path)
        print("%s %s%s" % (self.host, url.path, "?" + url.query if url.query else ""), flush=True)
        if url.path.startswith("/images/"):
            name = os.path.basename(urllib.parse.unquote(url.path))
            file = os.path.join(IMAGES, name)
            if name and os.path.isfile(file):
                with open(file, "rb") as f:
                    body = f.read()
                self.send_body(200, body, mimetypes.guess_type(name)[0] or "application/octet-stream")
            else:
                self.send_error(404)
        elif self.host in GOOGLE_HOSTS and url.path == "/search":
            global search_count
            query = urllib.parse.parse_qs(url.query)
            with search_lock:
                if "imgidx" not in query:
                    search_count += 1
                blocked = SEARCH_LIMIT > 0 and search_count > SEARCH_LIMIT
            page = BLOCK_PAGE if blocked else results_page(query)
            self.send_body(200, page.encode("utf-8"), "text/html; charset=utf-8")
        elif self.host not in GOOGLE_HOSTS and url.path == "/passlist":
            self.send_body(200, PASS_LIST.encode("ascii"), "text/plain; charset=us-ascii")
        else:
            self.send_error(404)


def main():
    mimetypes.add_type("image/webp", ".webp")
    mimetypes.add_type("image/bmp", ".bmp")
    # The certificates come first, so that the port answers only once they are whole.
    tls_context = make_certificates()
    server = ThreadingHTTPServer(("127.0.0.1", PORT), Handler)
    server.daemon_threads = True
    server.tls_context = tls_context
    print("stand-in listening on 127.0.0.1:%d (search limit %s)" % (PORT, SEARCH_LIMIT or "none"), flush=True)
    try:
        server.serve_forever()
    except KeyboardInterrupt:
        pass


if __name__ == "__main__":
    sys.exit(main())
