/* Stand-in for the Advantage Client Engine (ace64.dll): dBASE/FoxPro DBF files.
 * Own code: header, field descriptors, fixed-length records, '*' delete flag, 0x1A end mark.
 * Every write goes straight to the file. */
#include "ace64.h"
#include <errno.h>
#include <fcntl.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <time.h>
#include <unistd.h>

static dbf_file *open_files;

static void put16(uint8_t *p, uint32_t v) { p[0] = v & 0xff; p[1] = (v >> 8) & 0xff; }
static void put32(uint8_t *p, uint32_t v) { put16(p, v & 0xffff); put16(p + 2, v >> 16); }
static uint32_t get16(const uint8_t *p) { return p[0] | (p[1] << 8); }
static uint32_t get32(const uint8_t *p) { return get16(p) | (get16(p + 2) << 16); }

static void stamp_date(uint8_t *hdr)
{
    time_t now = time(NULL);
    struct tm tm;
    localtime_r(&now, &tm);
    hdr[1] = (uint8_t)tm.tm_year;
    hdr[2] = (uint8_t)(tm.tm_mon + 1);
    hdr[3] = (uint8_t)tm.tm_mday;
}

static int read_header(dbf_file *f)
{
    uint8_t hdr[32], fd32[32];
    struct stat st;
    int n, i;
    uint32_t off = 1;

    if (pread(f->fd, hdr, 32, 0) != 32) return ace_error(AE_BAD_TABLE, "%s", f->path);
    f->hdrlen = get16(hdr + 8);
    f->reclen = get16(hdr + 10);
    f->nrec = get32(hdr + 4);
    f->encrypted = hdr[15] != 0;
    if (f->hdrlen < 33 || f->reclen < 1) return ace_error(AE_BAD_TABLE, "%s", f->path);
    n = (f->hdrlen - 32) / 32;
    f->fields = calloc(n ? n : 1, sizeof(dbf_field));
    f->nfields = 0;
    for (i = 0; i < n; i++) {
        if (pread(f->fd, fd32, 32, 32 + 32 * i) != 32) return ace_error(AE_BAD_TABLE, "%s", f->path);
        if (fd32[0] == 0x0D) break;
        memcpy(f->fields[i].name, fd32, 11);
        f->fields[i].name[11] = 0;
        f->fields[i].type = (char)fd32[11];
        f->fields[i].offset = off;
        f->fields[i].len = fd32[16];
        f->fields[i].dec = fd32[17];
        if (f->fields[i].type == 'C') f->fields[i].len |= fd32[17] << 8, f->fields[i].dec = 0; /* long char fields */
        off += f->fields[i].len;
        f->nfields++;
    }
    if (off != f->reclen) return ace_error(AE_BAD_TABLE, "%s: record length", f->path);
    if (fstat(f->fd, &st) == 0 && st.st_size >= f->hdrlen) {
        uint32_t fit = (uint32_t)((st.st_size - f->hdrlen) / f->reclen);
        if (fit < f->nrec) f->nrec = fit;
    }
    return AE_SUCCESS;
}

static dbf_file *find_open(const char *path)
{
    dbf_file *f;
    for (f = open_files; f; f = f->next)
        if (strcmp(f->path, path) == 0) return f;
    return NULL;
}

int dbf_open(const char *path, int exclusive, int readonly, dbf_file **out)
{
    dbf_file *f = find_open(path);
    int rc;

    if (f) {
        if (f->excl || exclusive) return ace_error(AE_TABLE_IN_USE, "%s", path);
        f->refs++;
        *out = f;
        return AE_SUCCESS;
    }
    f = calloc(1, sizeof *f);
    if (!f) return ace_error(AE_IO_ERROR, "memory");
    f->path = strdup(path);
    f->fd = readonly ? -1 : open(path, O_RDWR);
    f->writable = f->fd >= 0;
    if (f->fd < 0) f->fd = open(path, O_RDONLY);
    if (f->fd < 0) {
        rc = ace_error(errno == ENOENT ? AE_FILE_NOT_FOUND : AE_IO_ERROR, "%s", path);
        free(f->path);
        free(f);
        return rc;
    }
    if (flock(f->fd, (exclusive ? LOCK_EX : LOCK_SH) | LOCK_NB) != 0) {
        close(f->fd);
        free(f->path);
        free(f);
        return ace_error(AE_TABLE_IN_USE, "%s", path);
    }
    rc = read_header(f);
    if (rc) {
        close(f->fd);
        free(f->fields);
        free(f->path);
        free(f);
        return rc;
    }
    f->refs = 1;
    f->excl = exclusive;
    f->next = open_files;
    open_files = f;
    *out = f;
    return AE_SUCCESS;
}

