#!/bin/sh
# Builds TAHMNZ_SA6_Help_03.chm from this folder with chmcmd 3.2.2 (Debian fp-utils); run as root.
# chmcmd writes each [ALIAS] target as the absolute path of its source file, so it runs in a chroot
# whose root holds only this folder's sources (with chmcmd, the libc, loader and libpthread it links):
# the map then gives /index.htm and the file holds no path of the build machine.
set -e
cd "$(dirname "$0")"
root=$(mktemp -d)
cp TAHMNZ_SA6_Help_03.hhp index.htm "$root/"
exe=$(readlink -f "$(command -v chmcmd)")
for f in "$exe" $(ldd "$exe" | grep -o '/[^ ]*') $(ldconfig -p | grep -o '/[^ ]*/libpthread\.so\.0$' | head -n 1); do
  mkdir -p "$root$(dirname "$f")"
  cp -L "$f" "$root$f"
done
chroot "$root" "$exe" /TAHMNZ_SA6_Help_03.hhp
cp "$root/TAHMNZ_SA6_Help_03.chm" .
rm -rf "$root"
