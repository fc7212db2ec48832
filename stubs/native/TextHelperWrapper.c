/* Stand-in for the native TextHelperWrapper.dll / TextHelperWrapper64.dll (used by 002 TextCryptor).
   Plain stand-in: the output is the input bytes unchanged; nothing is encrypted. */
#include <string.h>

int cryptPlainToLcc_wrapped(void **inBuffer, int inBufferSize, void **localId, int localIdSize,
                            void **outBuffer, int *outSize)
{
    (void)localId; (void)localIdSize;
    if (inBufferSize < 0 || inBufferSize > 0x100)
        return 87; /* ERROR_INVALID_PARAMETER */
    memcpy(*outBuffer, *inBuffer, (size_t)inBufferSize);
    *outSize = inBufferSize;
    return 0;
}
