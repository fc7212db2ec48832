/* Stand-in for the native S7 DOS configuration API s7epaapi.dll (ANSI strings) and, built with
   -DS7EPAAPI_WIDE, s7epaapi64x.dll (UTF-16 strings), used by 005 CPUtils and 032 S7DosApi.
   It reports a fixed PC station: the access points (logical names) and logical devices below,
   each access point assigned to one logical device. */
#include <stdint.h>
#include <string.h>

#ifdef S7EPAAPI_WIDE
typedef uint16_t CH;
#else
typedef char CH;
#endif

#define ERROR_NO_MORE_ITEMS 259
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NOT_FOUND 1168

static const char *log_names[] = { "S7ONLINE", "DPONLINE" };
static const char *log_name_devices[] = { "CP_L2_1:", "CP_L2_1:" };
static const char *log_devices[] = { "CP_L2_1:", "TCPIP.1" };
#define COUNT(a) (sizeof(a) / sizeof((a)[0]))

static int put(const char *value, CH *buf, uint32_t *len)
{
    uint32_t n = (uint32_t)strlen(value);
    if (buf == NULL || len == NULL || *len < n + 1)
        return ERROR_INSUFFICIENT_BUFFER;
    for (uint32_t i = 0; i <= n; i++)
        buf[i] = (CH)(unsigned char)value[i];
    *len = n;
    return 0;
}

static int equals(const CH *a, const char *b)
{
    if (a == NULL)
        return 0;
    while (*b && (char)*a == *b) { a++; b++; }
    return *a == 0 && *b == 0;
}

int LogNameGetEnum(uint32_t index, CH *logName, uint32_t *len)
{
    if (index >= COUNT(log_names))
        return ERROR_NO_MORE_ITEMS;
    return put(log_names[index], logName, len);
}

int LogDeviceGetEnum(const CH *netType, int index, CH *logDevice, uint32_t *len)
{
    (void)netType;
    if (index < 0 || (uint32_t)index >= COUNT(log_devices))
        return ERROR_NO_MORE_ITEMS;
    return put(log_devices[index], logDevice, len);
}

int GetCurrentLogName(CH *logName, uint32_t *len)
{
    return put(log_names[0], logName, len);
}

int LogNameGetLogDevice(const CH *logName, CH *logDevice, uint32_t *len)
{
    for (uint32_t i = 0; i < COUNT(log_names); i++)
        if (equals(logName, log_names[i]))
            return put(log_name_devices[i], logDevice, len);
    return ERROR_NOT_FOUND;
}
