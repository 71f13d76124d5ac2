#!/usr/bin/env bash
# Para o que stubs/iniciar.sh subiu
estado=${STUBS_ESTADO:-/tmp/torteza-stubs}
for p in servidor azurite; do
    if [ -f "$estado/$p.pid" ]; then
        pid=$(cat "$estado/$p.pid")
        kill "$pid" 2> /dev/null
        # o Azurite fecha a porta no SIGTERM mas o node continua vivo
        for i in $(seq 20); do kill -0 "$pid" 2> /dev/null || break; sleep 0.1; done
        kill -9 "$pid" 2> /dev/null
    fi
    rm -f "$estado/$p.pid"
done
true
