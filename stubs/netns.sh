#!/bin/bash
# Usage (as root): bash stubs/netns.sh COMMAND [ARGS...]
# Runs COMMAND inside a private network namespace set up as shared/DESIGN.md says:
# lo up with 255.255.255.255 routed to it (discovery broadcasts stay inside), a veth pair
# v0/v1 with 10.99.0.1/24 on v0 and the default route, cloud.service-one.example -> 127.0.0.1,
# and 10.99.0.128/25 held locally (10.99.0.9 is unheld: pings to it time out).
# The namespace name is passed as DALVILIA_NS. The namespace and /etc/netns/NAME are removed
# on exit; the exit code is COMMAND's.
set -u
if [ $# -eq 0 ]; then echo "usage: bash $0 COMMAND [ARGS...]" >&2; exit 2; fi
if [ "$(id -u)" != 0 ]; then echo "$0: needs root" >&2; exit 2; fi

NS=dalvilia$$
cleanup() {
    ip netns del "$NS"
    rm -rf "/etc/netns/$NS"
}
trap 'exit 130' INT
trap 'exit 143' TERM

ip netns add "$NS" || exit 1
trap cleanup EXIT
inside() { ip netns exec "$NS" "$@" || exit 1; }
inside ip link set lo up
inside ip route add 255.255.255.255 dev lo src 127.0.0.1
inside ip route add local 10.99.0.128/25 dev lo
inside ip link add v0 type veth peer name v1
inside ip link set v0 up
inside ip link set v1 up
inside ip addr add 10.99.0.1/24 dev v0
inside ip route add default dev v0
mkdir -p "/etc/netns/$NS" || exit 1
echo "127.0.0.1 cloud.service-one.example" > "/etc/netns/$NS/hosts" || exit 1

export DALVILIA_NS=$NS
ip netns exec "$NS" "$@"
exit $?
