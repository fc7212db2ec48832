/* Stand-in for the Windows kernel32.dll module loader (LoadLibrary, GetProcAddress, FreeLibrary)
   that 005 CPUtils and 037 Trace call to reach the S7 DLLs. Under Mono it loads shared libraries:
   a DLL name that dlopen does not find is looked up as lib<name without .dll, lower case>.so in
   the folder of this library, so "s7epaapi.dll" loads the s7epaapi stand-in beside it. */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <stdio.h>
#include <string.h>

void *LoadLibrary(const char *name)
{
    if (name == NULL)
        return NULL;
    void *h = dlopen(name, RTLD_NOW);
    if (h != NULL)
        return h;
    const char *base = name;
    for (const char *p = name; *p; p++)
        if (*p == '/' || *p == '\\')
            base = p + 1;
    char stem[256];
    size_t n = strlen(base);
    if (n >= sizeof(stem))
        return NULL;
    for (size_t i = 0; i <= n; i++)
        stem[i] = (char)tolower((unsigned char)base[i]);
    if (n > 4 && strcmp(stem + n - 4, ".dll") == 0)
        stem[n - 4] = '\0';
    Dl_info info;
    if (!dladdr((void *)LoadLibrary, &info) || info.dli_fname == NULL)
        return NULL;
    char path[4096];
    const char *slash = strrchr(info.dli_fname, '/');
    int dirlen = slash ? (int)(slash - info.dli_fname) : 1;
    snprintf(path, sizeof(path), "%.*s/lib%s.so", dirlen, slash ? info.dli_fname : ".", stem);
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *procname)
{
    if (module == NULL || procname == NULL)
        return NULL;
    return dlsym(module, procname);
}

int FreeLibrary(void *module)
{
    return module != NULL && dlclose(module) == 0;
}
