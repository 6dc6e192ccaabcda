# Stand-in for the serial cable (see README); sourced by start.sh and test.sh.
# A pair of pseudo-terminals made by socat: the program's end is /dev/ttyUSB0, where
# Mono's port list finds it, the boot loader's end is /tmp/loader-tty. MODEMLINES is
# the library to preload into whatever opens either end as a serial port.
gcc -shared -fPIC -o stubs/modemlines.so stubs/modemlines.c -ldl
MODEMLINES="$PWD/stubs/modemlines.so"
socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link=/tmp/loader-tty &
trap 'kill $(jobs -p) 2>/dev/null; wait' EXIT
while [ ! -e /dev/ttyUSB0 ] || [ ! -e /tmp/loader-tty ]; do sleep 0.1; done
