/*
 * Stands in for the Windows console functions of kernel32.dll that ZipLogs imports
 * (GetStdHandle, GetConsoleMode, SetConsoleMode), answering from the terminal's real state.
 * ZipLogs' App.config maps kernel32.dll to this library under Mono.
 */
#include <termios.h>
#include <unistd.h>

#define ENABLE_LINE_INPUT 0x0002
#define ENABLE_ECHO_INPUT 0x0004

/* STD_INPUT_HANDLE (-10), STD_OUTPUT_HANDLE (-11) and STD_ERROR_HANDLE (-12) become fds 0, 1 and 2. */
long GetStdHandle(int nStdHandle)
{
    return -10 - nStdHandle;
}

/* Fails when the handle is not a terminal, as Windows does for a handle that is not a console. */
int GetConsoleMode(long hConsoleHandle, int *lpMode)
{
    struct termios t;
    if (!isatty((int)hConsoleHandle) || tcgetattr((int)hConsoleHandle, &t) != 0)
        return 0;
    *lpMode = ((t.c_lflag & ICANON) ? ENABLE_LINE_INPUT : 0) | ((t.c_lflag & ECHO) ? ENABLE_ECHO_INPUT : 0);
    return 1;
}

/* Sets the echo and line-input flags; the Quick Edit bits have no terminal counterpart and change nothing. */
int SetConsoleMode(long hConsoleHandle, int ioMode)
{
    struct termios t;
    if (!isatty((int)hConsoleHandle) || tcgetattr((int)hConsoleHandle, &t) != 0)
        return 0;
    t.c_lflag = (ioMode & ENABLE_LINE_INPUT) ? (t.c_lflag | ICANON) : (t.c_lflag & ~ICANON);
    t.c_lflag = (ioMode & ENABLE_ECHO_INPUT) ? (t.c_lflag | ECHO) : (t.c_lflag & ~ECHO);
    return tcsetattr((int)hConsoleHandle, TCSANOW, &t) == 0;
}
