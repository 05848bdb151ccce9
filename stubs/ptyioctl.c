/*
 * Stand-in for the VX-80's serial line (LD_PRELOAD library): a pseudo-terminal has no modem
 * lines, so Mono's SerialPort.Open() fails there on TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC with
 * ENOTTY. Where the real ioctl fails so for one of those four requests, this reports success
 * (TIOCMGET: DTR, RTS, CTS, DSR and CD set). Every other call goes to the real ioctl.
 * Build: gcc -shared -fPIC -o ptyioctl.so ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
	static int (*real_ioctl)(int, unsigned long, ...);
	va_list ap;
	void *arg;
	int ret;

	va_start(ap, request);
	arg = va_arg(ap, void *);
	va_end(ap);
	if (real_ioctl == NULL)
		real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
	ret = real_ioctl(fd, request, arg);
	if (ret == -1 && errno == ENOTTY
		&& (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
		if (request == TIOCMGET)
			*(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
		return 0;
	}
	return ret;
}
