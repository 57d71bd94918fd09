/* Stand-in for the Windows user32 window functions the parts import (FindWindowEx, SetWindowText,
 * SetForegroundWindow), which Linux lacks. The stand-in host has no native Revit window, so no window is
 * ever found and there is none to title or bring forward: each call answers as Windows does then.
 * Built into libuser32.so by User32.targets, beside the assembly, where Mono finds DllImport("user32.dll"). */
#include <stddef.h>

void *FindWindowExW(void *parent, void *childAfter, const void *className, const void *windowName)
{
    return NULL;
}

void *FindWindowEx(void *parent, void *childAfter, const void *className, const void *windowName)
{
    return NULL;
}

int SetWindowTextW(void *window, const void *text)
{
    return 0;
}

int SetWindowText(void *window, const void *text)
{
    return 0;
}

int SetForegroundWindow(void *window)
{
    return 0;
}
