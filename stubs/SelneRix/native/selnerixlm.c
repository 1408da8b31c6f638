/*
 * Stand-in for the native licensing client (the plp_* and li* functions) that the original
 * module links statically, and for the C runtime's _wputenv, which glibc lacks. The client and
 * its licence server cannot be had here, so this library always refuses: no checkout, borrow,
 * refresh or option is granted, no borrowed feature exists and no feature-line date or field is
 * known. The host id is computed from this machine. Nothing in it can be set to grant a licence.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define REFUSED (-1)
#define LI_COMMERCIAL 0

/* Checkout of a feature: refused. */
int plp_GetFeature(const char *feature) { (void)feature; return REFUSED; }

/* Release of a feature: nothing is held, so there is nothing left to release. */
int plp_ReleaseFeature(const char *feature) { (void)feature; return 0; }
int plp_ReleaseAll(void) { return 0; }
void plp_ReInitialize(void) { }

/* Re-check of the held features: none was lost, because none is held. */
int plp_Refresh(void) { return 0; }

/* Borrowing: the configuration is taken without an error text, but no borrow is ever granted. */
char *plp_SetBorrowingConfigure(const char *borrow_until) { (void)borrow_until; return NULL; }
int plp_BorrowEarlyReturn(const char *feature) { (void)feature; return REFUSED; }

/* Borrowed features, one an index: there is none. */
int plp_GetAllBorrowedFeatures(int index, char **feature, char **expiry)
{
    (void)index;
    *feature = NULL;
    *expiry = NULL;
    return REFUSED;
}

/* Feature-line information: no line is read, so no date or field is known. */
int plp_InitFeatureLineInfo(const char *feature) { (void)feature; return REFUSED; }
char *plp_GetFeatureLineIssued(void) { return NULL; }
char *plp_GetFeatureLineExpDate(void) { return NULL; }
int plp_GetFeatureLineDoesExpire(void) { return 0; }

/* The fields of a feature line, in order: vendor, version, expiry date, count, host id, issuer,
 * issued, notice, serial number (the service contract), start, supersede, vendor string,
 * duplicate group, borrow, overdraft, platforms, user info, asset info, signature. */
void plp_GetNewFeatureLineInfo(const char *feature, char **f1, char **f2, char **f3, char **f4,
    char **f5, char **f6, char **f7, char **f8, char **f9, char **f10, char **f11, char **f12,
    char **f13, char **f14, char **f15, char **f16, char **f17, char **f18, char **f19)
{
    char **fields[] = { f1, f2, f3, f4, f5, f6, f7, f8, f9, f10, f11, f12, f13, f14, f15, f16,
                        f17, f18, f19 };
    (void)feature;
    for (size_t i = 0; i < sizeof fields / sizeof fields[0]; i++)
        *fields[i] = NULL;
}

/* Options of the licence: none is granted. */
int plp_IHaveOption(int option) { (void)option; return 0; }
int plp_GetOptNumFromInternalName(const char *name) { (void)name; return REFUSED; }
char *plp_OptionName(int option) { (void)option; return NULL; }

/* The host id of this machine, from the host identifier that the C library derives from it. */
char *plp_HostId(int kind)
{
    static char host_id[32];
    (void)kind;
    snprintf(host_id, sizeof host_id, "%08lx", (unsigned long)(uint32_t)gethostid());
    return host_id;
}

/* Platform setup: the standard commercial agent suite. */
int liAppPlatformBaseSetup(const char *platform) { (void)platform; return 0; }
int liGetAgentSuite(void) { return LI_COMMERCIAL; }

/* _wputenv("NAME=value") from the C runtime: sets NAME, or removes it when the value is empty. */
int _wputenv(const uint16_t *assignment)
{
    size_t length = 0;
    while (assignment[length])
        length++;
    char *utf8 = malloc(length * 3 + 1);
    size_t out = 0;
    if (!utf8)
        return -1;
    for (size_t i = 0; i < length; i++) {
        uint32_t c = assignment[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < length && assignment[i + 1] >= 0xDC00 && assignment[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (assignment[++i] - 0xDC00);
        if (c < 0x80) {
            utf8[out++] = (char)c;
        } else if (c < 0x800) {
            utf8[out++] = (char)(0xC0 | c >> 6);
            utf8[out++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            utf8[out++] = (char)(0xE0 | c >> 12);
            utf8[out++] = (char)(0x80 | (c >> 6 & 0x3F));
            utf8[out++] = (char)(0x80 | (c & 0x3F));
        } else {
            utf8[out++] = (char)(0xF0 | c >> 18);
            utf8[out++] = (char)(0x80 | (c >> 12 & 0x3F));
            utf8[out++] = (char)(0x80 | (c >> 6 & 0x3F));
            utf8[out++] = (char)(0x80 | (c & 0x3F));
        }
    }
    utf8[out] = '\0';
    char *equals = strchr(utf8, '=');
    int result = -1;
    if (equals && equals != utf8) {
        *equals = '\0';
        result = equals[1] ? setenv(utf8, equals + 1, 1) : unsetenv(utf8);
    }
    free(utf8);
    return result;
}
