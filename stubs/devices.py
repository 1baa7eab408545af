#!/usr/bin/env python3
"""Stand-in for the DalviLia devices and the vendor's remote server (neither can be had here).

Speaks their text protocol (shared/DESIGN.md); run it inside stubs/netns.sh:
  python3 stubs/devices.py [--device SPEC]... [--upgrade-pw PW]
                           [--server USER:PASSWORD [--remote SPEC]...] [--company NAME]
SPEC is key=value,... with keys type, mac, ip, mask, gw, id, hw, sw, pcode, serial, pw,
pwen (0/1), vendor, srv, srvport (GETSERVER). Missing keys: see DEFAULTS; the N-th spec
(devices, then remotes) gets mac 00:1A:2B:00:00:NN, ip 127.0.0.(N+1), serial SN00000N,
gw = ip with last byte 1.
- UDP 0.0.0.0:10000: every --device answers DISCOVERY to the sender (by broadcast to port
  10000 when the sender uses port 10000 itself, as a unicast might reach this socket).
- TCP (ip, 10000) per --device when that address can be bound. SETNETWORK and RESETDEFAULT
  move the listener to the new address; when that cannot be bound there is no listener.
  Open connections stay open; REBOOT closes its own.
- --server: remote server on TCP 127.0.0.1:1978; --remote devices are reached only there.
- Password validity lasts one connection (per device on a server connection).
- RESETDEFAULT restores every start value, hw and sw too.
Runs until SIGTERM/SIGINT; prints one line per listener to stderr.
"""
import argparse
import ipaddress
import re
import signal
import socket
import sys
import threading

PORT, SERVER_PORT = 10000, 1978
DEFAULTS = dict(type='HEADEND', mask='255.255.255.0', id='www.service-one.example',
                hw='1.01', sw='1.00', pcode='1.00', pw='1234', pwen='0', vendor='0',
                srv='cloud.service-one.example', srvport='1978')
KEYS = set(DEFAULTS) | {'mac', 'ip', 'gw', 'serial'}
DISCOVERY_FIELDS = 'type', 'mac', 'ip', 'mask', 'gw', 'id', 'hw', 'sw', 'serial'
INPUTS, CAMS, OUTPUTS = ['1', '1', '2', '2', '3', '0', '0', '0'], ['1', '0'], ['1', '2']
SERVER_SERIAL, SERVER_VERSION, SERVER_NAME = 'SRV000001', '1.00', 'Stand-in server'


def log(text):
    print(text, file=sys.stderr, flush=True)


def ver(text):
    """'1.02' -> (1, 2)"""
    major, _, minor = text.partition('.')
    return int(major), int(minor or 0)


def ok(fields=()):
    return 'OK ' + ', '.join(fields) if fields else 'OK'


def parse_spec(text, n):
    d = dict(DEFAULTS, mac='00:1A:2B:00:00:%02X' % n, ip='127.0.0.%d' % (n + 1),
             serial='SN%06d' % n)
    for item in filter(None, text.split(',')):
        key, _, value = item.partition('=')
        if key.strip() not in KEYS:
            sys.exit('unknown key %r in %r' % (key, text))
        d[key.strip()] = value.strip()
    d.setdefault('gw', d['ip'].rsplit('.', 1)[0] + '.1')
    try:
        for k in 'ip', 'mask', 'gw':
            ipaddress.IPv4Address(d[k])
        for k in 'hw', 'sw', 'pcode':
            ver(d[k])
        if d['pwen'] not in ('0', '1') or 'ERROR' in text:
            raise ValueError('pwen must be 0 or 1, no value may hold ERROR')
    except ValueError as e:
        sys.exit('bad spec %r: %s' % (text, e))
    return d


def start_listener(addr, new_handler, label):
    """Listen on addr (OSError when it cannot be bound) and serve it in a thread."""
    s = socket.socket()
    s.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    try:
        s.bind(addr)
        s.listen(8)
    except OSError:
        s.close()
        raise
    log('%s: TCP %s:%d' % ((label,) + addr))
    threading.Thread(target=serve, args=(s, new_handler), daemon=True).start()
    return s


def serve(lsock, new_handler):
    while True:
        try:
            conn, _ = lsock.accept()
        except OSError:                       # listener closed or moved
            return
        threading.Thread(target=talk, args=(conn, new_handler()), daemon=True).start()


