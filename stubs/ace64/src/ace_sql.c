/* Stand-in for the Advantage Client Engine (ace64.dll): SQL statements, handed to SQLite.
 * Each "quoted" DBF file of a statement is loaded into an in-memory table (row id = record
 * number, deleted records left out, text COLLATE RTRIM so that blank padding does not count in
 * comparisons and ORDER BY), the statement runs there, and its result becomes a cursor: a
 * temporary DBF file read with the same navigation and field calls as a table. The cursor of
 * an ORDER BY with rows has one index order (the order of the result); an empty one has none.
 * Statement settings (table type, rights, lock type, passwords) change nothing here. */
#define _GNU_SOURCE                               /* strcasestr */
#include "ace64.h"
#include <ctype.h>
#include <sqlite3.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

ACE_API int AdsCloseTable(intptr_t hTable);

static ace_obj *stmt_of(intptr_t h)
{
    ace_obj *s = ace_get(h, OBJ_STMT);
    if (!s) ace_error(AE_INVALID_HANDLE, "statement %ld", (long)h);
    return s;
}

ACE_API int AdsCreateSQLStatement(intptr_t hConnect, intptr_t *phStatement)
{
    ace_obj *s;
    intptr_t h;
    if (phStatement) *phStatement = 0;
    if (hConnect && !ace_get(hConnect, OBJ_CONN)) return ace_error(AE_INVALID_HANDLE, "connection %ld", (long)hConnect);
    h = ace_new_handle(OBJ_STMT, &s);
    if (!h) return ace_error(AE_IO_ERROR, "memory");
    s->conn = hConnect;
    if (phStatement) *phStatement = h;
    return AE_SUCCESS;
}

static int stmt_setting(intptr_t h) { return stmt_of(h) ? AE_SUCCESS : AE_INVALID_HANDLE; }
ACE_API int AdsStmtSetTableType(intptr_t h, int v) { (void)v; return stmt_setting(h); }
ACE_API int AdsStmtSetTableRights(intptr_t h, int v) { (void)v; return stmt_setting(h); }
ACE_API int AdsStmtSetTableCharType(intptr_t h, int v) { (void)v; return stmt_setting(h); }
ACE_API int AdsStmtSetTableReadOnly(intptr_t h, int v) { (void)v; return stmt_setting(h); }
ACE_API int AdsStmtSetTableLockType(intptr_t h, int v) { (void)v; return stmt_setting(h); }
ACE_API int AdsClearSQLParams(intptr_t h) { return stmt_setting(h); }
/* encryption is not rebuilt: an encrypted table gives no rows whatever the password */
ACE_API int AdsStmtEnableEncryption(intptr_t h, const char *pucPassword) { (void)pucPassword; return stmt_setting(h); }
ACE_API int AdsStmtSetTablePassword(intptr_t h, const char *pucTableName, const char *pucPassword)
{
    (void)pucTableName; (void)pucPassword;
    return stmt_setting(h);
}

ACE_API int AdsPrepareSQL(intptr_t hStatement, const uint8_t *pucSQL)
{
    ace_obj *s = stmt_of(hStatement);
    if (!s) return AE_INVALID_HANDLE;
    free(s->sql);
    s->sql = strdup(ace_barg(pucSQL));
    return s->sql ? AE_SUCCESS : ace_error(AE_IO_ERROR, "memory");
}

/* closes the statement and the cursors it made */
ACE_API int AdsCloseSQLStatement(intptr_t hStatement)
{
    int i;
    if (!stmt_of(hStatement)) return AE_INVALID_HANDLE;
    for (i = 0; i < ace_handle_count(); i++) {
        intptr_t h = ace_handle_at(i, OBJ_TABLE);
        if (h && ace_get(h, OBJ_TABLE)->stmt == hStatement) AdsCloseTable(h);
    }
    ace_free_handle(hStatement);
    return AE_SUCCESS;
}

/* ---- loading DBF files ---- */

