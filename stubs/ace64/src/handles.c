/* Stand-in for the Advantage Client Engine (ace64.dll): handle table, last error, error texts,
 * engine-wide settings and the helpers that read the caller's arguments. */
#include "ace64.h"
#include <locale.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define HANDLE_BASE 1000

static ace_obj **objs;      /* objects never move: pointers stay valid while new handles are made */
static int nobjs;

int g_show_deleted = 1;
int g_epoch = 1900;
char g_date_format[32] = "MM/DD/YYYY";

static int last_code;
static char last_text[600];

intptr_t ace_new_handle(int kind, ace_obj **out)
{
    int i;
    for (i = 0; i < nobjs; i++)
        if (objs[i]->kind == OBJ_FREE) break;
    if (i == nobjs) {
        ace_obj **n = realloc(objs, sizeof(ace_obj *) * (nobjs + 16));
        int k;
        if (!n) return 0;
        objs = n;
        for (k = nobjs; k < nobjs + 16; k++)
            if (!(objs[k] = calloc(1, sizeof(ace_obj)))) return 0;
        nobjs += 16;
    }
    memset(objs[i], 0, sizeof(ace_obj));
    objs[i]->kind = kind;
    *out = objs[i];
    return HANDLE_BASE + i;
}

ace_obj *ace_get(intptr_t h, int kind)
{
    intptr_t i = h - HANDLE_BASE;
    if (i < 0 || i >= nobjs) return NULL;
    if (objs[i]->kind == OBJ_FREE || (kind && objs[i]->kind != kind)) return NULL;
    return objs[i];
}

void ace_free_handle(intptr_t h)
{
    ace_obj *o = ace_get(h, 0);
    uint32_t k;
    if (!o) return;
    free(o->server);
    free(o->dict);
    free(o->given_name);
    free(o->key);
    free(o->locate_expr);
    free(o->filter);
    free(o->aof);
    free(o->ix);
    free(o->expr);
    for (k = 0; o->keys && k < o->n; k++) free(o->keys[k]);
    free(o->keys);
    free(o->order);
    free(o->pos_of);
    free(o->scope[0]);
    free(o->scope[1]);
    free(o->sql);
    memset(o, 0, sizeof(*o));
}

int ace_handle_count(void) { return nobjs; }

intptr_t ace_handle_at(int i, int kind)
{
    if (i < 0 || i >= nobjs || objs[i]->kind != kind) return 0;
    return HANDLE_BASE + i;
}

const char *ace_error_text(int code)
{
    switch (code) {
    case AE_SUCCESS: return "Success";
    case AE_INSUFFICIENT_BUFFER: return "The buffer is too small";
    case AE_INVALID_HANDLE: return "Invalid handle";
    case AE_NO_CURRENT_RECORD: return "No current record";
    case AE_INVALID_FIELD: return "Invalid field name or number";
    case AE_INVALID_OPTION: return "Invalid option";
    case AE_NO_FILTER: return "No filter is set";
    case AE_INVALID_VALUE: return "The value does not fit the field";
    case AE_TABLE_READONLY: return "The table is opened read-only";
    case AE_INVALID_DATE: return "Invalid date";
    case AE_NO_SERVER: return "No server answers for this path";
    case AE_FILE_NOT_FOUND: return "File not found";
    case AE_TABLE_IN_USE: return "The table is in use";
    case AE_BAD_TABLE: return "The file is not a valid DBF table";
    case AE_IO_ERROR: return "Input/output error";
    case AE_TAG_NOT_FOUND: return "Index tag not found";
    case AE_NO_INDEX: return "No index order given";
    case AE_NO_AOF: return "No filter to clear";
    case AE_LOGIN_FAILED: return "Wrong user name or password";
    case AE_NOT_IN_DICTIONARY: return "Not found in the data dictionary";
    case AE_SQL_ERROR: return "SQL error";
    default: return "Unknown error";
    }
}

int ace_error(int code, const char *fmt, ...)
{
    last_code = code;
    if (fmt) {
        va_list ap;
        int n = snprintf(last_text, sizeof last_text, "%s: ", ace_error_text(code));
        va_start(ap, fmt);
        vsnprintf(last_text + n, sizeof last_text - n, fmt, ap);
        va_end(ap);
    } else {
        snprintf(last_text, sizeof last_text, "%s", ace_error_text(code));
    }
    return code;
}

