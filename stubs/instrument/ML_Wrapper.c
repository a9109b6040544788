/* Stand-in for the instrument's native API library (ML_WrapperX64), which reaches the instrument
 * over Ethernet and is not had here. It plays an instrument on this machine: api_Connect succeeds
 * only for a well-formed IPv4 loopback address (127.x.x.x); the board id and model number come from
 * the environment variables ML_STUB_BOARD_ID (default 1) and ML_STUB_MODEL_NUMBER (default 100),
 * and any other address gets -1. bool arrives from .NET as a 4-byte BOOL, hence int32_t. */
#include <stdint.h>
#include <stdlib.h>
#include <arpa/inet.h>

static int on_loopback(const char *iP)
{
    struct in_addr a;
    return iP != NULL && inet_pton(AF_INET, iP, &a) == 1 && (ntohl(a.s_addr) >> 24) == 127;
}

static int answer(const char *iP, const char *name, int dflt)
{
    const char *v = getenv(name);
    if (!on_loopback(iP))
        return -1;
    return v != NULL && *v != '\0' ? atoi(v) : dflt;
}

int32_t api_Connect(uint16_t instance, const char *iP, int32_t FPGABased)
{
    return on_loopback(iP);
}

int apiReadBoardID(uint16_t instance, const char *iP)
{
    return answer(iP, "ML_STUB_BOARD_ID", 1);
}

int apiReadModelNumber(uint16_t instance, const char *iP)
{
    return answer(iP, "ML_STUB_MODEL_NUMBER", 100);
}
