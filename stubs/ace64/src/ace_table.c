/* Stand-in for the Advantage Client Engine (ace64.dll): tables (open, create, close, look-ups),
 * navigation in record order, append/delete, Locate. Deleted records are hidden when
 * AdsShowDeleted(0) is in force. Index orders, scopes and filters are not part of this file. */
#include "ace64.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

ace_obj *ace_table(intptr_t h)
{
    ace_obj *t = ace_get(h, OBJ_TABLE);
    if (!t) ace_error(AE_INVALID_HANDLE, "table %ld", (long)h);
    return t;
}

int ace_visible(ace_obj *t, uint32_t rec)
{
    return g_show_deleted || !dbf_is_deleted(t->dbf, rec);
}

void ace_go_top(ace_obj *t)
{
    uint32_t r;
    for (r = 1; r <= t->dbf->nrec; r++)
        if (ace_visible(t, r)) { t->recno = r; t->bof = t->eof = 0; return; }
    t->recno = t->dbf->nrec + 1;
    t->bof = t->eof = 1;
}

void ace_skip(ace_obj *t, int32_t n)
{
    uint32_t r;
    if (n > 0) {
        t->bof = 0;
        while (n-- > 0 && !t->eof) {
            for (r = t->recno + 1; r <= t->dbf->nrec && !ace_visible(t, r); r++) ;
            t->recno = r;
            if (r > t->dbf->nrec) { t->recno = t->dbf->nrec + 1; t->eof = 1; }
        }
    } else if (n < 0) {
        if (t->eof) t->recno = t->dbf->nrec + 1;
        while (n++ < 0) {
            for (r = t->recno - 1; r >= 1 && !ace_visible(t, r); r--) ;
            if (r < 1) {                       /* before the first record: BOF on the first one */
                ace_go_top(t);
                t->bof = 1;
                return;
            }
            t->recno = r;
            t->eof = 0;
        }
        t->bof = 0;
    }
}

/* relative names are taken from the connection's folder */
static char *table_path(intptr_t hConnect, const char *name, int must_exist)
{
    ace_obj *c = ace_get(hConnect, OBJ_CONN);
    char *full, *r;
    if (!name || !*name) return NULL;
    if (!c || name[0] == '/' || name[0] == '\\' || (name[0] && name[1] == ':'))
        return ace_resolve_path(name, must_exist, ".DBF");
    full = malloc(strlen(c->server) + strlen(name) + 2);
    if (!full) return NULL;
    sprintf(full, "%s/%s", c->server, name);
    r = ace_resolve_path(full, must_exist, ".DBF");
    free(full);
    return r;
}

static void default_alias(char *alias, size_t sz, const char *given, const char *name)
{
    const char *b = name, *q;
    size_t n;
    if (given && *given) { snprintf(alias, sz, "%s", given); return; }
    for (q = name; *q; q++) if (*q == '/' || *q == '\\') b = q + 1;
    n = strcspn(b, ".");
    if (n >= sz) n = sz - 1;
    memcpy(alias, b, n);
    alias[n] = 0;
}

static int new_table(intptr_t hConnect, dbf_file *f, const char *given, const char *alias, int readonly, intptr_t *phTable)
{
    ace_obj *t;
    intptr_t h = ace_new_handle(OBJ_TABLE, &t);
    if (!h) { dbf_release(f); return ace_error(AE_IO_ERROR, "memory"); }
    t->dbf = f;
    t->conn = hConnect;
    t->readonly = readonly || !f->writable;
    t->given_name = strdup(given);
    default_alias(t->alias, sizeof t->alias, alias, given);
    ace_go_top(t);
    *phTable = h;
    return AE_SUCCESS;
}

