# Sourced by start.sh and run-tests.sh: builds the native stand-ins in stubs/ and points the
# program's process at them.
stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
mkdir -p "$stubs/bin"
gcc -shared -fPIC -O2 -o "$stubs/bin/libptyioctl.so" "$stubs/serial/ptyioctl.c" -ldl
gcc -shared -fPIC -O2 -o "$stubs/bin/libuser32.so" "$stubs/user32/user32.c"
export LD_LIBRARY_PATH="$stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export LD_PRELOAD="$stubs/bin/libptyioctl.so${LD_PRELOAD:+:$LD_PRELOAD}"
export MONO_IOMAP=all
