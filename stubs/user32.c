/* Stand-in for Windows' user32: the two calls that GameController makes; it prints what it is asked. */
#include <stdio.h>

void *GetActiveWindow(void)
{
    return (void *)1;
}

int ShowWindow(void *hwnd, int nCmdShow)
{
    printf("[window] ShowWindow %d\n", nCmdShow);
    fflush(stdout);
    return 1;
}