/* the file a quoted name stands for (relative names from the connection's folder), or NULL */
static char *table_file(intptr_t hConnect, const char *name)
{
    ace_obj *c = ace_get(hConnect, OBJ_CONN);
    size_t n = strlen(name);
    char *full, *r;
    if (!n) return NULL;
    if (!c || name[0] == '/' || name[0] == '\\' || name[1] == ':') return ace_resolve_path(name, 1, ".DBF");
    full = malloc(strlen(c->server) + n + 2);
    if (!full) return NULL;
    sprintf(full, "%s/%s", c->server, name);
    r = ace_resolve_path(full, 1, ".DBF");
    free(full);
    return r;
}

static int load_table(sqlite3 *db, const char *path, const char *name)
{
    dbf_file *f;
    sqlite3_stmt *st = NULL;
    uint8_t *buf = NULL;
    char *sql = NULL, *ins = NULL, txt[300];
    size_t sz;
    FILE *m;
    uint32_t r;
    int i, rc = dbf_open(path, 0, 1, &f);
    if (rc) return rc;

    m = open_memstream(&sql, &sz);
    fprintf(m, "CREATE TABLE %s (", name);
    for (i = 0; i < f->nfields; i++) {
        dbf_field *fd = &f->fields[i];
        fprintf(m, "%s\"%s\" ", i ? ", " : "", fd->name);
        switch (fd->type) {
        case 'N': case 'F': fprintf(m, "NUMERIC(%d,%d)", fd->len, fd->dec); break;
        case 'L': fputs("LOGICAL", m); break;
        case 'D': fputs("DATE", m); break;
        case 'I': fputs("INTEGER", m); break;
        case 'B': fputs("DOUBLE", m); break;
        case 'M': fputs("MEMO", m); break;
        default: fprintf(m, "CHAR(%d) COLLATE RTRIM", fd->len);
        }
    }
    fputs(")", m);
    fclose(m);
    m = open_memstream(&ins, &sz);
    fprintf(m, "INSERT INTO %s (rowid", name);  /* the row id is the record number */
    for (i = 0; i < f->nfields; i++) fprintf(m, ", \"%s\"", f->fields[i].name);
    fputs(") VALUES (?", m);
    for (i = 0; i < f->nfields; i++) fputs(", ?", m);
    fputs(")", m);
    fclose(m);

    if (sqlite3_exec(db, sql, NULL, NULL, NULL) != SQLITE_OK || sqlite3_prepare_v2(db, ins, -1, &st, NULL) != SQLITE_OK) {
        rc = ace_error(AE_SQL_ERROR, "%s", sqlite3_errmsg(db));
        goto done;
    }
    buf = malloc(f->reclen);
    if (!buf) { rc = ace_error(AE_IO_ERROR, "memory"); goto done; }
    sqlite3_exec(db, "BEGIN", NULL, NULL, NULL);
    for (r = 1; !f->encrypted && r <= f->nrec; r++) {
        if (dbf_read(f, r, buf) || buf[0] == '*') continue;
        sqlite3_reset(st);
        sqlite3_bind_int64(st, 1, r);
        for (i = 0; i < f->nfields; i++) {
            dbf_field *fd = &f->fields[i];
            const uint8_t *p = buf + fd->offset;
            int32_t iv;
            double dv;
            switch (fd->type) {
            case 'N': case 'F':
                snprintf(txt, sizeof txt, "%.*s", fd->len, (const char *)p);
                if (fd->dec) sqlite3_bind_double(st, i + 2, ace_strtod(txt, NULL));
                else sqlite3_bind_int64(st, i + 2, (sqlite3_int64)ace_strtod(txt, NULL));
                break;
            case 'L': sqlite3_bind_int(st, i + 2, *p && strchr("TtYy", *p) != NULL); break;
            case 'D':
                if (*p == ' ' || !*p) sqlite3_bind_null(st, i + 2);
                else sqlite3_bind_text(st, i + 2, (const char *)p, 8, SQLITE_TRANSIENT);
                break;
            case 'I': memcpy(&iv, p, 4); sqlite3_bind_int(st, i + 2, iv); break;
            case 'B': memcpy(&dv, p, 8); sqlite3_bind_double(st, i + 2, dv); break;
            case 'M': sqlite3_bind_null(st, i + 2); break;
            default: sqlite3_bind_text(st, i + 2, (const char *)p, fd->len, SQLITE_TRANSIENT);
            }
        }
        if (sqlite3_step(st) != SQLITE_DONE) { rc = ace_error(AE_SQL_ERROR, "%s", sqlite3_errmsg(db)); break; }
    }
    sqlite3_exec(db, "COMMIT", NULL, NULL, NULL);
done:
    sqlite3_finalize(st);
    free(buf);
    free(sql);
    free(ins);
    dbf_release(f);
    return rc;
}

