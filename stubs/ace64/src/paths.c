/* Stand-in for the Advantage Client Engine (ace64.dll): Windows-style paths on Linux.
 * Backslashes become slashes and every part of the path is matched in any letter case. */
#include "ace64.h"
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

/* Appends the entry of dir that matches name in any case, or name itself when none does.
 * Returns 1 when the entry exists. */
static int join_match(char *out, size_t outsz, const char *dir, const char *name)
{
    struct stat st;
    DIR *d;
    struct dirent *e;
    size_t n = strlen(out);
    int found = 0;

    snprintf(out + n, outsz - n, "%s%s", (n && out[n - 1] != '/') ? "/" : "", name);
    if (stat(out, &st) == 0) return 1;
    d = opendir(*dir ? dir : ".");
    if (d) {
        while ((e = readdir(d)) != NULL) {
            if (strcasecmp(e->d_name, name) == 0) {
                snprintf(out + n, outsz - n, "%s%s", (n && out[n - 1] != '/') ? "/" : "", e->d_name);
                found = 1;
                break;
            }
        }
        closedir(d);
    }
    return found;
}

static char *resolve(const char *given, int must_exist)
{
    char *work = strdup(given), *p;
    char out[4096];
    int exists = 1;

    if (!work) return NULL;
    for (p = work; *p; p++) if (*p == '\\') *p = '/';
    out[0] = 0;
    if (work[0] == '/') strcpy(out, "/");
    /* a drive letter ("C:") means nothing here */
    p = work;
    if (((p[0] | 0x20) >= 'a' && (p[0] | 0x20) <= 'z') && p[1] == ':') p += 2;

    while (*p) {
        char dir[4096];
        char *slash;
        while (*p == '/') p++;
        if (!*p) break;
        slash = strchr(p, '/');
        if (slash) *slash = 0;
        if (strcmp(p, ".") != 0) {
            if (!exists) {          /* a missing folder inside the path */
                free(work);
                return NULL;
            }
            strcpy(dir, out);
            exists = join_match(out, sizeof out, dir, p);
        }
        if (!slash) break;
        p = slash + 1;
    }
    free(work);
    if (!exists && must_exist) return NULL;
    return strdup(out[0] ? out : ".");
}

/* Resolves given (backslashes, any case). default_ext is added when the name has none.
 * With must_exist the file has to be there; otherwise only its folder has to. */
char *ace_resolve_path(const char *given, int must_exist, const char *default_ext)
{
    const char *base, *q;
    char *withext, *r;

    if (!given || !*given) return NULL;
    base = given;
    for (q = given; *q; q++) if (*q == '/' || *q == '\\') base = q + 1;
    if (default_ext && !strchr(base, '.')) {
        withext = malloc(strlen(given) + strlen(default_ext) + 1);
        if (!withext) return NULL;
        strcpy(withext, given);
        strcat(withext, default_ext);
        r = resolve(withext, must_exist);
        free(withext);
        return r;
    }
    return resolve(given, must_exist);
}
