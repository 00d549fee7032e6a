/*
 * Stand-in for the register link TsHotkeySync.dll, a device that is not rebuilt here: a register
 * that keeps what it is sent. HotkeySync(folder) reads the d_ files the editor wrote (UTF-8 with a
 * BOM, tab separated) and answers as the register does, with the same records in u_TsData.tsk,
 * u_TsData.grp and u_options.txt: GBK text with CRLF line ends, a character GBK lacks as '?'.
 */
#include <errno.h>
#include <iconv.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *read_file(const char *path, size_t *length)
{
    FILE *file = fopen(path, "rb");
    char *data;
    long size;
    if (file == NULL) return NULL;
    fseek(file, 0, SEEK_END);
    size = ftell(file);
    fseek(file, 0, SEEK_SET);
    data = malloc(size + 1);
    *length = fread(data, 1, size, file);
    fclose(file);
    return data;
}

/* Answers one file: UTF-8 to GBK, every line ended by CRLF; nothing when GBK can't be had. */
static void answer(const char *dir, const char *sent, const char *kept)
{
    char path[4096];
    size_t length, in_left, out_left, i;
    char *data, *in, *gbk, *out;
    iconv_t cd;
    FILE *file;

    snprintf(path, sizeof path, "%s/%s", dir, sent);
    data = read_file(path, &length);
    if (data == NULL) return;
    in = data;
    in_left = length;
    if (length >= 3 && memcmp(data, "\xEF\xBB\xBF", 3) == 0) { in += 3; in_left -= 3; }

    cd = iconv_open("GBK", "UTF-8");
    if (cd == (iconv_t)-1) { free(data); return; }
    out_left = in_left * 2 + 1;
    gbk = out = malloc(out_left);
    while (in_left > 0 && iconv(cd, &in, &in_left, &out, &out_left) == (size_t)-1)
    {
        /* A character GBK lacks, or a broken or cut one, is skipped and answered as '?'. */
        if (errno != EILSEQ && errno != EINVAL) break;
        do { in++; in_left--; } while (in_left > 0 && ((unsigned char)*in & 0xC0) == 0x80);
        *out++ = '?';
        out_left--;
    }
    iconv_close(cd);

    snprintf(path, sizeof path, "%s/%s", dir, kept);
    file = fopen(path, "wb");
    if (file != NULL)
    {
        for (i = 0; gbk + i < out; i++)
        {
            if (gbk[i] == '\r') continue;
            if (gbk[i] == '\n') fputc('\r', file);
            fputc(gbk[i], file);
        }
        fclose(file);
    }
    free(gbk);
    free(data);
}

void HotkeySync(const char *directory)
{
    char dir[4096];
    char *c;
    /* The editor passes the folder with '\' separators. */
    snprintf(dir, sizeof dir, "%s", directory);
    for (c = dir; *c; c++)
        if (*c == '\\') *c = '/';
    answer(dir, "d_TsData.tsk", "u_TsData.tsk");
    answer(dir, "d_TsData.grp", "u_TsData.grp");
    answer(dir, "d_options.txt", "u_options.txt");
}
