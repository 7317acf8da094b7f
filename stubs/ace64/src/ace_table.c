/* Stand-in for the Advantage Client Engine (ace64.dll): tables (open, create, close, look-ups),
 * navigation in record order or in an index order (with its scopes), append/delete, Locate,
 * filters (AdsSetFilter) and AOFs. Deleted records are hidden when AdsShowDeleted(0) is in force. */
#include "ace64.h"
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

ace_obj *ace_table_order(intptr_t h, ace_obj **ix)
{
    ace_obj *t = ace_get(h, OBJ_TABLE), *i = NULL;
    if (!t && (i = ace_get(h, OBJ_INDEX)) != NULL) t = ace_get(i->table, OBJ_TABLE);
    if (!t) ace_error(AE_INVALID_HANDLE, "table %ld", (long)h);
    if (ix) *ix = t ? i : NULL;
    return t;
}

ace_obj *ace_table(intptr_t h)
{
    return ace_table_order(h, NULL);
}

/* filters: 0 only the deleted flag, 1 also the filter and the AOF */
int ace_visible_opt(ace_obj *t, uint32_t rec, int filters)
{
    uint8_t *buf;
    int a = 1, b = 1;
    if (!g_show_deleted && dbf_is_deleted(t->dbf, rec)) return 0;
    if (!filters || (!t->filter && !t->aof)) return 1;
    buf = malloc(t->dbf->reclen);
    if (!buf || dbf_read(t->dbf, rec, buf)) { free(buf); return 0; }
    if (t->filter && expr_eval_bool(t, rec, buf, t->filter, &a)) a = 0;
    if (a && t->aof && expr_eval_bool(t, rec, buf, t->aof, &b)) b = 0;
    free(buf);
    return a && b;
}

int ace_visible(ace_obj *t, uint32_t rec)
{
    return ace_visible_opt(t, rec, 1);
}

/* positions: record order (ix NULL) or the index order */
static uint32_t nav_count(ace_obj *t, ace_obj *ix) { return ix ? ix->n : t->dbf->nrec; }
static uint32_t nav_rec(ace_obj *ix, uint32_t i) { return ix ? ix->order[i] : i + 1; }
static int nav_ok(ace_obj *t, ace_obj *ix, uint32_t i) { return ace_visible(t, nav_rec(ix, i)) && (!ix || ix_in_scope(ix, i)); }

/* position of the current record; the count at EOF */
static uint32_t nav_pos(ace_obj *t, ace_obj *ix)
{
    if (t->eof || t->recno < 1 || t->recno > t->dbf->nrec) return nav_count(t, ix);
    return ix ? ix->pos_of[t->recno - 1] : t->recno - 1;
}

void ace_go_top(ace_obj *t, ace_obj *ix)
{
    uint32_t i, n;
    if (ix) ix_refresh(ix);
    n = nav_count(t, ix);
    for (i = 0; i < n; i++)
        if (nav_ok(t, ix, i)) { t->recno = nav_rec(ix, i); t->bof = t->eof = 0; return; }
    t->recno = t->dbf->nrec + 1;
    t->bof = t->eof = 1;
}