/* Copies s (n bytes) and a NUL into buf of *len bytes; *len gets the length written.
 * A short buffer gives AE_INSUFFICIENT_BUFFER and *len the length needed. */
int ace_put_string(const char *s, size_t n, uint8_t *buf, int32_t *len)
{
    if (!len) return ace_error(AE_INVALID_OPTION, "no length");
    if (!buf || (size_t)*len < n + 1) {
        *len = (int32_t)n;
        return ace_error(AE_INSUFFICIENT_BUFFER, NULL);
    }
    memcpy(buf, s, n);
    buf[n] = 0;
    *len = (int32_t)n;
    return AE_SUCCESS;
}

/* A Byte[] argument arrives without a NUL: the runtimes keep the array length as 32 bits at
 * p-8. The text ends there or at the first NUL inside. The result stays valid for the next
 * few calls (ring of buffers). */
const char *ace_barg(const void *p)
{
    static char *ring[8];
    static size_t ringsz[8];
    static int next;
    const char *s = p;
    size_t n;
    char *dst;
    int slot;

    if (!s) return "";
    n = *(const uint32_t *)(s - 8);
    if (n > (1u << 24)) {            /* not an array: cut at the first control byte */
        n = 0;
        while (n < 4096 && (unsigned char)s[n] >= 0x20) n++;
    }
    slot = next;
    next = (next + 1) % 8;
    if (ringsz[slot] < n + 1) {
        dst = realloc(ring[slot], n + 1);
        if (!dst) return "";
        ring[slot] = dst;
        ringsz[slot] = n + 1;
    }
    dst = ring[slot];
    memcpy(dst, s, n);
    dst[n] = 0;
    return dst;
}

static locale_t c_numeric(void)
{
    static locale_t loc;
    if (!loc) loc = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0);
    return loc;
}

double ace_strtod(const char *s, char **end)
{
    locale_t old = uselocale(c_numeric());
    double v = strtod(s, end);
    uselocale(old);
    return v;
}

int ace_fmt_fixed(char *out, size_t outsz, int width, int dec, double v)
{
    locale_t old = uselocale(c_numeric());
    int n = snprintf(out, outsz, "%*.*f", width, dec, v);
    uselocale(old);
    return n;
}

/* ---- settings and errors ---- */

ACE_API int AdsSetDateFormat(const uint8_t *pucFormat)
{
    const char *f = ace_barg(pucFormat);
    if (!*f || strlen(f) >= sizeof g_date_format) return ace_error(AE_INVALID_OPTION, "date format");
    strcpy(g_date_format, f);
    return AE_SUCCESS;
}

ACE_API int AdsGetDateFormat(uint8_t *pucFormat, intptr_t *pusLen)
{
    int32_t n = pusLen ? (int32_t)*pusLen : 0;
    int rc = ace_put_string(g_date_format, strlen(g_date_format), pucFormat, &n);
    if (pusLen) *pusLen = n;
    return rc;
}

ACE_API int AdsSetEpoch(int usCentury) { g_epoch = usCentury; return AE_SUCCESS; }

ACE_API int AdsGetEpoch(intptr_t *pusCentury)
{
    if (pusCentury) *pusCentury = g_epoch;
    return AE_SUCCESS;
}

ACE_API int AdsShowDeleted(int bShowDeleted) { g_show_deleted = bShowDeleted ? 1 : 0; return AE_SUCCESS; }

ACE_API int AdsGetDeleted(intptr_t *pbUseDeleted)
{
    if (pbUseDeleted) *pbUseDeleted = g_show_deleted;
    return AE_SUCCESS;
}

ACE_API int AdsCacheOpenCursors(int usOpen) { (void)usOpen; return AE_SUCCESS; }

ACE_API int AdsGetLastError(intptr_t *pulErrCode, uint8_t *pucBuf, int32_t *pusBufLen)
{
    if (pulErrCode) *pulErrCode = last_code;
    if (!last_code) { if (pusBufLen) *pusBufLen = 0; if (pucBuf) pucBuf[0] = 0; return AE_SUCCESS; }
    ace_put_string(last_text, strlen(last_text), pucBuf, pusBufLen);
    return AE_SUCCESS;
}

ACE_API int AdsGetErrorString(int ulErrCode, uint8_t *pucBuf, int32_t *pusBufLen)
{
    const char *t = ace_error_text(ulErrCode);
    return ace_put_string(t, strlen(t), pucBuf, pusBufLen);
}
