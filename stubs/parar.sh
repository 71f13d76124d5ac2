#!/usr/bin/env bash
# Para o que stubs/iniciar.sh subiu
estado=${STUBS_ESTADO:-/tmp/torteza-stubs}
for p in servidor azurite; do
    [ -f "$estado/$p.pid" ] && kill "$(cat "$estado/$p.pid")" 2> /dev/null
    rm -f "$estado/$p.pid"
done
true
