# Sourced by start.sh and run-tests.sh: builds the native stand-ins in stubs/ and points the
# program's process at them: the serial cable's ioctl, user32 and the CAN driver, and the registry
# folder that marks the CAN driver as installed.
stubs="$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)"
mkdir -p "$stubs/bin"
gcc -shared -fPIC -O2 -o "$stubs/bin/libptyioctl.so" "$stubs/serial/ptyioctl.c" -ldl
gcc -shared -fPIC -O2 -o "$stubs/bin/libuser32.so" "$stubs/user32/user32.c"
gcc -shared -fPIC -O2 -o "$stubs/bin/libcanapi2.so" "$stubs/can/canapi2.c" -lpthread
export MONO_REGISTRY_PATH="$stubs/registry"
export LD_LIBRARY_PATH="$stubs/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
export LD_PRELOAD="$stubs/bin/libptyioctl.so${LD_PRELOAD:+:$LD_PRELOAD}"
export MONO_IOMAP=all
