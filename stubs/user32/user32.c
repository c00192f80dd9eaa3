/* Stands in for the Windows user32.dll calls ApplicationMain's Win32ApiWrapper makes to bring the
 * running instance forward (Mono has no user32): mapped by the dllmap in ace.exe.config. Window
 * handles are ints; each call succeeds. */
int IsIconic(int hwnd) { return 0; }
int ShowWindow(int hwnd, int nCmdShow) { return 1; }
int OpenIcon(int hwnd) { return 1; }
int BringWindowToTop(int hwnd) { return 1; }
int SetForegroundWindow(int hwnd) { return 1; }
