/* Stand-in for user32.dll on this machine: the Windows API calls the programs make.
   There is no Windows window manager here, so SetWindowPos only reports success. */
int SetWindowPos(void *hwnd, void *hWndInsertAfter, int x, int y, int cx, int cy, int wFlags)
{
    return 1;
}