ACE_API int AdsOpenTable(intptr_t hConnect, const char *pucName, const char *pucAlias, int usTableType,
                         uint16_t usCharType, int usLockType, int usCheckRights, int ulOptions, intptr_t *phTable)
{
    char *path;
    dbf_file *f;
    int rc;
    (void)usTableType; (void)usCharType; (void)usLockType; (void)usCheckRights;

    if (phTable) *phTable = 0;
    path = table_path(hConnect, pucName, 1);
    if (!path) return ace_error(AE_FILE_NOT_FOUND, "%s", pucName ? pucName : "");
    rc = dbf_open(path, (ulOptions & ADS_EXCLUSIVE) != 0, (ulOptions & ADS_READONLY) != 0, &f);
    free(path);
    if (rc) return rc;
    return new_table(hConnect, f, pucName, pucAlias, (ulOptions & ADS_READONLY) != 0, phTable);
}

ACE_API int AdsCreateTable(intptr_t hConnect, const uint8_t *pucName, const uint8_t *pucAlias, int usTableType,
                           int usCharType, int usLockType, int usCheckRights, int usMemoSize,
                           const uint8_t *pucFields, intptr_t *phTable)
{
    char name[4096], alias[64];
    char *path;
    dbf_file *f;
    int rc;
    (void)usTableType; (void)usCharType; (void)usLockType; (void)usCheckRights;

    if (phTable) *phTable = 0;
    snprintf(name, sizeof name, "%s", ace_barg(pucName));
    snprintf(alias, sizeof alias, "%s", ace_barg(pucAlias));
    path = table_path(hConnect, name, 0);
    if (!path) return ace_error(AE_FILE_NOT_FOUND, "%s", name);
    rc = dbf_create(path, ace_barg(pucFields), usMemoSize, &f);
    free(path);
    if (rc) return rc;
    return new_table(hConnect, f, name, alias, 0, phTable);
}

ACE_API int AdsCloseTable(intptr_t hTable)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    dbf_release(t->dbf);
    ace_free_handle(hTable);
    return AE_SUCCESS;
}

ACE_API int AdsGetNumOpenTables(int32_t *pusNum)
{
    int i, n = 0;
    for (i = 0; i < ace_handle_count(); i++) if (ace_handle_at(i, OBJ_TABLE)) n++;
    if (pusNum) *pusNum = n;
    return AE_SUCCESS;
}

ACE_API int AdsGetAllTables(intptr_t *ahTables, int32_t *pusArrayLen)
{
    int i, n = 0;
    AdsGetNumOpenTables(&n);
    if (!pusArrayLen) return ace_error(AE_INVALID_OPTION, "no length");
    if (*pusArrayLen < n) { *pusArrayLen = n; return ace_error(AE_INSUFFICIENT_BUFFER, NULL); }
    n = 0;
    for (i = 0; i < ace_handle_count(); i++) {
        intptr_t h = ace_handle_at(i, OBJ_TABLE);
        if (h) ahTables[n++] = h;
    }
    *pusArrayLen = n;
    return AE_SUCCESS;
}

ACE_API int AdsGetTableAlias(intptr_t hTable, uint8_t *pucAlias, int32_t *pusLen)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    return ace_put_string(t->alias, strlen(t->alias), pucAlias, pusLen);
}

/* 1 base name, 2 base name and extension, 3 the name as given */
ACE_API int AdsGetTableFilename(intptr_t hTable, int usOption, uint8_t *pucName, int32_t *pusLen)
{
    ace_obj *t = ace_table(hTable);
    const char *b, *q;
    size_t n;
    if (!t) return AE_INVALID_HANDLE;
    b = t->given_name;
    for (q = b; *q; q++) if (*q == '/' || *q == '\\') b = q + 1;
    switch (usOption) {
    case 1: n = strcspn(b, "."); return ace_put_string(b, n, pucName, pusLen);
    case 2: return ace_put_string(b, strlen(b), pucName, pusLen);
    case 3: return ace_put_string(t->given_name, strlen(t->given_name), pucName, pusLen);
    default: return ace_error(AE_INVALID_OPTION, "file name option %d", usOption);
    }
}

ACE_API int AdsGetHandleLong(intptr_t hObj, intptr_t *pulVal)
{
    ace_obj *o = ace_get(hObj, 0);
    if (pulVal) *pulVal = 0;
    if (!o) return ace_error(AE_INVALID_HANDLE, "%ld", (long)hObj);
    if (pulVal) *pulVal = o->user_long;
    return AE_SUCCESS;
}

