/* Stand-in for the Advantage Client Engine (ace64.dll): xBase expressions on one record, as
 * Locate, filters and index keys use them. Fields, 'text' and "text", numbers, .T./.F.;
 * = (prefix compare for text), == <> != # < > <= >= $, + - * /, .AND. .OR. .NOT. !, and UPPER
 * LOWER TRIM RTRIM LTRIM ALLTRIM SUBSTR LEFT RIGHT STR VAL DTOS CTOD IIF EMPTY DELETED() RECNO().
 * Dates are YYYYMMDD text. */
#include "ace64.h"
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define VMAX 1024
enum { V_STR, V_NUM, V_LOG };
typedef struct { int type; double num; int len; char str[VMAX]; } value;

typedef struct {
    const char *s;
    size_t pos;
    ace_obj *t;
    uint32_t recno;
    const uint8_t *rec;
    int err;
} parser;

static int expr_or(parser *p, value *v);

static void skip_ws(parser *p) { while (p->s[p->pos] == ' ' || p->s[p->pos] == '\t') p->pos++; }

static int accept(parser *p, const char *tok)
{
    size_t n = strlen(tok);
    skip_ws(p);
    if (strncasecmp(p->s + p->pos, tok, n) == 0) {
        /* a word operator or name must not run on into a longer word */
        if (isalpha((unsigned char)tok[n - 1]) && (isalnum((unsigned char)p->s[p->pos + n]) || p->s[p->pos + n] == '_')) return 0;
        p->pos += n;
        return 1;
    }
    return 0;
}

static int fail(parser *p)
{
    if (!p->err) p->err = ace_error(AE_INVALID_OPTION, "expression error near \"%s\"", p->s + p->pos);
    return p->err;
}

static void set_str(value *v, const char *s, int n)
{
    if (n < 0) n = 0;
    if (n >= VMAX) n = VMAX - 1;
    v->type = V_STR;
    memmove(v->str, s, n);
    v->str[n] = 0;
    v->len = n;
}

static void set_num(value *v, double d) { v->type = V_NUM; v->num = d; }
static void set_log(value *v, int b) { v->type = V_LOG; v->num = b ? 1 : 0; }

static int field_value(parser *p, const char *name, value *v)
{
    int fi = dbf_field_index(p->t->dbf, name);
    dbf_field *fd;
    char txt[VMAX];
    int n;
    if (fi < 0) return -1;
    fd = &p->t->dbf->fields[fi];
    switch (fd->type) {
    case 'N': case 'F': case 'I': case 'B':
        ace_field_text(p->t, p->rec, fi, txt, sizeof txt);
        set_num(v, ace_strtod(txt, NULL));
        break;
    case 'L':
        set_log(v, strchr("TtYy", p->rec[fd->offset]) != NULL);
        break;
    case 'D':                                     /* dates compare as YYYYMMDD */
        set_str(v, (const char *)p->rec + fd->offset, 8);
        break;
    default:
        n = ace_field_text(p->t, p->rec, fi, txt, sizeof txt);
        set_str(v, txt, n);
    }
    return 0;
}

static int args(parser *p, value *a, int max)
{
    int n = 0;
    if (!accept(p, "(")) return fail(p), -1;
    if (accept(p, ")")) return 0;
    do {
        if (n == max || expr_or(p, &a[n])) return fail(p), -1;
        n++;
    } while (accept(p, ","));
    if (!accept(p, ")")) return fail(p), -1;
    return n;
}