/* Strips {static}, loads every quoted DBF file and puts the name of its table in its place.
 * Text in single quotes is left as it is. */
static int rewrite(sqlite3 *db, intptr_t hConnect, const char *in, char **out)
{
    char *res = NULL, **paths = NULL;
    size_t sz;
    int npaths = 0, rc = AE_SUCCESS, k;
    FILE *m = open_memstream(&res, &sz);
    const char *p = in;

    while (*p && !rc) {
        if (strncasecmp(p, "{static}", 8) == 0) { p += 8; continue; }
        if (*p == '\'') {
            const char *e = p + 1;
            while (*e && !(*e == '\'' && e[1] != '\'')) e += (*e == '\'' ? 2 : 1);
            fwrite(p, 1, (size_t)(e - p) + (*e ? 1 : 0), m);
            p = *e ? e + 1 : e;
            continue;
        }
        if (*p == '"') {
            const char *e = strchr(p + 1, '"');
            char name[4096], *path;
            size_t n = e ? (size_t)(e - p - 1) : 0;
            if (e && n < sizeof name) {
                memcpy(name, p + 1, n);
                name[n] = 0;
                while (n && name[n - 1] == ' ') name[--n] = 0;
                path = (n > 4 && strcasecmp(name + n - 4, ".DBF") == 0) ? table_file(hConnect, name) : NULL;
                if (path) {
                    for (k = 0; k < npaths && strcmp(paths[k], path) != 0; k++) ;
                    if (k == npaths) {
                        char **np = realloc(paths, sizeof(char *) * (npaths + 1)), tname[16];
                        if (!np) { free(path); rc = ace_error(AE_IO_ERROR, "memory"); break; }
                        paths = np;
                        paths[npaths++] = path;
                        snprintf(tname, sizeof tname, "_t%d", k + 1);
                        rc = load_table(db, path, tname);
                    } else free(path);
                    fprintf(m, "_t%d", k + 1);
                    p = e + 1;
                    continue;
                }
            }
        }
        fputc(*p++, m);
    }
    fclose(m);
    for (k = 0; k < npaths; k++) free(paths[k]);
    free(paths);
    if (rc) { free(res); return rc; }
    *out = res;
    return AE_SUCCESS;
}

/* ---- the result as a cursor ---- */

typedef struct { int type; sqlite3_int64 i; double d; char *s; int len; } cell;

typedef struct { char name[12]; char type; int len, dec; } column;

/* the DBF field of a result column: from its declared type, else from its values */
static void column_type(column *col, const char *decl, cell *cells, int nrows, int ncol, int c)
{
    int r, any_text = 0, any_float = 0, maxlen = 0, l = 0, d = 0;
    char txt[64];
    for (r = 0; r < nrows; r++) {
        cell *x = &cells[r * ncol + c];
        if (x->type == SQLITE_TEXT) any_text = 1, maxlen = x->len > maxlen ? x->len : maxlen;
        if (x->type == SQLITE_FLOAT) any_float = 1;
    }
    if (decl && strncasecmp(decl, "CHAR", 4) == 0) col->type = 'C', col->len = atoi(decl + 5);
    else if (decl && sscanf(decl, "NUMERIC(%d,%d)", &l, &d) == 2) col->type = 'N', col->len = l, col->dec = d;
    else if (decl && strcasecmp(decl, "LOGICAL") == 0) col->type = 'L', col->len = 1;
    else if (decl && strcasecmp(decl, "DATE") == 0) col->type = 'D', col->len = 8;
    else if (any_text || (decl && strcasecmp(decl, "MEMO") == 0)) col->type = 'C';
    else if (any_float || (decl && strcasecmp(decl, "DOUBLE") == 0)) col->type = 'N', col->len = 20, col->dec = 4;
    else col->type = 'N', col->len = 1;
    if (col->type == 'C') {
        if (maxlen > col->len) col->len = maxlen;
        if (col->len < 1) col->len = 1;
        if (col->len > 254) col->len = 254;
    } else if (col->type == 'N') {                /* wide enough for every value */
        for (r = 0; r < nrows; r++) {
            cell *x = &cells[r * ncol + c];
            int n = x->type == SQLITE_NULL ? 0 : ace_fmt_fixed(txt, sizeof txt, 0, col->dec, x->type == SQLITE_INTEGER ? (double)x->i : x->d);
            if (n > col->len) col->len = n > 20 ? 20 : n;
        }
    }
}

