/* Stand-in for Device.dll, the native transfer library of the portable-device layer. No device is
 * attached here: a device ID is the full path of the device's folder (see stubs/Portable), a file
 * or folder ID the path inside it ("" the folder itself). Strings come as UTF-16, as Windows gives
 * them, and go to the file system as UTF-8; backslashes in paths are taken as separators.
 * Each call returns 0, or the failure's HRESULT. The build compiles this file into libDevice.so,
 * which Mono loads for DllImport("Device.dll"). */
#define _FILE_OFFSET_BITS 64
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define E_FAIL ((int)0x80004005)
#define E_FILE_NOT_FOUND ((int)0x80070002)      /* HRESULT_FROM_WIN32(ERROR_FILE_NOT_FOUND) */
#define E_INSUFFICIENT_BUFFER ((int)0x8007007A) /* HRESULT_FROM_WIN32(ERROR_INSUFFICIENT_BUFFER) */
#define E_ALREADY_EXISTS ((int)0x800700B7)      /* HRESULT_FROM_WIN32(ERROR_ALREADY_EXISTS) */

typedef uint16_t wchar16;

static size_t wlen(const wchar16 *s)
{
    size_t n = 0;
    while (s[n])
    {
        ++n;
    }
    return n;
}

/* Appends the UTF-16 string s to out as UTF-8, backslashes as slashes; returns the end. */
static char *put_utf8(char *out, const wchar16 *s)
{
    for (; *s; ++s)
    {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        }
        if (c == '\\')
        {
            c = '/';
        }
        if (c < 0x80)
        {
            *out++ = (char)c;
        }
        else if (c < 0x800)
        {
            *out++ = (char)(0xC0 | c >> 6);
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            *out++ = (char)(0xE0 | c >> 12);
            *out++ = (char)(0x80 | (c >> 6 & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            *out++ = (char)(0xF0 | c >> 18);
            *out++ = (char)(0x80 | (c >> 12 & 0x3F));
            *out++ = (char)(0x80 | (c >> 6 & 0x3F));
            *out++ = (char)(0x80 | (c & 0x3F));
        }
    }
    *out = 0;
    return out;
}

/* The UTF-8 path of a file ID inside a device folder, or of a plain path when id is NULL;
 * malloc'd, freed by the caller. */
static char *path_of(const wchar16 *folder, const wchar16 *id)
{
    char *path = malloc(3 * (wlen(folder) + (id ? wlen(id) : 0)) + 2);
    char *end = put_utf8(path, folder);
    if (id && *id)
    {
        *end++ = '/';
        put_utf8(end, id);
    }
    return path;
}

static int error_of(int err)
{
    return err == ENOENT || err == ENOTDIR ? E_FILE_NOT_FOUND : err == EEXIST ? E_ALREADY_EXISTS : E_FAIL;
}

/* Copies a file; mode "wbx" refuses to replace one. */
static int copy_file(const char *from, const char *to, const char *mode)
{
    char buffer[65536];
    size_t n;
    int result = 0;
    FILE *in = fopen(from, "rb");
    if (!in)
    {
        return error_of(errno);
    }
    FILE *out = fopen(to, mode);
    if (!out)
    {
        result = error_of(errno);
        fclose(in);
        return result;
    }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
    {
        if (fwrite(buffer, 1, n, out) != n)
        {
            break;
        }
    }
    if (ferror(in) || ferror(out))
    {
        result = E_FAIL;
    }
    fclose(in);
    if (fclose(out) != 0)
    {
        result = E_FAIL;
    }
    return result;
}

/* Copies the PC file srcFilePath into the folder parentID of the device as fileName, never over a
 * file already there, and writes its new ID into newFileIDSB. The device keeps no kind of file, so
 * type is not stored. */
int SendFile(const wchar16 *deviceID, const wchar16 *srcFilePath, const wchar16 *parentID, const wchar16 *fileName,
             int type, wchar16 *newFileIDSB, int fileIDLength)
{
    size_t parentLength = wlen(parentID);
    size_t nameLength = wlen(fileName);
    size_t idLength = parentLength + (parentLength ? 1 : 0) + nameLength;
    if (fileIDLength < 0 || idLength + 1 > (size_t)fileIDLength)
    {
        return E_INSUFFICIENT_BUFFER;
    }
    wchar16 *id = malloc((idLength + 1) * sizeof(wchar16));
    memcpy(id, parentID, parentLength * sizeof(wchar16));
    if (parentLength)
    {
        id[parentLength] = '/';
    }
    memcpy(id + idLength - nameLength, fileName, (nameLength + 1) * sizeof(wchar16));
    char *from = path_of(srcFilePath, NULL);
    char *to = path_of(deviceID, id);
    int result = copy_file(from, to, "wbx");
    if (result == 0)
    {
        memcpy(newFileIDSB, id, (idLength + 1) * sizeof(wchar16));
    }
    free(to);
    free(from);
    free(id);
    return result;
}

/* Copies the device file fileId to the PC path targetPath, replacing what is there. */
int RecvFile(const wchar16 *deviceID, const wchar16 *fileId, const wchar16 *targetPath)
{
    char *from = path_of(deviceID, fileId);
    char *to = path_of(targetPath, NULL);
    int result = copy_file(from, to, "wb");
    free(to);
    free(from);
    return result;
}

/* Reads up to uCount bytes of the device file fileId from uOffset into buffer; readSize tells how
 * many, 0 at the end of the file. */
int ReadFileFromDevice(const wchar16 *deviceID, const wchar16 *fileId, uint64_t uOffset, uint32_t uCount,
                       uint8_t *buffer, uint32_t *readSize)
{
    char *path = path_of(deviceID, fileId);
    FILE *in = fopen(path, "rb");
    int result = in ? 0 : error_of(errno);
    free(path);
    *readSize = 0;
    if (in)
    {
        if (fseeko(in, (off_t)uOffset, SEEK_SET) != 0)
        {
            result = E_FAIL;
        }
        else
        {
            *readSize = (uint32_t)fread(buffer, 1, uCount, in);
            if (ferror(in))
            {
                result = E_FAIL;
            }
        }
        fclose(in);
    }
    return result;
}
