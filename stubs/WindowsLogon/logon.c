/*
 * Stand-in for the Windows logon API, which can't be had here: advapi32 LogonUser,
 * DuplicateToken and RevertToSelf, and kernel32 CloseHandle. It is not Windows. Mono loads it in
 * their place through the dllmap of cyvatro.net.dll.config beside it.
 *
 * LogonUser accepts only the entries of the accounts file that WINDOWS_ACCOUNTS names, one
 * account a line: "DOMAIN\user password", or "user password" for a local account; the domain
 * and user compare without case, the password exactly. Any other logon is refused. The token it
 * hands out stands for the server process's own user, so impersonating it changes nothing.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <stdlib.h>
#include <unistd.h>

/* UTF-16 from Mono's marshalling, narrowed to the ASCII the accounts file holds. */
static void narrow(const uint16_t *text, char *out, size_t size)
{
    size_t i = 0;
    for (; text && text[i] && i + 1 < size; i++)
        out[i] = text[i] < 128 ? (char)text[i] : '?';
    out[i] = 0;
}

int LogonUser(const uint16_t *user, const uint16_t *domain, const uint16_t *password,
              int logonType, int provider, intptr_t *token)
{
    char wanted[512], given[256], name[256], pass[256], line[1024];
    const char *file = getenv("WINDOWS_ACCOUNTS");
    FILE *accounts;
    int found = 0;

    narrow(domain, given, sizeof given);
    narrow(user, name, sizeof name);
    narrow(password, pass, sizeof pass);
    if (given[0])
        snprintf(wanted, sizeof wanted, "%s\\%s", given, name);
    else
        snprintf(wanted, sizeof wanted, "%s", name);
    if (!file || !(accounts = fopen(file, "r")))
        return 0;
    while (!found && fgets(line, sizeof line, accounts)) {
        char *secret = strchr(line, ' ');
        if (!secret)
            continue;
        *secret++ = 0;
        secret[strcspn(secret, "\r\n")] = 0;
        found = strcasecmp(line, wanted) == 0 && strcmp(secret, pass) == 0;
    }
    fclose(accounts);
    if (found)
        *token = (intptr_t)getuid();
    return found;
}

int DuplicateToken(intptr_t token, int level, intptr_t *duplicate)
{
    *duplicate = token;
    return 1;
}

int RevertToSelf(void)
{
    return 1;
}

int CloseHandle(intptr_t handle)
{
    return 1;
}