static int call(parser *p, const char *fn, value *v)
{
    value *a = malloc(sizeof(value) * 3);
    int n, i, rc = 0;
    if (!a) return fail(p);
    n = args(p, a, 3);
    if (n < 0) { free(a); return p->err; }
    if (!strcasecmp(fn, "DELETED") && n == 0) set_log(v, dbf_is_deleted(p->t->dbf, p->recno));
    else if (!strcasecmp(fn, "RECNO") && n == 0) set_num(v, p->recno);
    else if (n >= 1 && a[0].type == V_STR && (!strcasecmp(fn, "UPPER") || !strcasecmp(fn, "LOWER"))) {
        *v = a[0];
        for (i = 0; i < v->len; i++) v->str[i] = (char)(fn[0] == 'U' || fn[0] == 'u' ? toupper((unsigned char)v->str[i]) : tolower((unsigned char)v->str[i]));
    } else if (n == 1 && a[0].type == V_STR && (!strcasecmp(fn, "TRIM") || !strcasecmp(fn, "RTRIM") || !strcasecmp(fn, "LTRIM") || !strcasecmp(fn, "ALLTRIM"))) {
        int b = 0, e = a[0].len;
        if (!strcasecmp(fn, "LTRIM") || !strcasecmp(fn, "ALLTRIM")) while (b < e && a[0].str[b] == ' ') b++;
        if (strcasecmp(fn, "LTRIM")) while (e > b && a[0].str[e - 1] == ' ') e--;
        set_str(v, a[0].str + b, e - b);
    } else if (!strcasecmp(fn, "SUBSTR") && n >= 2 && a[0].type == V_STR) {
        int start = (int)a[1].num - 1, len = n == 3 ? (int)a[2].num : a[0].len;
        if (start < 0) start = 0;
        if (start > a[0].len) start = a[0].len;
        if (len > a[0].len - start) len = a[0].len - start;
        set_str(v, a[0].str + start, len);
    } else if (!strcasecmp(fn, "LEFT") && n == 2 && a[0].type == V_STR) {
        int len = (int)a[1].num;
        set_str(v, a[0].str, len > a[0].len ? a[0].len : len);
    } else if (!strcasecmp(fn, "RIGHT") && n == 2 && a[0].type == V_STR) {
        int len = (int)a[1].num;
        if (len > a[0].len) len = a[0].len;
        set_str(v, a[0].str + a[0].len - len, len);
    } else if (!strcasecmp(fn, "VAL") && n == 1 && a[0].type == V_STR) set_num(v, ace_strtod(a[0].str, NULL));
    else if (!strcasecmp(fn, "DTOS") && n == 1 && a[0].type == V_STR) *v = a[0];
    else if (!strcasecmp(fn, "CTOD") && n == 1 && a[0].type == V_STR) {
        char ymd[9];
        if (ace_parse_date(a[0].str, a[0].len, ymd)) rc = fail(p);
        else set_str(v, ymd, 8);
    } else if (!strcasecmp(fn, "STR") && n >= 1 && a[0].type == V_NUM) {
        int w = n >= 2 ? (int)a[1].num : 10, d = n == 3 ? (int)a[2].num : 0;
        char txt[VMAX];
        if (w < 1 || w >= 64 || d < 0 || d > 20) rc = fail(p);
        else if (ace_fmt_fixed(txt, sizeof txt, w, d, a[0].num) > w) { memset(txt, '*', w); set_str(v, txt, w); }
        else set_str(v, txt, w);
    } else if (!strcasecmp(fn, "IIF") && n == 3 && a[0].type == V_LOG) *v = a[0].num ? a[1] : a[2];
    else if (!strcasecmp(fn, "EMPTY") && n == 1) {
        if (a[0].type == V_STR) { for (i = 0; i < a[0].len && a[0].str[i] == ' '; i++) ; set_log(v, i == a[0].len); }
        else set_log(v, a[0].num == 0);
    } else rc = fail(p);
    free(a);
    return rc;
}

