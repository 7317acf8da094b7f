#!/usr/bin/env bash
# Installs what building, running and testing Program needs on a fresh Debian machine (run as root).
# Idempotent: safe to run again. Starts cupsd and makes a CUPS PDF queue the default printer
# (the PDF queue stands in for the label printer of 005_IMQRCodeEx).
set -e
export DEBIAN_FRONTEND=noninteractive
PACKAGES="mono-devel libmono-i18n-west4.0-cil xvfb xauth libgdiplus cups cups-client cups-bsd printer-driver-cups-pdf poppler-utils cmake gcc libsqlite3-dev locales"
missing=""
for p in $PACKAGES; do
    dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
    apt-get update -qq
    apt-get install -y -qq --no-install-recommends $missing
fi
# dd/MM dates for the DBF examples (LANG=fr_BE.UTF-8)
if ! locale -a 2>/dev/null | grep -qi '^fr_BE.utf8$'; then
    sed -i 's/^# *fr_BE.UTF-8 UTF-8/fr_BE.UTF-8 UTF-8/' /etc/locale.gen
    locale-gen >/dev/null
fi
# The printer: a CUPS PDF queue, default destination
if ! pgrep -x cupsd >/dev/null; then
    /usr/sbin/cupsd
    for i in $(seq 1 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
fi
if ! lpstat -p PDF >/dev/null 2>&1; then
    lpadmin -p PDF -v cups-pdf:/ -E -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd
fi
lpadmin -d PDF
