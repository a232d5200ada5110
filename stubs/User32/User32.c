/*
 * Stand-in for the four Windows User32.dll calls of Graph.NativePrintSupport (SetClipboardViewer,
 * ChangeClipboardChain, SendMessage, SendInput), which Mono on Linux does not have.
 * Ixmebex.dll.config maps User32.dll to this library. There is no clipboard viewer chain and no
 * way to synthesize keystrokes here, so each call reports that nothing happened: no next viewer,
 * no chain change, no message result, no input sent.
 */
#include <stdint.h>

int SetClipboardViewer(int hWndNewViewer)
{
    return 0;
}

int ChangeClipboardChain(intptr_t hWndRemove, intptr_t hWndNewNext)
{
    return 0;
}

int SendMessage(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

/* Mono looks up the W-suffixed name for CharSet.Auto declarations. */
int SendMessageW(intptr_t hwnd, int wMsg, intptr_t wParam, intptr_t lParam)
{
    return 0;
}

unsigned int SendInput(unsigned int nInputs, void *pInputs, int cbSize)
{
    return 0;
}