static int primary(parser *p, value *v)
{
    char c;
    skip_ws(p);
    c = p->s[p->pos];
    if (accept(p, "(")) {
        if (expr_or(p, v) || !accept(p, ")")) return fail(p);
        return 0;
    }
    if (c == '\'' || c == '"') {
        const char *e = strchr(p->s + p->pos + 1, c);
        if (!e) return fail(p);
        set_str(v, p->s + p->pos + 1, (int)(e - (p->s + p->pos + 1)));
        p->pos = (size_t)(e - p->s) + 1;
        return 0;
    }
    if (isdigit((unsigned char)c) || (c == '.' && isdigit((unsigned char)p->s[p->pos + 1]))) {
        char *end;
        set_num(v, ace_strtod(p->s + p->pos, &end));
        p->pos = (size_t)(end - p->s);
        return 0;
    }
    if (accept(p, ".T.")) { set_log(v, 1); return 0; }
    if (accept(p, ".F.")) { set_log(v, 0); return 0; }
    if (isalpha((unsigned char)c) || c == '_') {
        char name[64];
        size_t n = 0;
        while ((isalnum((unsigned char)p->s[p->pos]) || p->s[p->pos] == '_') && n < sizeof name - 1) name[n++] = p->s[p->pos++];
        name[n] = 0;
        skip_ws(p);
        if (p->s[p->pos] == '-' && p->s[p->pos + 1] == '>') {   /* ALIAS->FIELD: the table at hand */
            p->pos += 2;
            return primary(p, v);
        }
        if (p->s[p->pos] == '(') return call(p, name, v);
        if (field_value(p, name, v) != 0) return fail(p);
        return 0;
    }
    return fail(p);
}

static int multiplicative(parser *p, value *v)
{
    value *r;
    char op;
    if (primary(p, v)) return p->err;
    r = malloc(sizeof *r);
    if (!r) return fail(p);
    for (;;) {
        skip_ws(p);
        op = p->s[p->pos];
        if (op != '*' && op != '/') break;
        p->pos++;
        if (primary(p, r)) break;
        if (v->type != V_NUM || r->type != V_NUM || (op == '/' && r->num == 0)) { fail(p); break; }
        set_num(v, op == '*' ? v->num * r->num : v->num / r->num);
    }
    free(r);
    return p->err;
}

static int additive(parser *p, value *v)
{
    value *r;
    int minus;
    if (multiplicative(p, v)) return p->err;
    r = malloc(sizeof *r);
    if (!r) return fail(p);
    for (;;) {
        skip_ws(p);
        if (p->s[p->pos] == '+') minus = 0;
        else if (p->s[p->pos] == '-' && p->s[p->pos + 1] != '>') minus = 1;
        else break;
        p->pos++;
        if (multiplicative(p, r)) break;
        if (v->type == V_STR && r->type == V_STR && !minus) {
            int n = v->len + r->len < VMAX ? r->len : VMAX - 1 - v->len;
            memcpy(v->str + v->len, r->str, n);
            v->len += n;
            v->str[v->len] = 0;
        } else if (v->type == V_NUM && r->type == V_NUM) set_num(v, minus ? v->num - r->num : v->num + r->num);
        else { fail(p); break; }
    }
    free(r);
    return p->err;
}

static int compare(parser *p, value *v)
{
    static const char *ops[] = {"==", "<>", "!=", "<=", ">=", "=", "#", "<", ">", "$"};
    value *r;
    int op = -1, i, c;
    if (additive(p, v)) return p->err;
    skip_ws(p);
    for (i = 0; i < 10; i++)
        if (strncmp(p->s + p->pos, ops[i], strlen(ops[i])) == 0) { op = i; p->pos += strlen(ops[i]); break; }
    if (op < 0) return 0;
    r = malloc(sizeof *r);
    if (!r) return fail(p);
    if (additive(p, r)) { free(r); return p->err; }
    if (v->type != r->type) { free(r); return fail(p); }
    if (op == 9) {                                  /* a $ b: a is contained in b */
        set_log(v, v->type == V_STR && strstr(r->str, v->str) != NULL);
        free(r);
        return 0;
    }
    if (v->type == V_STR) {
        if (op == 5 || op == 1 || op == 2 || op == 6) {     /* = and its negations: prefix compare */
            c = (r->len <= v->len) ? memcmp(v->str, r->str, r->len) : 1;
            if (c == 0 && r->len > v->len) c = 1;
        } else {
            int n = v->len < r->len ? v->len : r->len;
            c = memcmp(v->str, r->str, n);
            if (!c) c = v->len - r->len;
        }
    } else {
        c = v->num < r->num ? -1 : v->num > r->num;
    }
    switch (op) {
    case 0: case 5: set_log(v, c == 0); break;
    case 1: case 2: case 6: set_log(v, c != 0); break;
    case 3: set_log(v, c <= 0); break;
    case 4: set_log(v, c >= 0); break;
    case 7: set_log(v, c < 0); break;
    case 8: set_log(v, c > 0); break;
    }
    free(r);
    return 0;
}

