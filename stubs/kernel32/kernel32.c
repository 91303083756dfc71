/*
 * Native stand-in for the kernel32 calls the program makes under Mono (built as libkernel32.so
 * beside the program, which Mono finds for DllImport("kernel32"), and for ("kernel32.dll") through
 * the dllmap in the program's config):
 * GetPrivateProfileString / WritePrivateProfileString read and write the INI file for real;
 * Beep and SetThreadExecutionState have nothing to drive here and answer as Windows does on
 * success. Backslashes in INI paths are taken as folder separators.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define LINE_MAX_LEN 1024

static void unix_path(const char *in, char *out, size_t size)
{
    size_t i;
    for (i = 0; in[i] && i + 1 < size; i++)
        out[i] = in[i] == '\\' ? '/' : in[i];
    out[i] = 0;
}

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s))
        s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = 0;
    return s;
}

/* Is the line "[section]"? */
static int is_section(char *line, const char *section)
{
    char *s = trim(line), *close;
    if (*s != '[' || !(close = strchr(s, ']')))
        return 0;
    *close = 0;
    return strcasecmp(trim(s + 1), section) == 0;
}

/* Is the line "key=..."? If so, *value points past the '='. */
static int is_key(char *line, const char *key, char **value)
{
    char *eq = strchr(line, '=');
    if (!eq)
        return 0;
    *eq = 0;
    if (strcasecmp(trim(line), key) != 0)
        return 0;
    *value = trim(eq + 1);
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *file)
{
    char path[4096], line[LINE_MAX_LEN], *value;
    const char *found = def ? def : "";
    char copy[LINE_MAX_LEN];
    int in_section = 0, n;
    FILE *f;

    if (size <= 0)
        return 0;
    unix_path(file, path, sizeof(path));
    if ((f = fopen(path, "r")))
    {
        while (fgets(line, sizeof(line), f))
        {
            strcpy(copy, line);
            if (*trim(copy) == '[')
                in_section = is_section(line, section);
            else if (in_section && key && is_key(line, key, &value))
            {
                found = strcpy(copy, value);
                break;
            }
        }
        fclose(f);
    }
    n = (int)strlen(found);
    if (n > size - 1)
        n = size - 1;
    memcpy(ret, found, n);
    ret[n] = 0;
    return n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char path[4096], line[LINE_MAX_LEN], copy[LINE_MAX_LEN], *value;
    char *out = NULL;
    size_t len = 0;
    FILE *f, *mem = open_memstream(&out, &len);
    int in_section = 0, done = 0, seen = 0;

    unix_path(file, path, sizeof(path));
    if ((f = fopen(path, "r")))
    {
        while (fgets(line, sizeof(line), f))
        {
            strcpy(copy, line);
            if (*trim(copy) == '[')
            {
                strcpy(copy, line);
                if (in_section && !done && key && val)
                {
                    fprintf(mem, "%s=%s\n", key, val);
                    done = 1;
                }
                in_section = is_section(copy, section);
                seen |= in_section;
                if (in_section && !key)
                    continue;
            }
            else if (in_section)
            {
                strcpy(copy, line);
                if (!key)
                    continue;
                if (is_key(copy, key, &value))
                {
                    if (val && !done)
                        fprintf(mem, "%s=%s\n", key, val);
                    done = 1;
                    continue;
                }
            }
            fputs(line, mem);
            if (line[strlen(line) - 1] != '\n')
                fputc('\n', mem);
        }
        fclose(f);
    }
    if (!done && key && val)
    {
        if (!seen || !in_section)
            fprintf(mem, "[%s]\n", section);
        fprintf(mem, "%s=%s\n", key, val);
    }
    fclose(mem);

    if (!(f = fopen(path, "w")))
    {
        free(out);
        return 0;
    }
    fwrite(out, 1, len, f);
    fclose(f);
    free(out);
    return 1;
}

int Beep(int freq, int duration)
{
    (void)freq;
    (void)duration;
    return 1;
}

unsigned int SetThreadExecutionState(unsigned int flags)
{
    static unsigned int state = 0x80000000u;
    unsigned int previous = state;
    state = flags;
    return previous;
}