ACE_API int AdsSetHandleLong(intptr_t hObj, int ulVal)
{
    ace_obj *o = ace_get(hObj, 0);
    if (!o) return ace_error(AE_INVALID_HANDLE, "%ld", (long)hObj);
    o->user_long = (uint32_t)ulVal;
    return AE_SUCCESS;
}

/* tables opened here come from no SQL statement */
ACE_API int AdsGetSQLStatementHandle(intptr_t hCursor, intptr_t *phStatement)
{
    if (phStatement) *phStatement = 0;
    if (!ace_table(hCursor)) return AE_INVALID_HANDLE;
    return ace_error(AE_INVALID_HANDLE, "not a SQL cursor");
}

/* no index orders yet: the list is empty */
ACE_API int AdsGetAllIndexes(intptr_t hTable, intptr_t *ahIndex, int32_t *pusArrayLen)
{
    (void)ahIndex;
    if (!ace_table(hTable)) { if (pusArrayLen) *pusArrayLen = 0; return AE_INVALID_HANDLE; }
    if (pusArrayLen) *pusArrayLen = 0;
    return AE_SUCCESS;
}

ACE_API int AdsGetRecordCount(intptr_t hTable, uint16_t usFilterOption, intptr_t *pulCount)
{
    ace_obj *t = ace_table(hTable);
    uint32_t r, n = 0;
    if (pulCount) *pulCount = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (usFilterOption == ADS_IGNOREFILTERS) n = t->dbf->nrec;
    else for (r = 1; r <= t->dbf->nrec; r++) if (ace_visible(t, r)) n++;
    if (pulCount) *pulCount = n;
    return AE_SUCCESS;
}

ACE_API int AdsGotoTop(intptr_t hObj)
{
    ace_obj *t = ace_table(hObj);
    if (!t) return AE_INVALID_HANDLE;
    ace_go_top(t);
    return AE_SUCCESS;
}

ACE_API int AdsSkip(intptr_t hObj, int lRecs)
{
    ace_obj *t = ace_table(hObj);
    if (!t) return AE_INVALID_HANDLE;
    ace_skip(t, lRecs);
    return AE_SUCCESS;
}

ACE_API int AdsAtEOF(intptr_t hTable, intptr_t *pbEof)
{
    ace_obj *t = ace_table(hTable);
    if (pbEof) *pbEof = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (pbEof) *pbEof = t->eof;
    return AE_SUCCESS;
}

ACE_API int AdsAtBOF(intptr_t hTable, intptr_t *pbBof)
{
    ace_obj *t = ace_table(hTable);
    if (pbBof) *pbBof = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (pbBof) *pbBof = t->bof;
    return AE_SUCCESS;
}

/* physical record number, 0 at EOF */
ACE_API int AdsGetRecordNum(intptr_t hTable, int usFilterOption, intptr_t *pulRec)
{
    ace_obj *t = ace_table(hTable);
    (void)usFilterOption;
    if (pulRec) *pulRec = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (pulRec) *pulRec = t->eof ? 0 : t->recno;
    return AE_SUCCESS;
}

ACE_API int AdsGotoRecord(intptr_t hTable, int ulRec)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    if (ulRec >= 1 && (uint32_t)ulRec <= t->dbf->nrec) {
        t->recno = (uint32_t)ulRec;
        t->bof = t->eof = 0;
    } else {
        t->recno = t->dbf->nrec + 1;
        t->eof = 1;
        t->bof = 0;
    }
    return AE_SUCCESS;
}

ACE_API int AdsAppendRecord(intptr_t hTable)
{
    ace_obj *t = ace_table(hTable);
    int rc;
    if (!t) return AE_INVALID_HANDLE;
    if (t->readonly) return ace_error(AE_TABLE_READONLY, "%s", t->alias);
    rc = dbf_append(t->dbf);
    if (rc) return rc;
    t->recno = t->dbf->nrec;
    t->bof = t->eof = 0;
    return AE_SUCCESS;
}

