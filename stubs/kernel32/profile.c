/*
 * Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, which Mono on
 * Linux does not have. A dllmap in 001_Main.exe.config points kernel32.dll here. It reads and
 * writes a plain INI file: "[section]" lines and "key=value" lines, section and key compared
 * without case. The path arrives in Windows form; backslashes become slashes, as MONO_IOMAP=all
 * does for the program's managed file calls.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE_MAX_LEN 4096

static void to_posix(const char *in, char *out, size_t n)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < n; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static void trim(char *s)
{
    size_t n = strlen(s);
    while (n && (s[n - 1] == '\n' || s[n - 1] == '\r' || s[n - 1] == ' ' || s[n - 1] == '\t'))
        s[--n] = 0;
}

/* Returns 1 when line is "[name]" and fills name. */
static int section_name(const char *line, char *name, size_t n)
{
    const char *end;
    if (line[0] != '[' || !(end = strchr(line, ']')))
        return 0;
    snprintf(name, n, "%.*s", (int)(end - line - 1), line + 1);
    return 1;
}

/* Returns 1 when line is "key=value" for key. */
static int key_matches(const char *line, const char *key)
{
    const char *eq = strchr(line, '=');
    size_t len = strlen(key);
    return eq && (size_t)(eq - line) == len && strncasecmp(line, key, len) == 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char file[LINE_MAX_LEN], line[LINE_MAX_LEN], name[LINE_MAX_LEN];
    const char *value = def ? def : "";
    int in_section = 0;
    FILE *f;

    if (size <= 0)
        return 0;
    to_posix(path, file, sizeof file);
    if ((f = fopen(file, "r")) != NULL) {
        while (fgets(line, sizeof line, f)) {
            trim(line);
            if (section_name(line, name, sizeof name))
                in_section = strcasecmp(name, section) == 0;
            else if (in_section && key_matches(line, key)) {
                value = strchr(line, '=') + 1;
                break;
            }
        }
        fclose(f);
    }
    snprintf(ret, (size_t)size, "%s", value);
    return (int)strlen(ret);
}

long WritePrivateProfileString(const char *section, const char *key, const char *val,
                               const char *path)
{
    char file[LINE_MAX_LEN], line[LINE_MAX_LEN], name[LINE_MAX_LEN];
    char *out = NULL;
    size_t out_len = 0;
    int in_section = 0, found_section = 0, done = 0;
    FILE *f, *o;

    to_posix(path, file, sizeof file);
    if (!(o = open_memstream(&out, &out_len)))
        return 0;
    if ((f = fopen(file, "r")) != NULL) {
        while (fgets(line, sizeof line, f)) {
            trim(line);
            if (section_name(line, name, sizeof name)) {
                if (in_section && !done && val) {
                    fprintf(o, "%s=%s\n", key, val);
                    done = 1;
                }
                in_section = strcasecmp(name, section) == 0;
                found_section |= in_section;
            } else if (in_section && !done && key_matches(line, key)) {
                if (val)
                    fprintf(o, "%s=%s\n", key, val);
                done = 1;
                continue;
            }
            fprintf(o, "%s\n", line);
        }
        fclose(f);
    }
    if (!done && val) {
        if (!found_section)
            fprintf(o, "[%s]\n", section);
        fprintf(o, "%s=%s\n", key, val);
    }
    fclose(o);
    if (!(f = fopen(file, "w"))) {
        free(out);
        return 0;
    }
    fwrite(out, 1, out_len, f);
    fclose(f);
    free(out);
    return 1;
}
