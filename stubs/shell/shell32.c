/* Stand-in for Windows' shell32.dll, built into libshell32.so beside MyPlayer.exe when the build is
 * not on Windows (Mono loads it for "shell32.dll"). Only the two functions MyPlayer calls.
 * ShellExecuteEx prints its verb and file and reports success; SHChangeNotify does nothing. */
#include <stdio.h>

/* Follows MainForm.ShellExecuteInfo; Mono marshals its strings as UTF-8 char pointers. */
typedef struct {
    int size;
    unsigned int mask;
    void *hwnd;
    const char *verb;
    const char *file;
    const char *parameters;
    const char *directory;
    unsigned int show;
    void *instApp;
    void *idList;
    const char *cls;
    void *hkeyClass;
    unsigned int hotKey;
    void *icon;
    void *monitor;
} ShellExecuteInfo;

int ShellExecuteEx(ShellExecuteInfo *info)
{
    fprintf(stderr, "shell32: %s %s\n", info->verb ? info->verb : "", info->file ? info->file : "");
    return 1;
}

void SHChangeNotify(int eventId, int flags, void *item1, void *item2)
{
}