def talk(conn, handle):
    """Answer each line of one connection; handle(line, sess) may set sess['close']."""
    sess = {}
    try:
        with conn, conn.makefile('rb') as f:
            for raw in f:
                answer = handle(raw.decode('latin-1').rstrip('\r\n'), sess)
                conn.sendall((answer + '\r\n').encode('latin-1'))
                if sess.pop('close', False):
                    conn.shutdown(socket.SHUT_RDWR)
                    break
    except OSError:
        pass


class Device:
    def __init__(self, spec, upgrade_pw, local):
        self.start, self.upgrade_pw, self.local = spec, upgrade_pw, local
        self.lock = threading.RLock()
        self.lsock = None
        self.reset()

    def reset(self):
        self.v = dict(self.start)
        # t transfer status, w write status, wp write %, last: last update,
        # fresh: a block came since the last status call
        self.up = dict(t=0, w=0, wp=0, last=0, length=0, data=None, fresh=False)
        if self.local:
            self.listen()

    def listen(self):
        """Put the TCP listener on the current ip; none when that cannot be bound."""
        ip, name = self.v['ip'], 'device ' + self.v['serial']
        if self.lsock:
            if self.lsock.getsockname()[0] == ip:
                return
            self.lsock.shutdown(socket.SHUT_RDWR)   # wakes its accept() thread
            self.lsock.close()
            self.lsock = None
        try:
            self.lsock = start_listener((ip, PORT), lambda: self.handle, name)
        except OSError as e:
            log('%s: no TCP on %s:%d (%s)' % (name, ip, PORT, e.strerror))

    def discovery(self):
        with self.lock:
            return ', '.join(self.v[k] for k in DISCOVERY_FIELDS)

    def handle(self, line, sess):
        name, _, rest = line.partition(' ')
        command = getattr(self, 'cmd_' + name, None) if name.isalpha() else None
        if not command or 'ERROR' in rest:    # nothing stored may bring ERROR into an answer
            return 'ERROR'
        with self.lock:
            try:
                fields = command(rest.split(', ') if rest else [], sess)
            except (ValueError, IndexError):
                fields = None
        return 'ERROR' if fields is None else ok(fields)

    def check_pw(self, p):
        if p[:1] != [self.upgrade_pw]:
            raise ValueError('wrong password')

    def cmd_GETVERSION(self, p, sess):
        return ([self.v[k] for k in ('id', 'hw', 'sw', 'pcode', 'serial')]
                + INPUTS + CAMS + OUTPUTS + [self.v['vendor']])

    def cmd_GETPASSWORDSTATUS(self, p, sess):
        valid = sess.get('valid') or self.v['pwen'] == '0'
        return [self.v['pwen'], '1' if valid else '0']

    def cmd_VERIFYPASSWORD(self, p, sess):
        if ', '.join(p) != self.v['pw']:
            return None
        sess['valid'] = True
        return []

    def cmd_GETNETWORK(self, p, sess):
        return [self.v[k] for k in ('mac', 'ip', 'mask', 'gw')]

    def cmd_SETNETWORK(self, p, sess):
        ip, mask, gw = (str(ipaddress.IPv4Address(x)) for x in p)
        self.v.update(ip=ip, mask=mask, gw=gw)
        if self.local:
            self.listen()
        return []

    def cmd_GETSERVER(self, p, sess):
        return [self.v['srv'], self.v['srvport']]

    def cmd_SETSERVER(self, p, sess):
        address, port = p
        if not address or not 0 < int(port) < 65536:
            return None
        self.v.update(srv=address, srvport=str(int(port)))
        return []

    def cmd_REBOOT(self, p, sess):
        sess['valid'], sess['close'] = False, True
        self.up.update(t=0, w=0, wp=0, length=0, data=None)
        return []

    def cmd_RESETDEFAULT(self, p, sess):
        if p not in ([], ['bravano']):
            return None
        self.reset()
        return []

    def cmd_UPGRADESTART(self, p, sess):
        self.check_pw(p)
        if int(p[1]) < 0:
            return None
        self.up.update(t=1, w=0, wp=0, length=int(p[1]), data=bytearray(), fresh=True)
        return []

    def cmd_UPGRADEWRITEBLOCK(self, p, sess):
        self.check_pw(p)
        if self.up['t'] != 1 or len(p) != 2:
            return None
        self.up['data'] += bytes.fromhex(p[1])
        self.up['fresh'] = True
        return []

    def cmd_UPGRADESTATUS(self, p, sess):
        self.check_pw(p)
        self.progress()
        u = self.up
        got = len(u['data'] or b'')
        perc = min(100, got * 100 // u['length']) if u['length'] else (100 if u['t'] else 0)
        return [str(x) for x in (u['t'], perc, u['w'], u['wp'], u['last'])]

    def progress(self):
        """Advance the upgrade by one step per status call."""
        u = self.up
        if u['t'] == 1:                       # receiving
            got = len(u['data'])
            if got < u['length'] and u['fresh']:
                u['fresh'] = False            # blocks still coming; ends at a status without any
            elif got != u['length']:
                u.update(t=3, w=4, wp=0, last=3)
            else:
                u.update(t=2, w=1, wp=0)      # flashing: checking
        elif u['t'] == 2:
            if u['w'] == 1 and not self.image_versions():
                u.update(t=3, w=4, last=3)
            elif u['wp'] < 100:
                u.update(w=2, wp=u['wp'] + 25)
            else:
                self.v['hw'], self.v['sw'] = self.image_versions()
                u.update(t=3, w=3, last=1)

    def image_versions(self):
        """(hw, sw) from the image's leading P....H....S.... key, if it fits this device."""
        m = re.match(rb'P(\d{4})H(\d{4})S(\d{4})', self.up['data'])
        if not m:
            return None
        pcode, hw, sw = ('%d.%02d' % (int(g[:2]), int(g[2:])) for g in m.groups())
        return (hw, sw) if ver(pcode) == ver(self.v['pcode']) else None


class ServerConnection:
    """One connection to the remote server stand-in."""

    def __init__(self, user, password, remotes, company):
        self.login, self.remotes, self.company = ['MANAGER', user, password], remotes, company
        self.logged, self.dev, self.sessions = False, None, {}

    def __call__(self, line, conn_sess):
        if line.startswith('BRIDGE '):
            line = line[len('BRIDGE '):]
        name, _, rest = line.partition(' ')
        if name == '#LOGIN':
            self.logged = rest.split(', ') == self.login
            return ok() if self.logged else 'ERROR'
        if not self.logged:
            return 'ERROR'
        if name == '#GETVERSION':
            return ok([self.company, SERVER_SERIAL, SERVER_VERSION, SERVER_NAME])
        if name == '#LISTDEVICE':
            return ok([str(len(self.remotes))] + list(self.remotes))
        if name == '#SELECTDEVICE':
            self.dev = self.remotes.get(rest, self.dev)
            return ok() if rest in self.remotes else 'ERROR'
        if self.dev is None:
            return 'ERROR'
        v = self.dev.v
        if name == '*GETVERSION':
            return ok([self.company, v['serial'], v['sw'], v['id']])
        # device sessions are kept here, so a REBOOT does not close the server link
        return self.dev.handle(line, self.sessions.setdefault(v['serial'], {}))


def main():
    ap = argparse.ArgumentParser(description='Stand-in devices and remote server.')
    ap.add_argument('--device', action='append', default=[], metavar='SPEC')
    ap.add_argument('--remote', action='append', default=[], metavar='SPEC')
    ap.add_argument('--upgrade-pw', default='<DEFAULT_PASSWORD>', metavar='PW')
    ap.add_argument('--server', metavar='USER:PASSWORD')
    ap.add_argument('--company', default='GD Service')
    a = ap.parse_args()
    if a.remote and not a.server:
        ap.error('--remote needs --server')
    for sig in signal.SIGTERM, signal.SIGINT:    # SIGINT too when started with it ignored
        signal.signal(sig, lambda *_: sys.exit(0))

    udp = socket.socket(socket.AF_INET, socket.SOCK_DGRAM)
    udp.setsockopt(socket.SOL_SOCKET, socket.SO_REUSEADDR, 1)
    udp.setsockopt(socket.SOL_SOCKET, socket.SO_BROADCAST, 1)
    udp.bind(('0.0.0.0', PORT))
    log('UDP 0.0.0.0:%d: discovery for %d device(s)' % (PORT, len(a.device)))

    devices = [Device(parse_spec(s, n), a.upgrade_pw, True)
               for n, s in enumerate(a.device, 1)]
    remotes = {}
    for n, s in enumerate(a.remote, len(devices) + 1):
        d = Device(parse_spec(s, n), a.upgrade_pw, False)
        remotes[d.start['serial']] = d
    if a.server:
        user, _, password = a.server.partition(':')
        start_listener(('127.0.0.1', SERVER_PORT),
                       lambda: ServerConnection(user, password, remotes, a.company),
                       'server for %d remote device(s)' % len(remotes))

    while True:
        data, sender = udp.recvfrom(4096)
        if b'DISCOVERY' in data:
            to = ('255.255.255.255', PORT) if sender[1] == PORT else sender
            for d in devices:
                udp.sendto(d.discovery().encode('latin-1'), to)


if __name__ == '__main__':
    main()
