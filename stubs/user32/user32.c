/*
 * Stand-in for Windows' user32.dll, which Mono lacks: Mono loads libuser32.so for
 * DllImport("user32.dll"). It exports GetSystemMetrics, the one function the program imports
 * (LagerGrafik asks SM_DIGITIZER whether a touch screen is ready), and answers as this machine
 * is: no touch digitizer, 0.
 */
int GetSystemMetrics(int index)
{
    (void)index;
    return 0;
}