void dbf_release(dbf_file *f)
{
    dbf_file **pp;
    if (!f || --f->refs > 0) return;
    for (pp = &open_files; *pp; pp = &(*pp)->next)
        if (*pp == f) { *pp = f->next; break; }
    close(f->fd);
    free(f->fields);
    free(f->path);
    free(f);
}

/* type name or letter of the field list -> DBF letter and fixed length (0 = as given) */
static char field_type(const char *t, int *fixed)
{
    static const struct { const char *name; char letter; int len; } types[] = {
        {"CHARACTER", 'C', 0}, {"CHAR", 'C', 0}, {"C", 'C', 0},
        {"NUMERIC", 'N', 0}, {"N", 'N', 0}, {"FLOAT", 'F', 0}, {"F", 'F', 0},
        {"LOGICAL", 'L', 1}, {"L", 'L', 1}, {"DATE", 'D', 8}, {"D", 'D', 8},
        {"MEMO", 'M', 10}, {"M", 'M', 10}, {"INTEGER", 'I', 4}, {"I", 'I', 4},
        {"DOUBLE", 'B', 8}, {"B", 'B', 8},
    };
    size_t i;
    for (i = 0; i < sizeof types / sizeof types[0]; i++)
        if (strcasecmp(t, types[i].name) == 0) { *fixed = types[i].len; return types[i].letter; }
    return 0;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ') s++;
    e = s + strlen(s);
    while (e > s && e[-1] == ' ') *--e = 0;
    return s;
}

/* fields: "NAME,Type,Len,Dec;NAME,Type,Len,Dec..." */
int dbf_create(const char *path, const char *fields, int memo_block, dbf_file **out)
{
    char *list = strdup(fields), *entry, *save = NULL;
    dbf_field fl[255];
    int n = 0, i, fd, has_memo = 0;
    uint32_t reclen = 1;
    uint8_t hdr[32], desc[32], term[2] = {0x0D, 0x1A};

    if (!list) return ace_error(AE_IO_ERROR, "memory");
    for (entry = strtok_r(list, ";", &save); entry; entry = strtok_r(NULL, ";", &save)) {
        char *parts[4] = {0}, *s2 = NULL, *tok;
        int k = 0, fixed = 0;
        if (!*trim(entry)) continue;
        for (tok = strtok_r(entry, ",", &s2); tok && k < 4; tok = strtok_r(NULL, ",", &s2)) parts[k++] = trim(tok);
        if (k < 2 || n == 255 || !*parts[0] || strlen(parts[0]) > 10) { free(list); return ace_error(AE_INVALID_FIELD, "%s", entry); }
        memset(&fl[n], 0, sizeof fl[n]);
        strcpy(fl[n].name, parts[0]);
        for (i = 0; fl[n].name[i]; i++) if (fl[n].name[i] >= 'a' && fl[n].name[i] <= 'z') fl[n].name[i] -= 32;
        fl[n].type = field_type(parts[1], &fixed);
        fl[n].len = fixed ? fixed : (parts[2] ? atoi(parts[2]) : 0);
        fl[n].dec = (parts[3] && (fl[n].type == 'N' || fl[n].type == 'F')) ? atoi(parts[3]) : 0;
        if (!fl[n].type || fl[n].len < 1 || fl[n].len > (fl[n].type == 'C' ? 254 : 20) || fl[n].dec < 0
            || (fl[n].dec && fl[n].dec >= fl[n].len - 1)) {
            free(list);
            return ace_error(AE_INVALID_FIELD, "%s", parts[0]);
        }
        for (i = 0; i < n; i++)
            if (strcmp(fl[i].name, fl[n].name) == 0) { free(list); return ace_error(AE_INVALID_FIELD, "%s twice", fl[n].name); }
        if (fl[n].type == 'M') has_memo = 1;
        fl[n].offset = reclen;
        reclen += fl[n].len;
        n++;
    }
    free(list);
    if (!n) return ace_error(AE_INVALID_FIELD, "no fields");
    if (find_open(path)) return ace_error(AE_TABLE_IN_USE, "%s", path);

    fd = open(path, O_RDWR | O_CREAT | O_TRUNC, 0666);
    if (fd < 0) return ace_error(errno == ENOENT ? AE_FILE_NOT_FOUND : AE_IO_ERROR, "%s", path);
    memset(hdr, 0, 32);
    hdr[0] = has_memo ? 0xF5 : 0x03;
    stamp_date(hdr);
    put16(hdr + 8, 32 + 32 * n + 1);
    put16(hdr + 10, reclen);
    hdr[29] = 0x03;                               /* code page 1252 */
    if (write(fd, hdr, 32) != 32) goto fail;
    for (i = 0; i < n; i++) {
        memset(desc, 0, 32);
        memcpy(desc, fl[i].name, strlen(fl[i].name));
        desc[11] = (uint8_t)fl[i].type;
        put32(desc + 12, fl[i].offset);
        desc[16] = (uint8_t)fl[i].len;
        desc[17] = (uint8_t)fl[i].dec;
        if (write(fd, desc, 32) != 32) goto fail;
    }
    if (write(fd, term, 2) != 2) goto fail;
    if (has_memo) {                               /* empty FoxPro memo file beside it */
        char *memo = strdup(path), *dot = strrchr(memo, '.');
        uint8_t mh[512];
        int mfd, block = memo_block > 0 ? memo_block : 64;
        if (dot && !strchr(dot, '/')) strcpy(dot, dot[1] >= 'a' ? ".fpt" : ".FPT");
        memset(mh, 0, sizeof mh);
        mh[3] = (uint8_t)((512 + block - 1) / block);   /* next free block, big-endian */
        mh[6] = (uint8_t)(block >> 8);
        mh[7] = (uint8_t)block;
        mfd = open(memo, O_RDWR | O_CREAT | O_TRUNC, 0666);
        if (mfd >= 0) { if (write(mfd, mh, sizeof mh) != (ssize_t)sizeof mh) { /* best effort */ } close(mfd); }
        free(memo);
    }
    close(fd);
    return dbf_open(path, 0, 0, out);
fail:
    close(fd);
    return ace_error(AE_IO_ERROR, "%s", path);
}

