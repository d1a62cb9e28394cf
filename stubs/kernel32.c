/*
 * Stand-in for Windows' kernel32.dll, which these machines lack: only AllocConsole, the one
 * call DebugConsole makes. Mono finds it through EvdaRo.SharpPlus.dll.config (a dllmap).
 * The process keeps the terminal it was started from, so this answers as Windows does for a
 * process that already has a console: FALSE, with ERROR_ACCESS_DENIED as the last error.
 */
#include <errno.h>

int AllocConsole(void)
{
    errno = 5; /* ERROR_ACCESS_DENIED */
    return 0;
}
