/* Stand-in for the Advantage Client Engine (ace64.dll): index orders, seek and scopes.
 * An order is built in memory from its key expression (again whenever the table has changed).
 * The tag definitions are kept in a plain text file under the .CDX name, one line per tag:
 * "TAG <name> <options> <key expression>". Real FoxPro CDX files are not read. */
#include "ace64.h"
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define KEYMAX 1024

ACE_API int AdsCloseIndex(intptr_t hIndex);

static ace_obj *index_of(intptr_t h)
{
    ace_obj *ix = ace_get(h, OBJ_INDEX);
    if (!ix) ace_error(AE_NO_INDEX, "index %ld", (long)h);
    return ix;
}

typedef struct { char *key; int len; uint32_t rec; } entry;

static int cmp_key(const char *a, int alen, const char *b, int blen)
{
    int c = memcmp(a, b, alen < blen ? alen : blen);
    return c ? c : alen - blen;
}

static int cmp_entry(const void *x, const void *y)
{
    const entry *a = x, *b = y;
    int c = cmp_key(a->key, a->len, b->key, b->len);
    return c ? c : (a->rec > b->rec) - (a->rec < b->rec);
}

static void drop_order(ace_obj *ix)
{
    uint32_t k;
    for (k = 0; ix->keys && k < ix->n; k++) free(ix->keys[k]);
    free(ix->keys);
    free(ix->order);
    free(ix->pos_of);
    ix->keys = NULL;
    ix->order = ix->pos_of = NULL;
    ix->n = 0;
    ix->built = 0;
}

/* sorts every record by key (then record number); UNIQUE keeps the first record of each key,
 * DESCENDING reverses the order */
int ix_refresh(ace_obj *ix)
{
    ace_obj *t = ace_get(ix->table, OBJ_TABLE);
    dbf_file *f;
    entry *e;
    uint8_t *buf;
    uint32_t r, n = 0, k, *map;
    char key[KEYMAX];
    int len, desc = (ix->options & ADS_DESCENDING) != 0;

    if (!t) return ace_error(AE_INVALID_HANDLE, "index without table");
    f = t->dbf;
    if (ix->built && ix->built_gen == f->gen && ix->built_nrec == f->nrec) return AE_SUCCESS;
    drop_order(ix);
    e = calloc(f->nrec ? f->nrec : 1, sizeof *e);
    map = calloc(f->nrec ? f->nrec : 1, sizeof *map);
    buf = malloc(f->reclen);
    ix->order = calloc(f->nrec ? f->nrec : 1, sizeof(uint32_t));
    ix->pos_of = calloc(f->nrec ? f->nrec : 1, sizeof(uint32_t));
    ix->keys = calloc(f->nrec ? f->nrec : 1, sizeof(char *));
    if (!e || !map || !buf || !ix->order || !ix->pos_of || !ix->keys) {
        free(e); free(map); free(buf);
        drop_order(ix);
        return ace_error(AE_IO_ERROR, "memory");
    }
    for (r = 1; r <= f->nrec; r++) {
        if (dbf_read(f, r, buf) || expr_eval_key(t, r, buf, ix->expr, key, sizeof key, &len)) len = 0;
        e[r - 1].key = malloc(len + 1);
        if (e[r - 1].key) memcpy(e[r - 1].key, key, len), e[r - 1].key[len] = 0;
        else len = 0;
        e[r - 1].len = len;
        e[r - 1].rec = r;
    }
    free(buf);
    qsort(e, f->nrec, sizeof *e, cmp_entry);
    for (k = 0; k < f->nrec; k++) {
        if ((ix->options & ADS_UNIQUE) && n && cmp_key(e[k].key, e[k].len, ix->keys[n - 1], (int)strlen(ix->keys[n - 1])) == 0) {
            map[e[k].rec - 1] = n - 1;          /* a later record of the same key: not in the order */
            free(e[k].key);
            continue;
        }
        map[e[k].rec - 1] = n;
        ix->keys[n] = e[k].key ? e[k].key : strdup("");
        ix->order[n] = e[k].rec;
        n++;
    }
    free(e);
    ix->n = n;
    if (desc) {
        for (k = 0; k < n / 2; k++) {
            char *tk = ix->keys[k];
            uint32_t tr = ix->order[k];
            ix->keys[k] = ix->keys[n - 1 - k];
            ix->order[k] = ix->order[n - 1 - k];
            ix->keys[n - 1 - k] = tk;
            ix->order[n - 1 - k] = tr;
        }
    }
    for (r = 0; r < f->nrec; r++) ix->pos_of[r] = desc ? n - 1 - map[r] : map[r];
    free(map);
    ix->built = 1;
    ix->built_gen = f->gen;
    ix->built_nrec = f->nrec;
    return AE_SUCCESS;
}

