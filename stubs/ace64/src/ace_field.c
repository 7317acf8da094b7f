/* Stand-in for the Advantage Client Engine (ace64.dll): field structure and field values of the
 * current record. Field numbers count from 1. Dates are shown in the AdsSetDateFormat format. */
#include "ace64.h"
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int type_code(char t)
{
    switch (t) {
    case 'C': return ADS_STRING;
    case 'N': case 'F': return ADS_NUMERIC;
    case 'D': return ADS_DATE;
    case 'L': return ADS_LOGICAL;
    case 'M': return ADS_MEMO;
    case 'I': return ADS_INTEGER;
    case 'B': return ADS_DOUBLE;
    default: return 0;
    }
}

/* the table and field named by a Byte[] argument */
static int field_of(intptr_t hTable, const uint8_t *pucFld, ace_obj **t, int *fi)
{
    const char *name = ace_barg(pucFld);
    *t = ace_table(hTable);
    if (!*t) return AE_INVALID_HANDLE;
    *fi = dbf_field_index((*t)->dbf, name);
    if (*fi < 0) return ace_error(AE_INVALID_FIELD, "%s", name);
    return AE_SUCCESS;
}

int ace_format_date(const char *ymd, char *out)
{
    const char *f = g_date_format;
    int blank = ymd[0] == ' ' || ymd[0] == 0;
    char *o = out;
    while (*f) {
        const char *src = NULL;
        int n = 0;
        if (strncmp(f, "YYYY", 4) == 0 || strncmp(f, "CCYY", 4) == 0) { src = ymd; n = 4; }
        else if (strncmp(f, "YY", 2) == 0) { src = ymd + 2; n = 2; }
        else if (strncmp(f, "MM", 2) == 0) { src = ymd + 4; n = 2; }
        else if (strncmp(f, "DD", 2) == 0) { src = ymd + 6; n = 2; }
        if (src) {
            memcpy(o, blank ? "    " : src, n);
            o += n;
            f += n;
        } else {
            *o++ = *f++;
        }
    }
    *o = 0;
    return (int)(o - out);
}

static int valid_date(int y, int m, int d)
{
    static const int days[] = {31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31};
    if (y < 1 || m < 1 || m > 12 || d < 1 || d > days[m - 1]) return 0;
    if (m == 2 && d == 29 && !((y % 4 == 0 && y % 100 != 0) || y % 400 == 0)) return 0;
    return 1;
}

/* text in the date format -> "YYYYMMDD", or 8 spaces for a blank date */
int ace_parse_date(const char *s, size_t n, char *ymd)
{
    const char *f = g_date_format;
    size_t i = 0, k;
    int y = -1, m = -1, d = -1, twodigit = 0;
    for (k = 0; k < n && s[k] && strchr(" /.-", s[k]); k++) ;
    if (k == n) { memset(ymd, ' ', 8); ymd[8] = 0; return AE_SUCCESS; }
    while (*f) {
        int *dst = NULL, width = 0, v = 0, got = 0;
        if (strncmp(f, "YYYY", 4) == 0 || strncmp(f, "CCYY", 4) == 0) { dst = &y; width = 4; }
        else if (strncmp(f, "YY", 2) == 0) { dst = &y; width = 2; twodigit = 1; }
        else if (strncmp(f, "MM", 2) == 0) { dst = &m; width = 2; }
        else if (strncmp(f, "DD", 2) == 0) { dst = &d; width = 2; }
        if (dst) {
            while (got < width && i < n && isdigit((unsigned char)s[i])) v = v * 10 + (s[i++] - '0'), got++;
            if (!got) return ace_error(AE_INVALID_DATE, "%.*s", (int)n, s);
            *dst = v;
            f += width;
        } else {
            if (i < n && !isdigit((unsigned char)s[i])) i++;
            f++;
        }
    }
    if (twodigit) y += (y < g_epoch % 100) ? (g_epoch / 100 + 1) * 100 : (g_epoch / 100) * 100;
    if (!valid_date(y, m, d)) return ace_error(AE_INVALID_DATE, "%.*s", (int)n, s);
    {
        char tmp[32];
        snprintf(tmp, sizeof tmp, "%04d%02d%02d", y % 10000, m, d);
        memcpy(ymd, tmp, 9);
    }
    return AE_SUCCESS;
}

