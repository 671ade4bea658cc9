/*
 * Stand-in for the Windows security API (secur32 AcquireCredentialsHandleW and
 * InitializeSecurityContextW), which can't be had here: a sign-in service. It is not Windows.
 * Mono loads it in their place through the dllmap of cyvatro.net.dll.config.
 *
 * The credentials stand for the process's own user. The first InitializeSecurityContextW, without
 * input, hands out the token "NTLMSSP-NEGOTIATE" and asks to continue; the second, given the
 * server's challenge, hands out "NTLMSSP-AUTH:" followed by the challenge in base64, which the
 * vSphere stand-in accepts, and completes.
 */
#include <stdint.h>
#include <string.h>

#define SEC_E_OK 0
#define SEC_I_CONTINUE_NEEDED 0x00090312
#define SEC_E_INSUFFICIENT_MEMORY 0x80090300

typedef struct { uintptr_t lower, upper; } SecHandle;
typedef struct { uint32_t cbBuffer, BufferType; unsigned char *pvBuffer; } SecBuffer;
typedef struct { uint32_t ulVersion, cBuffers; SecBuffer *pBuffers; } SecBufferDesc;
typedef struct { uint32_t low; int32_t high; } TimeStamp;

static size_t base64(const unsigned char *in, size_t length, char *out)
{
    static const char digits[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
    size_t i, n = 0;
    for (i = 0; i < length; i += 3) {
        uint32_t v = in[i] << 16 | (i + 1 < length ? in[i + 1] << 8 : 0) | (i + 2 < length ? in[i + 2] : 0);
        out[n++] = digits[v >> 18 & 63];
        out[n++] = digits[v >> 12 & 63];
        out[n++] = i + 1 < length ? digits[v >> 6 & 63] : '=';
        out[n++] = i + 2 < length ? digits[v & 63] : '=';
    }
    return n;
}

int AcquireCredentialsHandleW(const uint16_t *principal, const uint16_t *package, uint32_t credentialUse,
                              void *logonId, void *authData, void *getKeyFn, void *getKeyArgument,
                              SecHandle *credential, TimeStamp *expiry)
{
    credential->lower = 1;
    credential->upper = 0;
    expiry->low = 0xFFFFFFFF;
    expiry->high = 0x7FFFFFFF;
    return SEC_E_OK;
}

int InitializeSecurityContextW(SecHandle *credential, SecHandle *context, const uint16_t *target, uint32_t contextReq,
                               uint32_t reserved1, uint32_t dataRep, SecBufferDesc *input, uint32_t reserved2,
                               SecHandle *newContext, SecBufferDesc *output, uint32_t *attributes, TimeStamp *expiry)
{
    SecBuffer *out = &output->pBuffers[0];
    char token[4096];
    size_t length;
    int status;

    if (input == NULL || input->cBuffers == 0 || input->pBuffers[0].cbBuffer == 0) {
        strcpy(token, "NTLMSSP-NEGOTIATE");
        length = strlen(token);
        status = SEC_I_CONTINUE_NEEDED;
    } else {
        const char prefix[] = "NTLMSSP-AUTH:";
        if (input->pBuffers[0].cbBuffer > 2048)
            return (int)SEC_E_INSUFFICIENT_MEMORY;
        memcpy(token, prefix, sizeof prefix - 1);
        length = sizeof prefix - 1 + base64(input->pBuffers[0].pvBuffer, input->pBuffers[0].cbBuffer, token + sizeof prefix - 1);
        status = SEC_E_OK;
    }
    if (length > out->cbBuffer)
        return (int)SEC_E_INSUFFICIENT_MEMORY;
    memcpy(out->pvBuffer, token, length);
    out->cbBuffer = (uint32_t)length;
    newContext->lower = 2;
    newContext->upper = 0;
    *attributes = 0;
    return status;
}
