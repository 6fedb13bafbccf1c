/*
 * Stands in for the fingerprint vendor's XDesignEx.dll, the SOAP client of its authentication
 * server, for the ws* functions that FingerServerHelper, MelneRixWSClientThread and
 * FingerSetViewModel reach. No such server is here: the client keeps the endpoint it is given, and
 * a request to the server fails as unreachable. Mono finds libXDesignEx.so for "XDesignEx.dll".
 */
#include <stdlib.h>
#include <string.h>

#define WS_OK 0
#define WS_FAILED (-1)

struct ws_soap
{
    char endpoint[1024];
};

void *wsCreateStructSoap(void)
{
    return calloc(1, sizeof(struct ws_soap));
}

void wsDestoryStructSoap(void *soap)
{
    free(soap);
}

/* Keeps the endpoint; fails when there is no handle or no endpoint. */
int wsSetServerInfo(void *soap, const char *soapPoint, const char *extInfo)
{
    if (soap == NULL || soapPoint == NULL || *soapPoint == '\0')
        return WS_FAILED;
    strncpy(((struct ws_soap *)soap)->endpoint, soapPoint, sizeof(((struct ws_soap *)soap)->endpoint) - 1);
    return WS_OK;
}

/* The server cannot be reached: no agent info, and the failure in *rsp. */
const char *wsGetAgentInfo(void *soap, const char *appId, const char *authenId, const char *authenPwd, const char *extInfo, int *rsp)
{
    *rsp = WS_FAILED;
    return NULL;
}
