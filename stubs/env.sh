# Sourced by start.sh and run-tests.sh: builds the native stand-ins in stubs/ and points the
# program's process at them.
stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
mkdir -p "$stubs/bin"
gcc -shared -fPIC -O2 -o "$stubs/bin/libptyioctl.so" "$stubs/serial/ptyioctl.c" -ldl
export LD_PRELOAD="$stubs/bin/libptyioctl.so${LD_PRELOAD:+:$LD_PRELOAD}"
export MONO_IOMAP=all