ACE_API int AdsDeleteRecord(intptr_t hTable)
{
    ace_obj *t = ace_table(hTable);
    uint8_t *buf;
    int rc;
    if (!t) return AE_INVALID_HANDLE;
    if (t->readonly) return ace_error(AE_TABLE_READONLY, "%s", t->alias);
    if (t->eof || t->recno < 1 || t->recno > t->dbf->nrec) return ace_error(AE_NO_CURRENT_RECORD, "%s", t->alias);
    buf = malloc(t->dbf->reclen);
    if (!buf) return ace_error(AE_IO_ERROR, "memory");
    rc = dbf_read(t->dbf, t->recno, buf);
    if (!rc) { buf[0] = '*'; rc = dbf_write(t->dbf, t->recno, buf); }
    free(buf);
    return rc;
}

/* searches from rec on; an encrypted table or one with a key set never matches */
static int locate_from(ace_obj *t, uint32_t rec, intptr_t *pbFound)
{
    uint8_t *buf;
    int rc = AE_SUCCESS, match = 0;
    if (pbFound) *pbFound = 0;
    buf = malloc(t->dbf->reclen);
    if (!buf) return ace_error(AE_IO_ERROR, "memory");
    if (!t->key && !t->dbf->encrypted) {
        for (; rec <= t->dbf->nrec; rec++) {
            if (!ace_visible(t, rec)) continue;
            if ((rc = dbf_read(t->dbf, rec, buf)) != 0) break;
            if ((rc = expr_eval_bool(t, rec, buf, t->locate_expr, &match)) != 0) break;
            if (match) break;
        }
    }
    free(buf);
    if (rc) return rc;
    if (match) {
        t->recno = rec;
        t->bof = t->eof = 0;
        if (pbFound) *pbFound = 1;
    } else {
        t->recno = t->dbf->nrec + 1;
        t->eof = 1;
    }
    return AE_SUCCESS;
}

ACE_API int AdsLocate(intptr_t hTable, const char *pucExpr, int bForward, intptr_t *pbFound)
{
    ace_obj *t = ace_table(hTable);
    (void)bForward;
    if (pbFound) *pbFound = 0;
    if (!t) return AE_INVALID_HANDLE;
    free(t->locate_expr);
    t->locate_expr = strdup(pucExpr ? pucExpr : "");
    return locate_from(t, 1, pbFound);
}

ACE_API int AdsContinue(intptr_t hTable, intptr_t *pbFound)
{
    ace_obj *t = ace_table(hTable);
    if (pbFound) *pbFound = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (!t->locate_expr) return ace_error(AE_INVALID_OPTION, "no Locate to continue");
    return locate_from(t, t->eof ? t->dbf->nrec + 1 : t->recno + 1, pbFound);
}

ACE_API int AdsUnlockTable(intptr_t hTable)
{
    return ace_table(hTable) ? AE_SUCCESS : AE_INVALID_HANDLE;
}

ACE_API int AdsFlushFileBuffers(intptr_t hTable)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    if (t->dbf->writable) fsync(t->dbf->fd);
    return AE_SUCCESS;
}

ACE_API int AdsIsTableEncrypted(intptr_t hTable, intptr_t *pbEncrypted)
{
    ace_obj *t = ace_table(hTable);
    if (pbEncrypted) *pbEncrypted = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (pbEncrypted) *pbEncrypted = t->dbf->encrypted;
    return AE_SUCCESS;
}

/* Encryption is not rebuilt: once a key is set, the records stay unreadable. */
ACE_API int AdsEnableEncryption(intptr_t hTable, const char *pucPassword)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    free(t->key);
    t->key = strdup(pucPassword ? pucPassword : "");
    return AE_SUCCESS;
}

/* no filter can be set on a table yet */
ACE_API int AdsGetFilter(intptr_t hTable, uint8_t *pucFilter, int32_t *pusLen)
{
    if (pusLen) *pusLen = 0;
    if (pucFilter) pucFilter[0] = 0;
    if (!ace_table(hTable)) return AE_INVALID_HANDLE;
    return ace_error(AE_NO_FILTER, NULL);
}
