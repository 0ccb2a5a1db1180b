#!/usr/bin/env bash
# Makes the API stand-in's TLS certificate (127.0.0.1 and localhost) in cert/ when it is missing,
# and has this machine trust it (the app forces https). Needs root for the trust store.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p cert
if [ ! -f cert/cloudapi.crt ] || [ ! -f cert/cloudapi.key ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -sha256 \
    -keyout cert/cloudapi.key -out cert/cloudapi.crt -subj "/CN=CloudApi stand-in" \
    -addext "subjectAltName=IP:127.0.0.1,DNS:localhost" \
    -addext "basicConstraints=critical,CA:TRUE" \
    -addext "keyUsage=critical,digitalSignature,keyEncipherment,keyCertSign" \
    -addext "extendedKeyUsage=serverAuth" 2>/dev/null
fi
if ! cmp -s cert/cloudapi.crt /usr/local/share/ca-certificates/cloudapi-standin.crt; then
  cp cert/cloudapi.crt /usr/local/share/ca-certificates/cloudapi-standin.crt
  update-ca-certificates >/dev/null
fi