/* the field as text: raw for C/N/L, the date format for D, numbers for I/B, "" for memo */
int ace_field_text(ace_obj *t, const uint8_t *rec, int fi, char *out, size_t outsz)
{
    dbf_field *fd = &t->dbf->fields[fi];
    const uint8_t *p = rec + fd->offset;
    int32_t iv;
    double dv;
    switch (fd->type) {
    case 'D': {
        char ymd[9];
        memcpy(ymd, p, 8);
        ymd[8] = 0;
        return ace_format_date(ymd, out);
    }
    case 'I':
        memcpy(&iv, p, 4);
        return snprintf(out, outsz, "%*d", fd->len > 11 ? fd->len : 11, iv);
    case 'B':
        memcpy(&dv, p, 8);
        return ace_fmt_fixed(out, outsz, 0, fd->dec, dv);
    case 'M':
        out[0] = 0;
        return 0;
    default:
        if ((size_t)fd->len >= outsz) return -1;
        memcpy(out, p, fd->len);
        out[fd->len] = 0;
        return fd->len;
    }
}

/* reads the current record (blank at EOF) */
static int current(ace_obj *t, uint8_t **buf)
{
    *buf = malloc(t->dbf->reclen);
    if (!*buf) return ace_error(AE_IO_ERROR, "memory");
    return dbf_read(t->dbf, t->eof ? 0 : t->recno, *buf);
}

static double field_number(ace_obj *t, const uint8_t *rec, int fi)
{
    dbf_field *fd = &t->dbf->fields[fi];
    char txt[300];
    if (fd->type == 'I') { int32_t v; memcpy(&v, rec + fd->offset, 4); return v; }
    if (fd->type == 'B') { double v; memcpy(&v, rec + fd->offset, 8); return v; }
    ace_field_text(t, rec, fi, txt, sizeof txt);
    return ace_strtod(txt, NULL);
}

ACE_API int AdsGetNumFields(intptr_t hTable, intptr_t *pusCount)
{
    ace_obj *t = ace_table(hTable);
    if (pusCount) *pusCount = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (pusCount) *pusCount = t->dbf->nfields;
    return AE_SUCCESS;
}

ACE_API int AdsGetFieldName(intptr_t hTable, int usFld, uint8_t *pucName, int32_t *pusBufLen)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    if (usFld < 1 || usFld > t->dbf->nfields) return ace_error(AE_INVALID_FIELD, "field number %d", usFld);
    return ace_put_string(t->dbf->fields[usFld - 1].name, strlen(t->dbf->fields[usFld - 1].name), pucName, pusBufLen);
}

ACE_API int AdsGetFieldNum(intptr_t hTable, const uint8_t *pucFldName, intptr_t *pusNum)
{
    ace_obj *t;
    int fi, rc = field_of(hTable, pucFldName, &t, &fi);
    if (pusNum) *pusNum = rc ? 0 : fi + 1;
    return rc;
}

ACE_API int AdsGetFieldType(intptr_t hTable, const uint8_t *pucFldName, intptr_t *pusType)
{
    ace_obj *t;
    int fi, rc = field_of(hTable, pucFldName, &t, &fi);
    if (pusType) *pusType = rc ? 0 : type_code(t->dbf->fields[fi].type);
    return rc;
}

ACE_API int AdsGetFieldLength(intptr_t hTable, const uint8_t *pucFldName, intptr_t *pulLength)
{
    ace_obj *t;
    int fi, rc = field_of(hTable, pucFldName, &t, &fi);
    if (pulLength) *pulLength = rc ? 0 : t->dbf->fields[fi].len;
    return rc;
}

ACE_API int AdsGetFieldDecimals(intptr_t hTable, const uint8_t *pucFldName, int32_t *pusDecimals)
{
    ace_obj *t;
    int fi, rc = field_of(hTable, pucFldName, &t, &fi);
    if (!rc && pusDecimals) *pusDecimals = t->dbf->fields[fi].dec;
    return rc;
}

