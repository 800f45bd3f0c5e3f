#!/usr/bin/env bash
# Runs the example against the DCS stand-in, each in a network namespace of its own, a veth pair
# between them and the limited broadcast routed over it: SearchDCS broadcasts onto no other network.
# As root, after dotnet build: netns-run.sh [DcsServer.dll] [example.dll]. Exit 77: no namespaces here.
cd "$(dirname "$0")/../.."
server=${1:-stubs/DcsServer/bin/Debug/net10.0/DcsServer.dll}
example=${2:-001_JALSAVOUnityTcpClient/example/bin/Debug/net10.0/example.dll}
a=dcs$$a b=dcs$$b
ip netns add $a 2>/dev/null || exit 77
log=$(mktemp)
trap 'kill $pid; wait; ip netns del $a; ip netns del $b; rm $log' EXIT
ip netns add $b
ip link add $a type veth peer name $b
ip link set $a netns $a
ip link set $b netns $b
ip -n $a addr add 10.203.0.1/24 dev $a
ip -n $b addr add 10.203.0.2/24 dev $b
for n in $a $b; do ip -n $n link set $n up; ip -n $n link set lo up; ip -n $n route add 255.255.255.255 dev $n; done
ip netns exec $a dotnet "$server" 6000 > $log &
pid=$!
for i in $(seq 100); do grep -q listening $log && break; sleep 0.1; done
ip netns exec $b dotnet "$example" 10.203.0.1 6000
sed 's/^/DcsServer: /' $log