void ace_skip(ace_obj *t, ace_obj *ix, int32_t n)
{
    uint32_t i, cnt;
    int64_t j;
    if (ix) ix_refresh(ix);
    cnt = nav_count(t, ix);
    if (n > 0) {
        t->bof = 0;
        while (n-- > 0 && !t->eof) {
            for (i = nav_pos(t, ix) + 1; i < cnt && !nav_ok(t, ix, i); i++) ;
            if (i >= cnt) { t->recno = t->dbf->nrec + 1; t->eof = 1; }
            else t->recno = nav_rec(ix, i);
        }
    } else if (n < 0) {
        while (n++ < 0) {
            for (j = (int64_t)nav_pos(t, ix) - 1; j >= 0 && !nav_ok(t, ix, (uint32_t)j); j--) ;
            if (j < 0) {                       /* before the first record: BOF on the first one */
                ace_go_top(t, ix);
                t->bof = 1;
                return;
            }
            t->recno = nav_rec(ix, (uint32_t)j);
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

int ace_new_table(intptr_t hConnect, dbf_file *f, const char *given, const char *alias, int readonly, intptr_t *phTable)
{
    ace_obj *t;
    intptr_t h = ace_new_handle(OBJ_TABLE, &t);
    if (!h) { dbf_release(f); return ace_error(AE_IO_ERROR, "memory"); }
    t->dbf = f;
    t->conn = hConnect;
    t->readonly = readonly || !f->writable;
    t->given_name = strdup(given);
    default_alias(t->alias, sizeof t->alias, alias, given);
    ace_go_top(t, NULL);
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
    if (!rc) rc = ace_new_table(hConnect, f, pucName, pucAlias, (ulOptions & ADS_READONLY) != 0, phTable);
    if (!rc) ix_load_tags(*phTable, path);        /* the tags of its structural .CDX */
    free(path);
    return rc;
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
    return ace_new_table(hConnect, f, name, alias, 0, phTable);
}

ACE_API int AdsCloseTable(intptr_t hTable)
{
    ace_obj *t = ace_get(hTable, OBJ_TABLE);
    if (!t) return ace_error(AE_INVALID_HANDLE, "table %ld", (long)hTable);
    ix_close_all(t);
    dbf_release(t->dbf);
    ace_free_handle(hTable);
    return AE_SUCCESS;
}

ACE_API int AdsCloseAllTables(void)
{
    int i;
    for (i = 0; i < ace_handle_count(); i++) {
        intptr_t h = ace_handle_at(i, OBJ_TABLE);
        if (h) AdsCloseTable(h);
    }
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

/* a SQL cursor names its statement; tables opened here come from none */
ACE_API int AdsGetSQLStatementHandle(intptr_t hCursor, intptr_t *phStatement)
{
    ace_obj *t = ace_table(hCursor);
    if (phStatement) *phStatement = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (!t->stmt) return ace_error(AE_INVALID_HANDLE, "not a SQL cursor");
    if (phStatement) *phStatement = t->stmt;
    return AE_SUCCESS;
}

ACE_API int AdsGetAllIndexes(intptr_t hTable, intptr_t *ahIndex, int32_t *pusArrayLen)
{
    ace_obj *t = ace_table(hTable);
    int i;
    if (!t) { if (pusArrayLen) *pusArrayLen = 0; return AE_INVALID_HANDLE; }
    if (!pusArrayLen) return ace_error(AE_INVALID_OPTION, "no length");
    if (*pusArrayLen < t->nix) { *pusArrayLen = t->nix; return ace_error(AE_INSUFFICIENT_BUFFER, NULL); }
    for (i = 0; i < t->nix; i++) ahIndex[i] = t->ix[i];
    *pusArrayLen = t->nix;
    return AE_SUCCESS;
}

/* IGNOREFILTERS: every record in the file; RESPECTSCOPES: records not hidden as deleted, within
 * the scopes of an index handle; RESPECTFILTERS: also those the filter and AOF let through */
ACE_API int AdsGetRecordCount(intptr_t hTable, uint16_t usFilterOption, intptr_t *pulCount)
{
    ace_obj *ix, *t = ace_table_order(hTable, &ix);
    uint32_t i, n = 0;
    if (pulCount) *pulCount = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (usFilterOption == ADS_IGNOREFILTERS) n = t->dbf->nrec;
    else {
        if (ix) ix_refresh(ix);
        for (i = 0; i < nav_count(t, ix); i++)
            if (ace_visible_opt(t, nav_rec(ix, i), usFilterOption == ADS_RESPECTFILTERS) && (!ix || ix_in_scope(ix, i))) n++;
    }
    if (pulCount) *pulCount = n;
    return AE_SUCCESS;
}

ACE_API int AdsGotoTop(intptr_t hObj)
{
    ace_obj *ix, *t = ace_table_order(hObj, &ix);
    if (!t) return AE_INVALID_HANDLE;
    ace_go_top(t, ix);
    return AE_SUCCESS;
}

ACE_API int AdsSkip(intptr_t hObj, int lRecs)
{
    ace_obj *ix, *t = ace_table_order(hObj, &ix);
    if (!t) return AE_INVALID_HANDLE;
    ace_skip(t, ix, lRecs);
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

/* a record the filter, AOF, deleted flag or the scope of an index handle hides gives EOF */
ACE_API int AdsGotoRecord(intptr_t hTable, int ulRec)
{
    ace_obj *ix, *t = ace_table_order(hTable, &ix);
    if (!t) return AE_INVALID_HANDLE;
    if (ix) ix_refresh(ix);
    if (ulRec >= 1 && (uint32_t)ulRec <= t->dbf->nrec && ace_visible(t, ulRec) && (!ix || ix_in_scope(ix, ix->pos_of[ulRec - 1]))) {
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

/* the expression comes through a string parameter: UTF-8 under Mono, where .NET on Windows hands
 * ANSI text; it is compared in the tables' code page (1252) */
ACE_API int AdsLocate(intptr_t hTable, const char *pucExpr, int bForward, intptr_t *pbFound)
{
    ace_obj *t = ace_table(hTable);
    char *in = (char *)(pucExpr ? pucExpr : ""), *out;
    size_t inlen = strlen(in), outlen = inlen;
    iconv_t cd;
    (void)bForward;
    if (pbFound) *pbFound = 0;
    if (!t) return AE_INVALID_HANDLE;
    free(t->locate_expr);
    t->locate_expr = out = calloc(inlen + 1, 1);
    cd = iconv_open("CP1252", "UTF-8");
    iconv(cd, &in, &inlen, &out, &outlen);
    iconv_close(cd);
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

/* the condition is tried on a blank record first: a wrong one is refused and the old one stays */
static int set_condition(intptr_t hTable, const uint8_t *pucExpr, int aof)
{
    ace_obj *t = ace_table(hTable);
    const char *e = ace_barg(pucExpr);
    char **slot;
    int rc;
    if (!t) return AE_INVALID_HANDLE;
    slot = aof ? &t->aof : &t->filter;
    if (*e && (rc = expr_check(t, e, 1)) != 0) return rc;
    free(*slot);
    *slot = *e ? strdup(e) : NULL;
    return AE_SUCCESS;
}

/* the filter belongs to the table, whichever of its handles is given; an empty one clears it */
ACE_API int AdsSetFilter(intptr_t hTable, const uint8_t *pucFilter)
{
    return set_condition(hTable, pucFilter, 0);
}

ACE_API int AdsGetFilter(intptr_t hTable, uint8_t *pucFilter, int32_t *pusLen)
{
    ace_obj *t = ace_table(hTable);
    if (!t) { if (pusLen) *pusLen = 0; return AE_INVALID_HANDLE; }
    if (!t->filter) {
        if (pusLen) *pusLen = 0;
        if (pucFilter) pucFilter[0] = 0;
        return ace_error(AE_NO_FILTER, NULL);
    }
    return ace_put_string(t->filter, strlen(t->filter), pucFilter, pusLen);
}

/* the option (resolve immediately, ...) changes nothing here */
ACE_API int AdsSetAOF(intptr_t hTable, const uint8_t *pucFilter, int usOptions)
{
    (void)usOptions;
    return set_condition(hTable, pucFilter, 1);
}

ACE_API int AdsClearAOF(intptr_t hTable)
{
    ace_obj *t = ace_table(hTable);
    if (!t) return AE_INVALID_HANDLE;
    if (!t->aof) return ace_error(AE_NO_AOF, NULL);
    free(t->aof);
    t->aof = NULL;
    return AE_SUCCESS;
}
