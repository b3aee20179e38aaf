/* Stand-in for the Windows desktop's USER32.DLL under Mono: WallChanger's DllImport("USER32.DLL")
   finds it as libUSER32.DLL.so beside the exe. SystemParametersInfo(SPI_SETDESKWALLPAPER = 20, ...)
   reports the wallpaper path on standard error and succeeds when that file is there. */
#include <stdio.h>
#include <unistd.h>

int SystemParametersInfo(int uAction, int uParam, const char *lpvParam, int fuWinIni)
{
    if (uAction != 20 || lpvParam == NULL)
    {
        return 0;
    }
    fprintf(stderr, "SystemParametersInfo: desktop wallpaper set to %s\n", lpvParam);
    fflush(stderr);
    return access(lpvParam, R_OK) == 0;
}
