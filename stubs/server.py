#!/usr/bin/env python3
# Stand-in for the hosts WallChanger talks to, which can't be had here: Panoramio's API
# (www.panoramio.com/map/get_panoramas.php) and its photo files, and the program's website
# (www.worlddisplay.example/wp-content/). The program reaches it as its HTTP proxy (http_proxy).
# Photos come from catalogue.csv beside this file; each photo file is a BMP made from its id.
import argparse, csv, json, os, struct
from http.server import HTTPServer, BaseHTTPRequestHandler
from urllib.parse import urlsplit, parse_qs

PHOTOS_HOST = 'mw2.google.com'

def load_catalogue(path):
    with open(path, newline='') as f:
        return list(csv.DictReader(f))

def panoramas(catalogue, query):
    minx, miny, maxx, maxy = (float(query[k][0]) for k in ('minx', 'miny', 'maxx', 'maxy'))
    first, last = int(query.get('from', ['0'])[0]), int(query.get('to', ['20'])[0])
    inside = [p for p in catalogue if minx <= float(p['longitude']) <= maxx and miny <= float(p['latitude']) <= maxy]
    photos = [{
        'photo_id': int(p['photo_id']),
        'photo_title': p['photo_title'],
        'photo_url': 'http://www.panoramio.com/photo/%s' % p['photo_id'],
        'photo_file_url': 'http://%s/mw-panoramio/photos/medium/%s.jpg' % (PHOTOS_HOST, p['photo_id']),
        'longitude': float(p['longitude']),
        'latitude': float(p['latitude']),
        'width': 500,
        'height': 375,
        'upload_date': p['upload_date'],
        'owner_id': int(p['owner_id']),
        'owner_name': p['owner_name'],
        'owner_url': 'http://www.panoramio.com/user/%s' % p['owner_id'],
    } for p in inside[first:last]]
    answer = {
        'count': len(inside),
        'has_more': last < len(inside),
        'map_location': {'lat': round((miny + maxy) / 2, 6), 'lon': round((minx + maxx) / 2, 6), 'panoramio_zoom': 17},
        'photos': photos,
    }
    return json.dumps(answer, separators=(',', ':'))

def photo_bmp(photo_id, width=160, height=120):
    color = bytes(((photo_id * 37) % 256, (photo_id * 91) % 256, (photo_id * 53) % 256))
    rows = b''.join((color * width) for _ in range(height))
    header = struct.pack('<IiiHHIIiiII', 40, width, height, 1, 24, 0, len(rows), 2835, 2835, 0, 0)
    return b'BM' + struct.pack('<IHHI', 14 + len(header) + len(rows), 0, 0, 14 + len(header)) + header + rows

class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        host = (url.netloc or self.headers.get('Host', '')).split(':')[0].lower()
        path, query = url.path, parse_qs(url.query)
        settings = self.server.settings
        if host == 'www.panoramio.com' and path == '/map/get_panoramas.php':
            return self.answer(200, 'application/json', panoramas(settings.catalogue, query).encode())
        if host == PHOTOS_HOST and path.startswith('/mw-panoramio/photos/') and path.endswith('.jpg'):
            return self.answer(200, 'image/bmp', photo_bmp(int(os.path.basename(path)[:-4])))
        if host == 'www.worlddisplay.example':
            if path == '/wp-content/gmaps.html':
                return self.answer(200, 'text/html', ('<html><head><title>World Display map</title></head><body>%s</body></html>' % settings.bounds).encode())
            if path == '/wp-content/worlddisplaycurrentver.txt':
                return self.answer(200, 'text/plain', settings.version.encode())
            if path == '/wp-content/worlddisplaydonate.html':
                return self.answer(200, 'text/html', b'<html><body>Thank you for supporting World Display!</body></html>')
        self.answer(404, 'text/plain', b'not found')

    def answer(self, status, kind, body):
        self.send_response(status)
        self.send_header('Content-Type', kind)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

def main():
    here = os.path.dirname(os.path.abspath(__file__))
    parser = argparse.ArgumentParser()
    parser.add_argument('--port', type=int, default=8089)
    parser.add_argument('--version', default='1.0.0', help='latest version on the website, X.Y.Z')
    parser.add_argument('--bounds', default='((48.85, 2.28), (48.87, 2.3))', help='map bounds that gmaps.html shows')
    parser.add_argument('--catalogue', default=os.path.join(here, 'catalogue.csv'))
    settings = parser.parse_args()
    settings.catalogue = load_catalogue(settings.catalogue)
    server = HTTPServer(('127.0.0.1', settings.port), Handler)
    server.settings = settings
    print('stand-in server on 127.0.0.1:%d' % server.server_port, flush=True)
    server.serve_forever()

if __name__ == '__main__':
    main()
