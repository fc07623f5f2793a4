/* Stand-in for Windows' user32.dll, mapped to it in the server's Mono config (dllmap): only
 * SetForegroundWindow, which the slicer interfaces call. There is no window manager to ask, so it
 * reports success. */
int SetForegroundWindow(void *hWnd)
{
    (void)hWnd;
    return 1;
}
