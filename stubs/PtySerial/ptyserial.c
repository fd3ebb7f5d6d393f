/*
 * Stand-in (DESIGN.md, "Stand-ins"): lets Mono's SerialPort open the simulator's pseudo-terminal.
 * Mono sets DTR and RTS when it opens a port (SerialPortStream's constructor, SetSignal), through
 * the modem-line ioctls, which a pseudo-terminal does not have: they fail with ENOTTY and so does
 * the open ("Inappropriate ioctl for device"). Loaded with LD_PRELOAD, this answers those ioctls
 * where they fail with ENOTTY as a port whose lines are all off and which takes any setting (a
 * speed that is no standard rate goes through TIOCGSERIAL/TIOCSSERIAL: a 115200 base), and
 * leaves every other ioctl as it is.
 * Build: gcc -shared -fPIC -o libptyserial.so ptyserial.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <linux/serial.h>
#include <stdarg.h>
#include <string.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real)(int, unsigned long, ...);
	va_list args;
	void *arg;
	int result;

	va_start(args, request);
	arg = va_arg(args, void *);
	va_end(args);
	if (!real)
	{
		real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	}
	result = real(fd, request, arg);
	if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC
		|| request == TIOCGSERIAL || request == TIOCSSERIAL))
	{
		if (request == TIOCMGET)
		{
			*(int *)arg = 0;
		}
		if (request == TIOCGSERIAL)
		{
			memset(arg, 0, sizeof(struct serial_struct));
			((struct serial_struct *)arg)->baud_base = 115200;
		}
		result = 0;
	}
	return result;
}
