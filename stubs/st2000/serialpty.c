/* serialpty.c: part of the ST2000 device stand-in (stubs/st2000), not of the product.
 *
 * An LD_PRELOAD shim that lets Mono's SerialPort open a pseudo-terminal (the one device.py
 * links to) with Clock.SerialAdd's settings. A pseudo-terminal has no modem lines and no
 * parity bit: the modem-line ioctls (TIOCMGET, TIOCMSET, TIOCMBIS, TIOCMBIC) fail with ENOTTY,
 * and tcsetattr with PARENB set (Parity.Even) fails with EINVAL where the kernel dropped the bit
 * and nothing else changed (glibc checks; so opening the port a second time fails). Only where
 * the real call fails so does the shim answer as a serial driver would: modem lines DSR, CTS and
 * CD up, settings taken (the parity bit itself can't be kept). Everything else goes through unchanged.
 *
 * Build: gcc -shared -fPIC -o serialpty.so serialpty.c -ldl
 * Use:   LD_PRELOAD=/absolute/path/serialpty.so mono program.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && isatty(fd)) {
        switch (request) {
        case TIOCMGET:
            *(int *)arg = TIOCM_DSR | TIOCM_CTS | TIOCM_CD;
            return 0;
        case TIOCMSET:
        case TIOCMBIS:
        case TIOCMBIC:
            return 0;
        }
        errno = ENOTTY;
    }
    return result;
}

int tcsetattr(int fd, int actions, const struct termios *settings)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    struct termios without_parity;
    int result;

    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    result = real_tcsetattr(fd, actions, settings);
    if (result == -1 && errno == EINVAL && (settings->c_cflag & PARENB)) {
        without_parity = *settings;
        without_parity.c_cflag &= ~(PARENB | PARODD);
        if (real_tcsetattr(fd, actions, &without_parity) == 0)
            return 0;
        errno = EINVAL;
    }
    return result;
}
