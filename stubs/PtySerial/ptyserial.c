/*
 * Stand-in for a serial port's modem lines (DESIGN.md, "Stand-ins"; README). Not part of the
 * program. These machines have no serial ports; the simulator serves a pseudo-terminal instead,
 * and Mono's SerialPort.Open sets DTR and RTS with TIOCMGET/TIOCMSET (and a speed that is no
 * standard rate with TIOCGSERIAL/TIOCSSERIAL), which a pseudo-terminal refuses (ENOTTY), so Open
 * throws. Preloaded into mono, this lets those requests succeed on a pseudo-terminal (no lines
 * set, none read, a divisor of a 115200 base); every other ioctl is unchanged.
 * Build: gcc -shared -fPIC -o /tmp/ptyserial.so stubs/PtySerial/ptyserial.c -ldl
 * Use:   LD_PRELOAD=/tmp/ptyserial.so mono ...
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <linux/serial.h>
#include <string.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list args;
	va_start(args, request);
	void *arg = va_arg(args, void *);
	va_end(args);
	if (!real)
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	int result = real(fd, request, arg);
	if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC
		|| request == TIOCGSERIAL || request == TIOCSSERIAL)) {
		if (request == TIOCMGET)
			*(int *)arg = 0;
		if (request == TIOCGSERIAL) {
			memset(arg, 0, sizeof(struct serial_struct));
			((struct serial_struct *)arg)->baud_base = 115200;
		}
		return 0;
	}
	return result;
}
