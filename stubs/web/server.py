#!/usr/bin/env python3
"""Stand-in for the web servers MyPlayer talks to: the update server (player.example), the image
search and radio stations. It is an HTTP proxy on 127.0.0.1 that answers every request itself,
whatever the host; the program reaches it through the http_proxy setting. What it sends comes from
its arguments and files:
  /version.txt        the version given with --version
  /update.gz          the gzip of the file given with --update
  /images?...&q=...   a page linking, as "imgres?imgurl=URL.jpg&", the .jpg files of --images whose
                      names hold the words after "filetype:jpg"
  /NAME.jpg           that file of --images
  any other path      with --radio, a station: 200 with the --station name as icy-name and the
                      mp3 file's bytes in a loop at --kbps, until the client goes away
"""
import argparse, gzip, os, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs, quote, unquote

args = None


class Handler(BaseHTTPRequestHandler):
    protocol_version = 'HTTP/1.0'

    def send(self, body, kind):
        self.send_response(200)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def do_GET(self):
        url = urlsplit(self.path)
        path = unquote(url.path)
        if path == '/version.txt' and args.version:
            self.send(args.version.encode(), 'text/plain')
        elif path == '/update.gz' and args.update:
            with open(args.update, 'rb') as f:
                self.send(gzip.compress(f.read()), 'application/gzip')
        elif path == '/images' and args.images:
            query = parse_qs(url.query).get('q', [''])[0]
            words = [w.lower() for w in query.replace('filetype:jpg', ' ').split()]
            links = ''
            for name in sorted(os.listdir(args.images)):
                if name.lower().endswith('.jpg') and all(w in name.lower() for w in words):
                    links += '<a href="/imgres?imgurl=http://%s/%s&x=1">%s</a>\n' % (url.netloc, quote(name), name)
            self.send(('<html><body>\n%s</body></html>\n' % links).encode(), 'text/html')
        elif path.lower().endswith('.jpg') and args.images and os.path.isfile(os.path.join(args.images, os.path.basename(path))):
            with open(os.path.join(args.images, os.path.basename(path)), 'rb') as f:
                self.send(f.read(), 'image/jpeg')
        elif args.radio:
            self.stream()
        else:
            self.send_error(404)

    def stream(self):
        with open(args.radio, 'rb') as f:
            data = f.read()
        self.send_response(200)
        self.send_header('Content-Type', 'audio/mpeg')
        self.send_header('icy-name', args.station)
        self.end_headers()
        chunk = args.kbps * 1000 // 8 // 4
        try:
            while True:
                for i in range(0, len(data), chunk):
                    self.wfile.write(data[i:i + chunk])
                    time.sleep(0.25)
        except (BrokenPipeError, ConnectionResetError):
            pass

    def log_message(self, format, *a):
        sys.stderr.write('web: %s\n' % (format % a))


def main():
    global args
    p = argparse.ArgumentParser(description='Stand-in web servers for MyPlayer (an HTTP proxy on 127.0.0.1).')
    p.add_argument('--port', type=int, default=8080)
    p.add_argument('--version', help='the version that version.txt gives')
    p.add_argument('--update', help='the file that update.gz holds, gzipped')
    p.add_argument('--images', help='folder of .jpg files for the image search')
    p.add_argument('--radio', help='mp3 file a station sends in a loop')
    p.add_argument('--station', default='', help='the station name sent as icy-name')
    p.add_argument('--kbps', type=int, default=128, help='bit rate the station sends at')
    args = p.parse_args()
    ThreadingHTTPServer(('127.0.0.1', args.port), Handler).serve_forever()


if __name__ == '__main__':
    main()