/* options: 0 as stored, 1 left-trimmed, 2 right-trimmed, 3 both */
ACE_API int AdsGetString(intptr_t hTable, const uint8_t *pucFldName, uint8_t *pucBuf, int32_t *pulLen, uint16_t usOption)
{
    ace_obj *t;
    uint8_t *rec;
    char txt[1024], *s = txt;
    int fi, n, rc = field_of(hTable, pucFldName, &t, &fi);
    if (rc) return rc;
    if ((rc = current(t, &rec)) != 0) { free(rec); return rc; }
    n = ace_field_text(t, rec, fi, txt, sizeof txt);
    free(rec);
    if (n < 0) return ace_error(AE_INSUFFICIENT_BUFFER, NULL);
    if (usOption & 1) while (*s == ' ') s++, n--;
    if (usOption & 2) while (n > 0 && s[n - 1] == ' ') n--;
    return ace_put_string(s, (size_t)n, pucBuf, pulLen);
}

ACE_API int AdsGetDate(intptr_t hTable, const uint8_t *pucFldName, uint8_t *pucBuf, int32_t *pusLen)
{
    ace_obj *t;
    uint8_t *rec;
    char txt[64];
    int fi, n, rc = field_of(hTable, pucFldName, &t, &fi);
    if (rc) return rc;
    if (t->dbf->fields[fi].type != 'D') return ace_error(AE_INVALID_FIELD, "%s is not a date", t->dbf->fields[fi].name);
    if ((rc = current(t, &rec)) != 0) { free(rec); return rc; }
    n = ace_field_text(t, rec, fi, txt, sizeof txt);
    free(rec);
    return ace_put_string(txt, (size_t)n, pucBuf, pusLen);
}

ACE_API int AdsGetDouble(intptr_t hTable, const uint8_t *pucFldName, double *pdValue)
{
    ace_obj *t;
    uint8_t *rec;
    char ty;
    int fi, rc = field_of(hTable, pucFldName, &t, &fi);
    if (rc) return rc;
    ty = t->dbf->fields[fi].type;
    if (ty != 'N' && ty != 'F' && ty != 'I' && ty != 'B') return ace_error(AE_INVALID_FIELD, "%s is not numeric", t->dbf->fields[fi].name);
    if ((rc = current(t, &rec)) != 0) { free(rec); return rc; }
    if (pdValue) *pdValue = field_number(t, rec, fi);
    free(rec);
    return AE_SUCCESS;
}

ACE_API int AdsGetShort(intptr_t hTable, const uint8_t *pucFldName, int32_t *psValue)
{
    double v = 0;
    int rc = AdsGetDouble(hTable, pucFldName, &v);
    if (!rc && psValue) *psValue = (int32_t)v;
    return rc;
}

ACE_API int AdsGetLogical(intptr_t hTable, const uint8_t *pucFldName, intptr_t *pbValue)
{
    ace_obj *t;
    uint8_t *rec;
    int fi, rc = field_of(hTable, pucFldName, &t, &fi);
    if (pbValue) *pbValue = 0;
    if (rc) return rc;
    if (t->dbf->fields[fi].type != 'L') return ace_error(AE_INVALID_FIELD, "%s is not logical", t->dbf->fields[fi].name);
    if ((rc = current(t, &rec)) != 0) { free(rec); return rc; }
    if (pbValue) *pbValue = strchr("TtYy", rec[t->dbf->fields[fi].offset]) != NULL && rec[t->dbf->fields[fi].offset];
    free(rec);
    return AE_SUCCESS;
}

/* ---- writing: the current record is changed in the file at once ---- */

static int begin_write(intptr_t hTable, const uint8_t *pucFldName, ace_obj **t, int *fi, uint8_t **rec)
{
    int rc = field_of(hTable, pucFldName, t, fi);
    *rec = NULL;
    if (rc) return rc;
    if ((*t)->readonly) return ace_error(AE_TABLE_READONLY, "%s", (*t)->alias);
    if ((*t)->eof || (*t)->recno < 1 || (*t)->recno > (*t)->dbf->nrec) return ace_error(AE_NO_CURRENT_RECORD, "%s", (*t)->alias);
    return current(*t, rec);
}

static int end_write(ace_obj *t, uint8_t *rec, int rc)
{
    if (!rc) rc = dbf_write(t->dbf, t->recno, rec);
    free(rec);
    return rc;
}