static int expr_not(parser *p, value *v)
{
    if (accept(p, ".NOT.") || (skip_ws(p), p->s[p->pos] == '!' && p->s[p->pos + 1] != '=' && ++p->pos)) {
        if (expr_not(p, v)) return p->err;
        if (v->type != V_LOG) return fail(p);
        set_log(v, !v->num);
        return 0;
    }
    return compare(p, v);
}

static int expr_and(parser *p, value *v)
{
    value *r;
    if (expr_not(p, v)) return p->err;
    r = malloc(sizeof *r);
    if (!r) return fail(p);
    while (accept(p, ".AND.")) {
        if (expr_not(p, r)) break;
        if (v->type != V_LOG || r->type != V_LOG) { fail(p); break; }
        set_log(v, v->num && r->num);
    }
    free(r);
    return p->err;
}

static int expr_or(parser *p, value *v)
{
    value *r;
    if (expr_and(p, v)) return p->err;
    r = malloc(sizeof *r);
    if (!r) return fail(p);
    while (accept(p, ".OR.")) {
        if (expr_and(p, r)) break;
        if (v->type != V_LOG || r->type != V_LOG) { fail(p); break; }
        set_log(v, v->num || r->num);
    }
    free(r);
    return p->err;
}

/* evaluates expr on one record into v */
static int eval(ace_obj *t, uint32_t recno, const uint8_t *rec, const char *expr, value *v)
{
    parser p;
    memset(&p, 0, sizeof p);
    p.s = expr ? expr : "";
    p.t = t;
    p.recno = recno;
    p.rec = rec;
    if (!expr_or(&p, v)) {
        skip_ws(&p);
        if (p.s[p.pos]) fail(&p);
    }
    return p.err;
}

int expr_eval_bool(ace_obj *t, uint32_t recno, const uint8_t *rec, const char *expr, int *result)
{
    value *v;
    int rc;
    *result = 0;
    if (!expr || !*expr) { *result = 1; return 0; }       /* an empty condition matches every record */
    v = malloc(sizeof *v);
    if (!v) return ace_error(AE_IO_ERROR, "memory");
    rc = eval(t, recno, rec, expr, v);
    if (!rc && v->type != V_LOG) rc = ace_error(AE_INVALID_OPTION, "not a condition: %s", expr);
    if (!rc) *result = v->num != 0;
    free(v);
    return rc;
}

/* an index key: text as it is, numbers as 20 characters with 4 decimals, logicals T or F */
int expr_eval_key(ace_obj *t, uint32_t recno, const uint8_t *rec, const char *expr, char *out, size_t outsz, int *len)
{
    value *v = malloc(sizeof *v);
    int rc;
    *len = 0;
    out[0] = 0;
    if (!v) return ace_error(AE_IO_ERROR, "memory");
    rc = eval(t, recno, rec, expr, v);
    if (!rc) {
        if (v->type == V_STR) *len = v->len < (int)outsz ? v->len : (int)outsz - 1, memcpy(out, v->str, *len);
        else if (v->type == V_NUM) *len = ace_fmt_fixed(out, outsz, 20, 4, v->num);
        else *len = 1, out[0] = v->num ? 'T' : 'F';
        out[*len] = 0;
    }
    free(v);
    return rc;
}

/* tries expr on a blank record: a condition (want_bool) or a key */
int expr_check(ace_obj *t, const char *expr, int want_bool)
{
    uint8_t *buf = malloc(t->dbf->reclen);
    char key[VMAX];
    int rc, b, n;
    if (!buf) return ace_error(AE_IO_ERROR, "memory");
    dbf_read(t->dbf, 0, buf);
    rc = want_bool ? expr_eval_bool(t, 0, buf, expr, &b) : expr_eval_key(t, 0, buf, expr, key, sizeof key, &n);
    free(buf);
    return rc;
}
