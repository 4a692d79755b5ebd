#!/usr/bin/env python3
"""Stand-in for the user-center service (not the real service), for trying and testing QQGroup.exe
on this machine. Usage: server.py [port] [data folder]; by default 8731 (App.config's UserCenterUrl)
and data/ beside this file. It reads its data on every call, UTF-8 text, one tab-separated row a line:
  accounts.txt  user name, password, type (UserType_Test or UserType_Vip: every account is unpaid)
  groups.txt    group number, name, big kind, small kind (a group's table is its number / 1,000,000)
  members.txt   group number, QQ number, name, age, role (founder, admin or member)
Each call is GET /Action?name=value&...; the reply is text lines: the result, then a row a line."""
import os, sys, threading, time, uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlparse

PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8731
DATA = sys.argv[2] if len(sys.argv) > 2 else os.path.join(os.path.dirname(os.path.abspath(__file__)), 'data')
SESSION_LIFE = 120  # seconds with no call that end a session
PAGE = 2000         # groups a page
LIMIT = 10          # groups whose members an unpaid account may extract, in all
UNPAID = ('UserType_Test', 'UserType_Vip')
sessions = {}       # guid -> [user, time of the last call]
extracted = {}      # user -> the groups already extracted
keywords = {}       # guid -> the keywords searched
lock = threading.Lock()


def rows(name):
    with open(os.path.join(DATA, name), encoding='utf-8') as f:
        return [line.rstrip('\r\n').split('\t') for line in f if line.strip()]


def live(guid):
    s = sessions.get(guid)
    if s and time.time() - s[1] <= SESSION_LIFE:
        s[1] = time.time()
        return s[0]
    sessions.pop(guid, None)


def login(q, rwx):
    account = next((a for a in rows('accounts.txt') if a[0] == q.get('user')), None)
    if account is None or account[1] != q.get('pwd'):
        return ['UserName or Password Error' if rwx else 'UserName Error' if account is None else 'Password Error']
    if account[2] not in UNPAID:
        return ['Other Error_1']
    if any(user == account[0] and time.time() - last <= SESSION_LIFE for user, last in sessions.values()):
        return ['Repeat']
    guid = uuid.uuid4().hex
    sessions[guid] = [account[0], time.time()]
    return ['Success', guid + '\t' + account[2]]


def search(q, user):
    keywords.setdefault(q['guid'], []).append(q.get('keyword', ''))
    return ['Success']


def get_group(q, user):
    words = q.get('keyword', '').split()
    big, small = int(q.get('bigkind', -1)), int(q.get('smallkind', -1))
    found = sorted((g for g in rows('groups.txt') if int(g[0]) // 1000000 == int(q['table'])
                    and any(w in g[1] for w in words) and big in (-1, int(g[2])) and small in (-1, int(g[3]))),
                   key=lambda g: int(g[0]))
    page = int(q.get('page', 1))
    return ['Success'] + [g[0] + '\t' + g[1] for g in found[(page - 1) * PAGE:page * PAGE]]


def get_qq(q, user):
    done, reply, allowed = extracted.setdefault(user, set()), 'Success', set()
    for g in filter(None, q.get('groups', '').split(',')):
        if g in done or len(done) < LIMIT:
            done.add(g)
            allowed.add(g)
        else:
            reply = 'SoMore'
    start, end = int(q.get('startage', 0)), int(q.get('endage', 0))
    roles = [r for r, k in (('founder', 'founder'), ('admin', 'admin'), ('member', 'member')) if q.get(k) == 'True']
    members = [m for m in rows('members.txt') if m[0] in allowed and (q.get('all') == 'True' or (
        (not start or int(m[3]) >= start) and (not end or int(m[3]) <= end) and m[4] in roles))]
    return [reply] + [m[1] + '\t' + m[2] for m in members]


CALLS = {'Search': search, 'GetGroup': get_group, 'GetQQ': get_qq}


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlparse(self.path)
        q = {k: v[0] for k, v in parse_qs(url.query, keep_blank_values=True).items()}
        action = url.path.strip('/')
        with lock:
            try:
                if action in ('Login', 'Login_RWX'):
                    lines = login(q, action == 'Login_RWX')
                elif action == 'Out':
                    sessions.pop(q.get('guid'), None)
                    lines = ['Success']
                elif action in CALLS:
                    user = live(q.get('guid'))
                    lines = CALLS[action](q, user) if user else ['Session Error']
                else:
                    return self.send_error(404)
            except OSError:
                lines = ['Database connect error']
        body = ('\n'.join(lines) + '\n').encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    ThreadingHTTPServer(('127.0.0.1', PORT), Handler).serve_forever()