static int put_number(ace_obj *t, uint8_t *rec, int fi, double v)
{
    dbf_field *fd = &t->dbf->fields[fi];
    char txt[64];
    int n;
    if (fd->type == 'I') { int32_t iv = (int32_t)v; memcpy(rec + fd->offset, &iv, 4); return AE_SUCCESS; }
    if (fd->type == 'B') { memcpy(rec + fd->offset, &v, 8); return AE_SUCCESS; }
    if (fd->type != 'N' && fd->type != 'F') return ace_error(AE_INVALID_FIELD, "%s is not numeric", fd->name);
    n = ace_fmt_fixed(txt, sizeof txt, fd->len, fd->dec, v);
    if (n > fd->len) return ace_error(AE_INVALID_VALUE, "%s", fd->name);
    memcpy(rec + fd->offset, txt, fd->len);
    return AE_SUCCESS;
}

static int put_date(ace_obj *t, uint8_t *rec, int fi, const char *s, size_t n)
{
    char ymd[9];
    int rc = ace_parse_date(s, n, ymd);
    if (!rc) memcpy(rec + t->dbf->fields[fi].offset, ymd, 8);
    return rc;
}

ACE_API int AdsSetString(intptr_t hTable, const uint8_t *pucFldName, const uint8_t *pucBuf, int ulLen)
{
    ace_obj *t;
    uint8_t *rec;
    dbf_field *fd;
    size_t n = pucBuf ? *(const uint32_t *)(pucBuf - 8) : 0;   /* array length, see ace_barg */
    int fi, rc = begin_write(hTable, pucFldName, &t, &fi, &rec);
    if (rc) { free(rec); return rc; }
    if (ulLen >= 0 && (size_t)ulLen < n) n = (size_t)ulLen;
    fd = &t->dbf->fields[fi];
    switch (fd->type) {
    case 'C':
        memset(rec + fd->offset, ' ', fd->len);
        memcpy(rec + fd->offset, pucBuf, n < (size_t)fd->len ? n : (size_t)fd->len);
        break;
    case 'D':
        rc = put_date(t, rec, fi, (const char *)pucBuf, n);
        break;
    case 'L':
        rec[fd->offset] = (n && strchr("TtYy", pucBuf[0])) ? 'T' : 'F';
        break;
    case 'M':
        rc = ace_error(AE_INVALID_FIELD, "memo contents are not kept");
        break;
    default: {
        char txt[64];
        snprintf(txt, sizeof txt, "%.*s", (int)(n < 63 ? n : 63), (const char *)pucBuf);
        rc = put_number(t, rec, fi, ace_strtod(txt, NULL));
    }
    }
    return end_write(t, rec, rc);
}

ACE_API int AdsSetDouble(intptr_t hTable, const uint8_t *pucFldName, double dValue)
{
    ace_obj *t;
    uint8_t *rec;
    int fi, rc = begin_write(hTable, pucFldName, &t, &fi, &rec);
    if (rc) { free(rec); return rc; }
    return end_write(t, rec, put_number(t, rec, fi, dValue));
}

ACE_API int AdsSetShort(intptr_t hTable, const uint8_t *pucFldName, int16_t sValue)
{
    return AdsSetDouble(hTable, pucFldName, sValue);
}

ACE_API int AdsSetLogical(intptr_t hTable, const uint8_t *pucFldName, int bValue)
{
    ace_obj *t;
    uint8_t *rec;
    int fi, rc = begin_write(hTable, pucFldName, &t, &fi, &rec);
    if (rc) { free(rec); return rc; }
    if (t->dbf->fields[fi].type != 'L') rc = ace_error(AE_INVALID_FIELD, "%s is not logical", t->dbf->fields[fi].name);
    else rec[t->dbf->fields[fi].offset] = bValue ? 'T' : 'F';
    return end_write(t, rec, rc);
}

/* uLen may exceed the array: the shorter of the two counts */
ACE_API int AdsSetDate(intptr_t hTable, const uint8_t *pucFldName, const uint8_t *pucValue, int uLen)
{
    ace_obj *t;
    uint8_t *rec;
    size_t n = pucValue ? *(const uint32_t *)(pucValue - 8) : 0;
    int fi, rc = begin_write(hTable, pucFldName, &t, &fi, &rec);
    if (rc) { free(rec); return rc; }
    if (uLen >= 0 && (size_t)uLen < n) n = (size_t)uLen;
    if (t->dbf->fields[fi].type != 'D') rc = ace_error(AE_INVALID_FIELD, "%s is not a date", t->dbf->fields[fi].name);
    else rc = put_date(t, rec, fi, (const char *)pucValue, n);
    return end_write(t, rec, rc);
}