static void column_name(column *cols, int c, const char *given)
{
    char n[24];
    int k = 0, j;
    for (; given && *given && k < 10; given++)
        if (isalnum((unsigned char)*given) || *given == '_') n[k++] = (char)toupper((unsigned char)*given);
    n[k] = 0;
    for (j = 0; j < c && strcmp(cols[j].name, n) != 0; j++) ;
    if (!k || !isalpha((unsigned char)n[0]) || j < c) snprintf(n, sizeof n, "EXPR_%d", c + 1);
    strcpy(cols[c].name, n);
}

static void put_cell(dbf_field *fd, uint8_t *p, const cell *x)
{
    char txt[64];
    double v;
    switch (fd->type) {
    case 'C':
        if (x->type == SQLITE_TEXT) memcpy(p, x->s, x->len < fd->len ? x->len : fd->len);
        else if (x->type != SQLITE_NULL) {
            int n = x->type == SQLITE_INTEGER ? snprintf(txt, sizeof txt, "%lld", (long long)x->i) : ace_fmt_fixed(txt, sizeof txt, 0, 4, x->d);
            memcpy(p, txt, n < fd->len ? n : fd->len);
        }
        break;
    case 'N':
        if (x->type == SQLITE_NULL) break;
        v = x->type == SQLITE_INTEGER ? (double)x->i : x->type == SQLITE_FLOAT ? x->d : ace_strtod(x->s ? x->s : "0", NULL);
        if (ace_fmt_fixed(txt, sizeof txt, fd->len, fd->dec, v) == fd->len) memcpy(p, txt, fd->len);
        break;
    case 'L':
        if (x->type != SQLITE_NULL) *p = (x->type == SQLITE_INTEGER ? x->i != 0 : x->type == SQLITE_TEXT && x->len && strchr("TtYy1", x->s[0])) ? 'T' : 'F';
        break;
    case 'D':                                     /* a DATE column has numeric affinity: a date may come as a number */
        if (x->type == SQLITE_TEXT && x->len == 8) memcpy(p, x->s, 8);
        else if (x->type == SQLITE_INTEGER && snprintf(txt, sizeof txt, "%lld", (long long)x->i) == 8) memcpy(p, txt, 8);
        break;
    }
}

static int make_cursor(intptr_t hStatement, ace_obj *s, column *cols, int ncol, cell *cells, int nrows, int ordered, intptr_t *phCursor)
{
    static int counter;
    char path[] = "/tmp/ace64-cursor-XXXXXX.DBF", *fields = NULL, alias[16];
    size_t sz;
    FILE *m = open_memstream(&fields, &sz);
    dbf_file *f;
    uint8_t *buf;
    int c, r, fd, rc;
    intptr_t h;

    for (c = 0; c < ncol; c++) fprintf(m, "%s,%c,%d,%d;", cols[c].name, cols[c].type, cols[c].len, cols[c].dec);
    fclose(m);
    fd = mkstemps(path, 4);
    if (fd < 0) { free(fields); return ace_error(AE_IO_ERROR, "temporary file"); }
    close(fd);
    rc = dbf_create(path, fields, 0, &f);
    unlink(path);                                 /* the open file lives until the cursor closes */
    free(fields);
    if (rc) return rc;
    buf = malloc(f->reclen);
    for (r = 0; buf && !rc && r < nrows; r++) {
        if ((rc = dbf_append(f)) != 0) break;
        dbf_read(f, f->nrec, buf);
        for (c = 0; c < ncol; c++) put_cell(&f->fields[c], buf + f->fields[c].offset, &cells[r * ncol + c]);
        rc = dbf_write(f, f->nrec, buf);
    }
    free(buf);
    if (rc) { dbf_release(f); return rc; }
    snprintf(alias, sizeof alias, "CUR%d", ++counter);
    if ((rc = ace_new_table(s->conn, f, alias, alias, 1, &h)) != 0) return rc;
    ace_get(h, OBJ_TABLE)->stmt = hStatement;
    if (ordered && nrows > 0) ix_add(h, "ORDERBY", "RECNO()", 0, NULL);
    *phCursor = h;
    return AE_SUCCESS;
}

