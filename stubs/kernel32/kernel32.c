/*
 * Stand-in for kernel32's GetPrivateProfileString under Mono on Linux, where there is no
 * kernel32. INIIOSrv (003) calls it with UTF-16 strings (CharSet.Unicode). It finds the key in the
 * section of the INI file, both matched without regard to case, and writes the value into the
 * caller's buffer, cut to the buffer's size and ended with a null; when the file, section or key
 * is absent it writes the default. It returns the number of characters written, null left out.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef uint16_t wchar16;

/* UTF-16 to a new UTF-8 string; NULL gives NULL. */
static char *to_utf8(const wchar16 *s)
{
    size_t n = 0, i, o = 0;
    char *out;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c <= 0xDBFF && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] <= 0xDFFF) {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = '\0';
    return out;
}

/* UTF-8 into at most size - 1 UTF-16 units and a null; returns the units written. */
static int copy_out(const char *s, wchar16 *buffer, int size)
{
    const unsigned char *p = (const unsigned char *)s;
    int o = 0;
    if (buffer == NULL || size <= 0)
        return 0;
    while (*p && o < size - 1) {
        uint32_t c = *p++;
        if (c >= 0xF0 && p[0] && p[1] && p[2]) {
            c = ((c & 0x07) << 18) | ((p[0] & 0x3F) << 12) | ((p[1] & 0x3F) << 6) | (p[2] & 0x3F);
            p += 3;
        } else if (c >= 0xE0 && p[0] && p[1]) {
            c = ((c & 0x0F) << 12) | ((p[0] & 0x3F) << 6) | (p[1] & 0x3F);
            p += 2;
        } else if (c >= 0xC0 && p[0]) {
            c = ((c & 0x1F) << 6) | (p[0] & 0x3F);
            p += 1;
        }
        if (c >= 0x10000) {
            if (o + 2 > size - 1)
                break;
            c -= 0x10000;
            buffer[o++] = (wchar16)(0xD800 + (c >> 10));
            buffer[o++] = (wchar16)(0xDC00 + (c & 0x3FF));
        } else {
            buffer[o++] = (wchar16)c;
        }
    }
    buffer[o] = 0;
    return o;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return s;
}

/* The value of key in section, as a new string; NULL when the file, section or key is absent. */
static char *find_value(const char *section, const char *key, const char *path)
{
    FILE *file = fopen(path, "r");
    char line[4096];
    int in_section = 0;
    char *value = NULL;
    if (file == NULL)
        return NULL;
    while (value == NULL && fgets(line, sizeof line, file) != NULL) {
        char *text = line, *eq;
        if ((unsigned char)text[0] == 0xEF && (unsigned char)text[1] == 0xBB && (unsigned char)text[2] == 0xBF)
            text += 3;
        text = trim(text);
        if (*text == ';' || *text == '#' || *text == '\0')
            continue;
        if (*text == '[') {
            char *close = strchr(text, ']');
            if (close != NULL) {
                *close = '\0';
                in_section = strcasecmp(trim(text + 1), section) == 0;
            }
            continue;
        }
        eq = strchr(text, '=');
        if (in_section && eq != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(text), key) == 0)
                value = strdup(trim(eq + 1));
        }
    }
    fclose(file);
    return value;
}

int GetPrivateProfileString(const wchar16 *section, const wchar16 *key, const wchar16 *def,
                            wchar16 *buffer, int size, const wchar16 *path)
{
    char *s = to_utf8(section), *k = to_utf8(key), *d = to_utf8(def), *p = to_utf8(path);
    char *value = (s && k && p) ? find_value(s, k, p) : NULL;
    int written = copy_out(value ? value : (d ? d : ""), buffer, size);
    free(value);
    free(s);
    free(k);
    free(d);
    free(p);
    return written;
}