/* a key is in scope when its first bytes (as many as the scope has) are within the bounds;
 * on a descending order the top bound is the high one */
int ix_in_scope(ace_obj *ix, uint32_t pos)
{
    const char *k = ix->keys[pos];
    int klen = (int)strlen(k), b;
    for (b = 0; b < 2; b++) {
        int c, n;
        if (!ix->scope[b]) continue;
        n = ix->scope_len[b];
        c = cmp_key(k, klen < n ? klen : n, ix->scope[b], n);
        if ((ix->options & ADS_DESCENDING) ? b == 1 : b == 0) { if (c < 0) return 0; }
        else if (c > 0) return 0;
    }
    return 1;
}

/* a new index handle on the table; the order is built when it is first used */
int ix_add(intptr_t hTable, const char *tag, const char *expr, int options, intptr_t *phIndex)
{
    ace_obj *t = ace_get(hTable, OBJ_TABLE), *ix;
    intptr_t h, *list;
    if (!t) return ace_error(AE_INVALID_HANDLE, "table %ld", (long)hTable);
    list = realloc(t->ix, sizeof(intptr_t) * (t->nix + 1));
    if (!list) return ace_error(AE_IO_ERROR, "memory");
    t->ix = list;
    h = ace_new_handle(OBJ_INDEX, &ix);
    if (!h) return ace_error(AE_IO_ERROR, "memory");
    ix->table = hTable;
    snprintf(ix->tag, sizeof ix->tag, "%s", tag);
    ix->expr = strdup(expr);
    ix->options = options;
    t->ix[t->nix++] = h;
    if (phIndex) *phIndex = h;
    return AE_SUCCESS;
}

void ix_close_all(ace_obj *t)
{
    while (t->nix > 0) AdsCloseIndex(t->ix[t->nix - 1]);
}

/* the structural tag file: the table's name with .CDX (.cdx for a lower-case .dbf) */
static char *cdx_name(const char *dbf_path)
{
    const char *dot = strrchr(dbf_path, '.'), *slash = strrchr(dbf_path, '/');
    size_t n = (dot && (!slash || dot > slash)) ? (size_t)(dot - dbf_path) : strlen(dbf_path);
    char *p = malloc(n + 5);
    if (!p) return NULL;
    memcpy(p, dbf_path, n);
    strcpy(p + n, (dot && dot[1] >= 'a' && dot[1] <= 'z') ? ".cdx" : ".CDX");
    return p;
}

static int parse_tag(char *line, char **tag, int *options, char **expr)
{
    char *save = NULL, *w = strtok_r(line, " \t\r\n", &save);
    if (!w || strcmp(w, "TAG") != 0) return 0;
    *tag = strtok_r(NULL, " \t\r\n", &save);
    w = strtok_r(NULL, " \t\r\n", &save);
    *expr = strtok_r(NULL, "\r\n", &save);
    if (!*tag || !w || !*expr) return 0;
    *options = atoi(w);
    while (**expr == ' ') (*expr)++;
    return 1;
}

void ix_load_tags(intptr_t hTable, const char *dbf_path)
{
    char *cdx = cdx_name(dbf_path), *path, line[2048], *tag, *expr;
    FILE *fp;
    int options;
    if (!cdx) return;
    path = ace_resolve_path(cdx, 1, NULL);
    free(cdx);
    if (!path) return;
    fp = fopen(path, "r");
    free(path);
    if (!fp) return;
    while (fgets(line, sizeof line, fp))
        if (parse_tag(line, &tag, &options, &expr)) ix_add(hTable, tag, expr, options, NULL);
    fclose(fp);
}

/* writes the tag into the tag file, in place of a tag of the same name */
static int save_tag(const char *cdx, const char *tag, int options, const char *expr)
{
    char *path = ace_resolve_path(cdx, 0, NULL), *old = NULL, line[2048], copy[2048], *t2, *e2;
    size_t oldlen = 0;
    FILE *fp;
    int o2;
    if (!path) return ace_error(AE_FILE_NOT_FOUND, "%s", cdx);
    if ((fp = fopen(path, "r")) != NULL) {
        FILE *mem = open_memstream(&old, &oldlen);
        while (mem && fgets(line, sizeof line, fp)) {
            strcpy(copy, line);
            if (parse_tag(copy, &t2, &o2, &e2) && strcasecmp(t2, tag) == 0) continue;
            fputs(line, mem);
        }
        if (mem) fclose(mem);
        fclose(fp);
    }
    fp = fopen(path, "w");
    free(path);
    if (!fp) { free(old); return ace_error(AE_IO_ERROR, "%s", cdx); }
    if (old) fputs(old, fp);
    fprintf(fp, "TAG %s %d %s\n", tag, options, expr);
    free(old);
    return fclose(fp) == 0 ? AE_SUCCESS : ace_error(AE_IO_ERROR, "%s", cdx);
}