static int has_order_by(const char *sql)
{
    const char *p;
    for (p = sql; (p = strcasestr(p, "ORDER")) != NULL; p += 5) {
        const char *q = p + 5;
        if (p > sql && (isalnum((unsigned char)p[-1]) || p[-1] == '_')) continue;
        if (!isspace((unsigned char)*q)) continue;
        while (isspace((unsigned char)*q)) q++;
        if (strncasecmp(q, "BY", 2) == 0 && !isalnum((unsigned char)q[2])) return 1;
    }
    return 0;
}

/* a statement without result columns runs on the loaded copies and gives no cursor */
ACE_API int AdsExecuteSQL(intptr_t hStatement, intptr_t *phCursor)
{
    ace_obj *s = stmt_of(hStatement);
    sqlite3 *db = NULL;
    sqlite3_stmt *st = NULL;
    char *sql = NULL;
    cell *cells = NULL;
    column *cols = NULL;
    int rc, ncol = 0, nrows = 0, cap = 0, c, step;

    if (phCursor) *phCursor = 0;
    if (!s) return AE_INVALID_HANDLE;
    if (!s->sql) return ace_error(AE_SQL_ERROR, "no statement prepared");
    if (sqlite3_open(":memory:", &db) != SQLITE_OK) { sqlite3_close(db); return ace_error(AE_SQL_ERROR, "sqlite"); }
    if ((rc = rewrite(db, s->conn, s->sql, &sql)) != 0) goto done;
    if (sqlite3_prepare_v2(db, sql, -1, &st, NULL) != SQLITE_OK) { rc = ace_error(AE_SQL_ERROR, "%s", sqlite3_errmsg(db)); goto done; }
    ncol = sqlite3_column_count(st);
    while ((step = sqlite3_step(st)) == SQLITE_ROW) {
        if (!ncol) continue;
        if (nrows == cap) {
            cell *nc = realloc(cells, sizeof(cell) * ncol * (cap = cap ? cap * 2 : 16));
            if (!nc) { rc = ace_error(AE_IO_ERROR, "memory"); goto done; }
            cells = nc;
        }
        for (c = 0; c < ncol; c++) {
            cell *x = &cells[nrows * ncol + c];
            memset(x, 0, sizeof *x);
            x->type = sqlite3_column_type(st, c);
            if (x->type == SQLITE_INTEGER) x->i = sqlite3_column_int64(st, c);
            else if (x->type == SQLITE_FLOAT) x->d = sqlite3_column_double(st, c);
            else if (x->type != SQLITE_NULL) {
                x->type = SQLITE_TEXT;
                x->len = sqlite3_column_bytes(st, c);
                x->s = malloc(x->len + 1);
                if (x->s) memcpy(x->s, sqlite3_column_text(st, c), x->len), x->s[x->len] = 0;
                else x->len = 0;
            }
        }
        nrows++;
    }
    if (step != SQLITE_DONE) { rc = ace_error(AE_SQL_ERROR, "%s", sqlite3_errmsg(db)); goto done; }
    if (!ncol) goto done;
    cols = calloc(ncol, sizeof *cols);
    if (!cols) { rc = ace_error(AE_IO_ERROR, "memory"); goto done; }
    for (c = 0; c < ncol; c++) {
        column_name(cols, c, sqlite3_column_name(st, c));
        column_type(&cols[c], sqlite3_column_decltype(st, c), cells, nrows, ncol, c);
    }
    rc = make_cursor(hStatement, s, cols, ncol, cells, nrows, has_order_by(sql), phCursor);
done:
    for (c = 0; cells && c < nrows * ncol; c++) free(cells[c].s);
    free(cells);
    free(cols);
    sqlite3_finalize(st);
    sqlite3_close(db);
    free(sql);
    return rc;
}
