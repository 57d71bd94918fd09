/* Stand-in for the Windows kernel32 private-profile (INI file) functions, which Linux lacks:
 * GetPrivateProfileString, GetPrivateProfileSection, WritePrivateProfileString and
 * WritePrivateProfileSection, with the string forms Mono passes for RalneFen.IO IniEditor's declarations.
 * Built into libkernel32.so by Kernel32Ini.targets; INI files are read and written as UTF-8.
 * Sections and keys match without regard to case; values are trimmed. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>

typedef uint16_t wchar;

/* UTF-16 (null-terminated) to a new UTF-8 string. */
static char *to_utf8(const wchar *s)
{
    size_t n = 0, i = 0, o = 0;
    char *r;
    if (!s) return NULL;
    while (s[n]) n++;
    r = malloc(n * 3 + 1);
    while (i < n) {
        uint32_t c = s[i++];
        if (c >= 0xD800 && c < 0xDC00 && i < n && s[i] >= 0xDC00 && s[i] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i++] - 0xDC00);
        if (c < 0x80) r[o++] = (char)c;
        else if (c < 0x800) { r[o++] = 0xC0 | (c >> 6); r[o++] = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { r[o++] = 0xE0 | (c >> 12); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
        else { r[o++] = 0xF0 | (c >> 18); r[o++] = 0x80 | ((c >> 12) & 0x3F); r[o++] = 0x80 | ((c >> 6) & 0x3F); r[o++] = 0x80 | (c & 0x3F); }
    }
    r[o] = 0;
    return r;
}

/* UTF-8 to UTF-16 into out (at most max units, no terminator written); returns units written. */
static size_t from_utf8(const char *s, wchar *out, size_t max)
{
    size_t o = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p && o < max) {
        uint32_t c = *p++;
        if (c >= 0xF0) { c = ((c & 7) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F); p += 3; }
        else if (c >= 0xE0) { c = ((c & 15) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F); p += 2; }
        else if (c >= 0xC0) { c = ((c & 31) << 6) | (p[0] & 0x3F); p += 1; }
        if (c >= 0x10000) {
            if (o + 2 > max) break;
            c -= 0x10000; out[o++] = 0xD800 + (c >> 10); out[o++] = 0xDC00 + (c & 0x3FF);
        } else out[o++] = (wchar)c;
    }
    return o;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* The file's lines, without line ends; *count is set. */
static char **read_lines(const char *file, size_t *count)
{
    FILE *f = fopen(file, "rb");
    char **lines = NULL, buf[4096];
    size_t n = 0;
    *count = 0;
    if (!f) return NULL;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines = realloc(lines, (n + 1) * sizeof *lines);
        lines[n++] = strdup(buf);
    }
    fclose(f);
    *count = n;
    return lines;
}

static void free_lines(char **lines, size_t n)
{
    while (n) free(lines[--n]);
    free(lines);
}

/* Section name if the line is a "[name]" header (written into name), else 0. */
static int section_of(const char *line, char *name, size_t size)
{
    char tmp[4096], *t, *end;
    strncpy(tmp, line, sizeof tmp - 1); tmp[sizeof tmp - 1] = 0;
    t = trim(tmp);
    if (*t != '[' || !(end = strchr(t, ']'))) return 0;
    *end = 0;
    strncpy(name, trim(t + 1), size - 1); name[size - 1] = 0;
    return 1;
}

/* Key of a "key=value" line (written into key), value start in *value; 0 for other lines. */
static int key_of(const char *line, char *key, size_t size, const char **value)
{
    const char *eq = strchr(line, '=');
    char tmp[4096];
    size_t len;
    if (!eq || *line == ';' || *line == '#') return 0;
    len = (size_t)(eq - line) < sizeof tmp - 1 ? (size_t)(eq - line) : sizeof tmp - 1;
    memcpy(tmp, line, len); tmp[len] = 0;
    strncpy(key, trim(tmp), size - 1); key[size - 1] = 0;
    *value = eq + 1;
    return 1;
}

/* Index of the section's header line, or -1; *end is set to the line after its last line. */
static long find_section(char **lines, size_t n, const char *app, size_t *end)
{
    char name[4096];
    long start = -1;
    size_t i;
    *end = n;
    for (i = 0; i < n; i++) {
        if (!section_of(lines[i], name, sizeof name)) continue;
        if (start >= 0) { *end = i; break; }
        if (strcasecmp(name, app) == 0) start = (long)i;
    }
    return start;
}

static int write_lines(const char *file, char **lines, size_t n)
{
    FILE *f = fopen(file, "wb");
    size_t i;
    if (!f) return 0;
    for (i = 0; i < n; i++) fprintf(f, "%s\r\n", lines[i]);
    return fclose(f) == 0;
}

uint32_t GetPrivateProfileStringW(const wchar *app, const wchar *key, const wchar *def, wchar *buf, uint32_t size, const wchar *file)
{
    char *a = to_utf8(app), *k = to_utf8(key), *d = to_utf8(def), *fn = to_utf8(file), *result = NULL, name[4096], copy[4096];
    const char *value;
    size_t n, end, i, len;
    char **lines = read_lines(fn, &n);
    long start = a && k ? find_section(lines, n, a, &end) : -1;
    for (i = start + 1; start >= 0 && i < end; i++)
        if (key_of(lines[i], name, sizeof name, &value) && strcasecmp(name, k) == 0) {
            strncpy(copy, value, sizeof copy - 1); copy[sizeof copy - 1] = 0;
            result = trim(copy);
            len = strlen(result);
            if (len >= 2 && (result[0] == '"' || result[0] == '\'') && result[len - 1] == result[0]) {
                result[len - 1] = 0; result++;
            }
            break;
        }
    if (!result) result = d ? trim(d) : "";
    len = size ? from_utf8(result, buf, size - 1) : 0;
    if (size) buf[len] = 0;
    free_lines(lines, n); free(a); free(k); free(d); free(fn);
    return (uint32_t)len;
}