/* pucFileName empty: the structural .CDX of the table; a name without a folder: beside the table.
 * The FOR and WHILE conditions are not kept. */
ACE_API int AdsCreateIndex(intptr_t hObj, const uint8_t *pucFileName, const uint8_t *pucTag, const uint8_t *pucKeyExpr,
                           const uint8_t *pucCondition, const uint8_t *pucWhile, int ulOptions, intptr_t *phIndex)
{
    ace_obj *t = ace_table(hObj);
    char file[4096], tag[32], *cdx;
    const char *expr;
    intptr_t h;
    int rc, i;
    (void)pucCondition; (void)pucWhile;

    if (phIndex) *phIndex = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (ace_get(hObj, OBJ_INDEX)) hObj = ace_get(hObj, OBJ_INDEX)->table;
    snprintf(file, sizeof file, "%s", ace_barg(pucFileName));
    snprintf(tag, sizeof tag, "%s", ace_barg(pucTag));
    expr = ace_barg(pucKeyExpr);
    if (!*tag || strchr(tag, ' ')) return ace_error(AE_INVALID_OPTION, "tag name \"%s\"", tag);
    if ((rc = expr_check(t, expr, 0)) != 0) return rc;
    if (!*file) cdx = cdx_name(t->dbf->path);
    else if (!strchr(file, '/') && !strchr(file, '\\')) {
        const char *slash = strrchr(t->dbf->path, '/');
        size_t n = slash ? (size_t)(slash - t->dbf->path + 1) : 0;
        cdx = malloc(n + strlen(file) + 1);
        if (cdx) memcpy(cdx, t->dbf->path, n), strcpy(cdx + n, file);
    } else cdx = strdup(file);
    if (!cdx) return ace_error(AE_IO_ERROR, "memory");
    rc = save_tag(cdx, tag, ulOptions & (ADS_UNIQUE | ADS_DESCENDING), expr);
    free(cdx);
    if (rc) return rc;
    for (i = 0; i < t->nix; i++)                  /* a tag of the same name is replaced */
        if (strcasecmp(ace_get(t->ix[i], OBJ_INDEX)->tag, tag) == 0) { AdsCloseIndex(t->ix[i]); break; }
    rc = ix_add(hObj, tag, expr, ulOptions & (ADS_UNIQUE | ADS_DESCENDING), &h);
    if (!rc && phIndex) *phIndex = h;
    return rc;
}

/* the handle leaves the table's list; the tag stays in the tag file */
ACE_API int AdsCloseIndex(intptr_t hIndex)
{
    ace_obj *ix = index_of(hIndex), *t;
    int i;
    if (!ix) return AE_NO_INDEX;
    if ((t = ace_get(ix->table, OBJ_TABLE)) != NULL)
        for (i = 0; i < t->nix; i++)
            if (t->ix[i] == hIndex) { memmove(t->ix + i, t->ix + i + 1, sizeof(intptr_t) * (t->nix - i - 1)); t->nix--; break; }
    ace_free_handle(hIndex);
    return AE_SUCCESS;
}

ACE_API int AdsGetIndexHandle(intptr_t hTable, const uint8_t *pucIndexOrder, intptr_t *phIndex)
{
    ace_obj *t = ace_table(hTable);
    const char *name = ace_barg(pucIndexOrder);
    int i;
    if (phIndex) *phIndex = 0;
    if (!t) return AE_INVALID_HANDLE;
    for (i = 0; i < t->nix; i++)
        if (strcasecmp(ace_get(t->ix[i], OBJ_INDEX)->tag, name) == 0) { if (phIndex) *phIndex = t->ix[i]; return AE_SUCCESS; }
    return ace_error(AE_TAG_NOT_FOUND, "\"%s\"", name);
}

ACE_API int AdsGetIndexHandleByOrder(intptr_t hTable, int usIndexOrder, intptr_t *phIndex)
{
    ace_obj *t = ace_table(hTable);
    if (phIndex) *phIndex = 0;
    if (!t) return AE_INVALID_HANDLE;
    if (usIndexOrder < 1 || usIndexOrder > t->nix) return ace_error(AE_TAG_NOT_FOUND, "order %d", usIndexOrder);
    if (phIndex) *phIndex = t->ix[usIndexOrder - 1];
    return AE_SUCCESS;
}

ACE_API int AdsGetIndexOrderByHandle(intptr_t hIndex, intptr_t *pusIndexOrder)
{
    ace_obj *ix = index_of(hIndex), *t;
    int i;
    if (pusIndexOrder) *pusIndexOrder = 0;
    if (!ix) return AE_NO_INDEX;
    t = ace_get(ix->table, OBJ_TABLE);
    for (i = 0; t && i < t->nix; i++)
        if (t->ix[i] == hIndex && pusIndexOrder) *pusIndexOrder = i + 1;
    return AE_SUCCESS;
}

