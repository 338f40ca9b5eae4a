#!/bin/bash
# Stand-in setup for stubs/Servers: makes a self-signed certificate for the names that the code calls,
# trusts it for Mono, gives it to HttpListener on port 443 and maps the names to this machine.
# Safe to run again.
set -e
NAMES="www.tradeportal.example testwww2.tradeportal.example testwww3.tradeportal.example api.errors.example"
DIR=~/.config/.mono/httplistener
mkdir -p $DIR
cd $DIR
if [ ! -f 443.pvk ]; then
  SAN=$(printf 'DNS:%s,' $NAMES)
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=tradeportal.example \
    -addext "subjectAltName=${SAN%,}" -keyout key.pem -out cert.pem 2>/dev/null
  openssl x509 -in cert.pem -outform DER -out 443.cer
  openssl rsa -in key.pem -outform PVK -pvk-none -out 443.pvk 2>/dev/null
fi
cert-sync --quiet --user cert.pem
for NAME in $NAMES; do
  grep -q " $NAME\$" /etc/hosts || echo "127.0.0.1 $NAME" >> /etc/hosts
done