static uint32_t get_section(const char *a, wchar *buf, uint32_t size, const char *fn)
{
    char *t;
    size_t n, end, i, o = 0;
    char **lines = read_lines(fn, &n);
    long start = a ? find_section(lines, n, a, &end) : -1;
    if (size < 2) { free_lines(lines, n); return 0; }
    for (i = start + 1; start >= 0 && i < end; i++) {
        t = trim(lines[i]);
        if (!*t || *t == ';' || *t == '#') continue;
        if (o + strlen(t) + 2 > size) { o = size - 2; break; }
        o += from_utf8(t, buf + o, size - 2 - o);
        buf[o++] = 0;
    }
    buf[o] = 0;
    if (o + 1 < size) buf[o + 1] = 0;
    free_lines(lines, n);
    return (uint32_t)o;
}

/* Puts "key=value" lines into the section (created at the end when missing); a null key removes
 * the section, a null value removes the key, replace_all clears the section's keys first. */
static int write_profile(const char *a, char **keys, char **values, size_t count, int remove_section, int replace_all, const char *fn)
{
    size_t n, end, i, j;
    char **lines = read_lines(fn, &n), name[4096], *line;
    const char *value;
    long start = find_section(lines, n, a, &end);
    int ok;
    if (start < 0) {
        if (remove_section) { free_lines(lines, n); return 1; }
        lines = realloc(lines, (n + 1) * sizeof *lines);
        line = malloc(strlen(a) + 3); sprintf(line, "[%s]", a);
        lines[n++] = line;
        start = (long)n - 1; end = n;
    }
    if (remove_section || replace_all) {
        size_t from = remove_section ? (size_t)start : (size_t)start + 1;
        for (i = from; i < end; i++) free(lines[i]);
        memmove(lines + from, lines + end, (n - end) * sizeof *lines);
        n -= end - from; end = from;
    }
    for (j = 0; !remove_section && j < count; j++) {
        int done = 0;
        for (i = start + 1; i < end && !done; i++)
            if (key_of(lines[i], name, sizeof name, &value) && strcasecmp(name, keys[j]) == 0) {
                free(lines[i]);
                if (values[j]) {
                    lines[i] = malloc(strlen(keys[j]) + strlen(values[j]) + 2);
                    sprintf(lines[i], "%s=%s", keys[j], values[j]);
                } else {
                    memmove(lines + i, lines + i + 1, (n - i - 1) * sizeof *lines);
                    n--; end--;
                }
                done = 1;
            }
        if (!done && values[j]) {
            lines = realloc(lines, (n + 1) * sizeof *lines);
            memmove(lines + end + 1, lines + end, (n - end) * sizeof *lines);
            lines[end] = malloc(strlen(keys[j]) + strlen(values[j]) + 2);
            sprintf(lines[end], "%s=%s", keys[j], values[j]);
            n++; end++;
        }
    }
    ok = write_lines(fn, lines, n);
    free_lines(lines, n);
    return ok;
}

int WritePrivateProfileStringW(const wchar *app, const wchar *key, const wchar *value, const wchar *file)
{
    char *a = to_utf8(app), *k = to_utf8(key), *v = to_utf8(value), *fn = to_utf8(file);
    int ok = a && fn ? write_profile(a, &k, &v, 1, k == NULL, 0, fn) : 0;
    free(a); free(k); free(v); free(fn);
    return ok;
}

/* text is a list of null-terminated UTF-16 "key=value" strings, ended by an empty one. */
static int write_section(const char *a, const wchar *text, const char *fn)
{
    char **keys = NULL, **values = NULL, *entry, *eq;
    size_t count = 0, i;
    int ok;
    while (text && *text) {
        entry = to_utf8(text);
        while (*text++);
        if (!(eq = strchr(entry, '='))) { free(entry); continue; }
        *eq = 0;
        keys = realloc(keys, (count + 1) * sizeof *keys);
        values = realloc(values, (count + 1) * sizeof *values);
        keys[count] = strdup(trim(entry));
        values[count++] = strdup(trim(eq + 1));
        free(entry);
    }
    ok = a && fn ? write_profile(a, keys, values, count, 0, 1, fn) : 0;
    for (i = 0; i < count; i++) { free(keys[i]); free(values[i]); }
    free(keys); free(values);
    return ok;
}

/* Mono passes the strings the Section declarations mark LPTStr as UTF-8, the others (the section's
 * entries among them: LPWStr keeps the NULs between them) as UTF-16. It binds the W forms first; the
 * names as declared are there for lookups that try them first. */
uint32_t GetPrivateProfileSectionW(const char *a, wchar *b, uint32_t s, const char *f) { return get_section(a, b, s, f); }
int WritePrivateProfileSectionW(const char *a, const wchar *t, const char *f) { return write_section(a, t, f); }
uint32_t GetPrivateProfileString(const wchar *a, const wchar *k, const wchar *d, wchar *b, uint32_t s, const wchar *f) { return GetPrivateProfileStringW(a, k, d, b, s, f); }
uint32_t GetPrivateProfileSection(const char *a, wchar *b, uint32_t s, const char *f) { return get_section(a, b, s, f); }
int WritePrivateProfileString(const wchar *a, const wchar *k, const wchar *v, const wchar *f) { return WritePrivateProfileStringW(a, k, v, f); }
int WritePrivateProfileSection(const char *a, const wchar *t, const char *f) { return write_section(a, t, f); }