ACE_API int AdsGetIndexName(intptr_t hIndex, uint8_t *pucName, int32_t *pusLen)
{
    ace_obj *ix = index_of(hIndex);
    if (!ix) { if (pusLen) *pusLen = 0; return AE_NO_INDEX; }
    return ace_put_string(ix->tag, strlen(ix->tag), pucName, pusLen);
}

ACE_API int AdsGetIndexExpr(intptr_t hIndex, uint8_t *pucExpr, int32_t *pusLen)
{
    ace_obj *ix = index_of(hIndex);
    if (!ix) { if (pusLen) *pusLen = 0; return AE_NO_INDEX; }
    return ace_put_string(ix->expr, strlen(ix->expr), pucExpr, pusLen);
}

/* every tag lives in a compound (multi-tag) file */
ACE_API int AdsIsIndexCompound(intptr_t hIndex, intptr_t *pbCompound)
{
    if (pbCompound) *pbCompound = 0;
    if (!index_of(hIndex)) return AE_NO_INDEX;
    if (pbCompound) *pbCompound = 1;
    return AE_SUCCESS;
}

ACE_API int AdsIsIndexDescending(intptr_t hIndex, intptr_t *pbDescending)
{
    ace_obj *ix = index_of(hIndex);
    if (pbDescending) *pbDescending = 0;
    if (!ix) return AE_NO_INDEX;
    if (pbDescending) *pbDescending = (ix->options & ADS_DESCENDING) != 0;
    return AE_SUCCESS;
}

/* usScopeOption 1 top, 2 bottom; the bound is compared on its own length */
ACE_API int AdsSetScope(intptr_t hIndex, uint16_t usScopeOption, const uint8_t *pucScope, int usScopeLen, int usDataType)
{
    ace_obj *ix = index_of(hIndex);
    const char *v = ace_barg(pucScope);
    int b = usScopeOption - 1, n = (int)strlen(v);
    (void)usDataType;
    if (!ix) return AE_NO_INDEX;
    if (b < 0 || b > 1) return ace_error(AE_INVALID_OPTION, "scope option %d", usScopeOption);
    if (usScopeLen >= 0 && usScopeLen < n) n = usScopeLen;
    free(ix->scope[b]);
    ix->scope[b] = malloc(n + 1);
    if (!ix->scope[b]) return ace_error(AE_IO_ERROR, "memory");
    memcpy(ix->scope[b], v, n);
    ix->scope[b][n] = 0;
    ix->scope_len[b] = n;
    return AE_SUCCESS;
}

ACE_API int AdsGetScope(intptr_t hIndex, int usScopeOption, uint8_t *pucScope, int32_t *pusBufLen)
{
    ace_obj *ix = index_of(hIndex);
    int b = usScopeOption - 1;
    if (!ix) return AE_NO_INDEX;
    if (b < 0 || b > 1) return ace_error(AE_INVALID_OPTION, "scope option %d", usScopeOption);
    if (!ix->scope[b]) return ace_put_string("", 0, pucScope, pusBufLen);
    return ace_put_string(ix->scope[b], ix->scope_len[b], pucScope, pusBufLen);
}

/* every seek is hard here: the first record of the order whose key starts with the given bytes,
 * else EOF */
ACE_API int AdsSeek(intptr_t hIndex, const uint8_t *pucKey, int usKeyLen, int usDataType, int usSeekType, intptr_t *pbFound)
{
    ace_obj *ix = index_of(hIndex), *t;
    const char *key = ace_barg(pucKey);
    int n = (int)strlen(key), rc;
    uint32_t i;
    (void)usDataType; (void)usSeekType;
    if (pbFound) *pbFound = 0;
    if (!ix) return AE_NO_INDEX;
    t = ace_get(ix->table, OBJ_TABLE);
    if (usKeyLen >= 0 && usKeyLen < n) n = usKeyLen;
    if ((rc = ix_refresh(ix)) != 0) return rc;
    for (i = 0; i < ix->n; i++) {
        if ((int)strlen(ix->keys[i]) < n || memcmp(ix->keys[i], key, n) != 0) continue;
        if (!ace_visible(t, ix->order[i]) || !ix_in_scope(ix, i)) continue;
        t->recno = ix->order[i];
        t->bof = t->eof = 0;
        if (pbFound) *pbFound = 1;
        return AE_SUCCESS;
    }
    t->recno = t->dbf->nrec + 1;
    t->eof = 1;
    return AE_SUCCESS;
}