int dbf_read(dbf_file *f, uint32_t rec, uint8_t *buf)
{
    if (rec < 1 || rec > f->nrec) {               /* the phantom record at EOF is blank */
        int i;
        memset(buf, ' ', f->reclen);
        for (i = 0; i < f->nfields; i++)
            if (f->fields[i].type == 'I' || f->fields[i].type == 'B') memset(buf + f->fields[i].offset, 0, f->fields[i].len);
        return AE_SUCCESS;
    }
    if (pread(f->fd, buf, f->reclen, (off_t)f->hdrlen + (off_t)(rec - 1) * f->reclen) != f->reclen)
        return ace_error(AE_IO_ERROR, "%s: record %u", f->path, rec);
    return AE_SUCCESS;
}

int dbf_write(dbf_file *f, uint32_t rec, const uint8_t *buf)
{
    if (!f->writable) return ace_error(AE_TABLE_READONLY, "%s", f->path);
    f->gen++;
    if (pwrite(f->fd, buf, f->reclen, (off_t)f->hdrlen + (off_t)(rec - 1) * f->reclen) != f->reclen)
        return ace_error(AE_IO_ERROR, "%s: record %u", f->path, rec);
    return AE_SUCCESS;
}

int dbf_append(dbf_file *f)
{
    uint8_t *buf, hdr[8], eof = 0x1A;
    int rc;

    if (!f->writable) return ace_error(AE_TABLE_READONLY, "%s", f->path);
    buf = malloc(f->reclen);
    if (!buf) return ace_error(AE_IO_ERROR, "memory");
    dbf_read(f, 0, buf);                          /* blank record */
    f->nrec++;
    rc = dbf_write(f, f->nrec, buf);
    free(buf);
    if (rc) { f->nrec--; return rc; }
    if (pwrite(f->fd, &eof, 1, (off_t)f->hdrlen + (off_t)f->nrec * f->reclen) != 1) return ace_error(AE_IO_ERROR, "%s", f->path);
    if (pread(f->fd, hdr, 8, 0) != 8) return ace_error(AE_IO_ERROR, "%s", f->path);
    stamp_date(hdr);
    put32(hdr + 4, f->nrec);
    if (pwrite(f->fd, hdr, 8, 0) != 8) return ace_error(AE_IO_ERROR, "%s", f->path);
    return AE_SUCCESS;
}

int dbf_field_index(dbf_file *f, const char *name)
{
    char n[64];
    size_t len;
    int i;
    while (*name == ' ') name++;
    len = strlen(name);
    while (len && name[len - 1] == ' ') len--;
    if (len >= sizeof n) return -1;
    memcpy(n, name, len);
    n[len] = 0;
    for (i = 0; i < f->nfields; i++)
        if (strcasecmp(f->fields[i].name, n) == 0) return i;
    return -1;
}

int dbf_is_deleted(dbf_file *f, uint32_t rec)
{
    uint8_t flag = ' ';
    if (rec < 1 || rec > f->nrec) return 0;
    if (pread(f->fd, &flag, 1, (off_t)f->hdrlen + (off_t)(rec - 1) * f->reclen) != 1) return 0;
    return flag == '*';
}
