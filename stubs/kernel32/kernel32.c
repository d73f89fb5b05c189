/*
 * Stand-in for the two functions of Windows' kernel32 that Install Designer calls, built as a
 * shared library and reached through the program's Mono dllmap (InstallDesigner.exe.config).
 *
 * GetPrivateProfileSectionNames reads the [section] names of an INI file into the buffer, each
 * ending in a null and the list in another, and returns the count of characters copied less the
 * final null; a list that does not fit is cut and the count is size - 2, as Windows does.
 * SetDllDirectory has nothing to do here: Mono finds the native libraries through the dllmap.
 */
#include <stdio.h>
#include <string.h>
#include <ctype.h>

unsigned int GetPrivateProfileSectionNames(char *buffer, unsigned int size, const char *fileName)
{
    FILE *file;
    char line[4096];
    unsigned int used = 0;
    int truncated = 0;

    if (buffer == NULL || size < 2)
        return 0;
    buffer[0] = buffer[1] = '\0';

    file = fopen(fileName, "r");
    if (file == NULL)
        return 0;

    while (!truncated && fgets(line, sizeof line, file) != NULL)
    {
        char *start = line, *end;
        size_t length;

        while (isspace((unsigned char)*start))
            start++;
        if (*start != '[')
            continue;
        end = strchr(start, ']');
        if (end == NULL)
            continue;
        start++;
        length = (size_t)(end - start);

        if (used + length + 2 > size)
        {
            length = size - used - 2;
            truncated = 1;
        }
        memcpy(buffer + used, start, length);
        used += (unsigned int)length;
        buffer[used++] = '\0';
    }
    fclose(file);

    buffer[used] = '\0';
    return truncated ? size - 2 : used;
}

int SetDllDirectory(const unsigned short *pathName)
{
    (void)pathName;
    return 1;
}
