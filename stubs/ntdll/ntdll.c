/*
 * Stand-in for Windows' ntdll.dll LZNT1 compression routines (RtlGetCompressionWorkSpaceSize,
 * RtlCompressBuffer, RtlDecompressFragment), which TMGui's CompressHelper calls through P/Invoke
 * to write and read .tmc files. Built as libntdll.so by ntdll.targets; Mono finds it through a
 * dllmap in the program's config.
 *
 * LZNT1: the data is cut into 4096-byte chunks. Each chunk starts with a 16-bit little-endian
 * header: bits 0-11 = chunk size including the header - 3, bits 12-14 = 3, bit 15 = 1 when the
 * chunk is compressed. A stored chunk holds its bytes as they are. A compressed chunk is a series
 * of groups: one flag byte, then up to eight tokens, bit i (lowest first) telling whether token i
 * is a literal byte (0) or a 16-bit little-endian back-reference (1). A back-reference made at
 * position pos of the chunk uses max(4, ceil(log2(pos))) high bits for offset - 1 and the
 * remaining low bits for length - 3. A chunk header of 0 ends the data.
 */
#include <stdint.h>
#include <string.h>

typedef int32_t NTSTATUS;
typedef uint32_t ULONG;
typedef uint16_t USHORT;
typedef uint8_t UCHAR;

#define STATUS_SUCCESS                  ((NTSTATUS)0x00000000)
#define STATUS_BUFFER_ALL_ZEROS         ((NTSTATUS)0x00000117)
#define STATUS_INVALID_PARAMETER        ((NTSTATUS)0xC000000D)
#define STATUS_BUFFER_TOO_SMALL         ((NTSTATUS)0xC0000023)
#define STATUS_BAD_COMPRESSION_BUFFER   ((NTSTATUS)0xC0000242)
#define STATUS_UNSUPPORTED_COMPRESSION  ((NTSTATUS)0xC000025F)

#define COMPRESSION_FORMAT_LZNT1 2
#define CHUNK 4096
#define HASH_SIZE 4096
#define NO_POS 0xFFFF
#define MAX_CHAIN 256
/* compression workspace: hash heads and previous-position links for one chunk */
#define COMPRESS_WORKSPACE (sizeof(uint16_t) * (HASH_SIZE + CHUNK))

static NTSTATUS check_format(USHORT format_and_engine)
{
    USHORT format = format_and_engine & 0x00FF; /* engine bits (0xFF00) are ignored */
    if (format == 0 || format == 1)
        return STATUS_INVALID_PARAMETER;
    if (format != COMPRESSION_FORMAT_LZNT1)
        return STATUS_UNSUPPORTED_COMPRESSION;
    return STATUS_SUCCESS;
}

/* number of length bits in a back-reference made at position pos (pos >= 1) of a chunk */
static int length_bits(size_t pos)
{
    int bits = 12;
    size_t i;
    for (i = pos - 1; i >= 0x10; i >>= 1)
        bits--;
    return bits;
}

static unsigned hash3(const UCHAR *p)
{
    uint32_t v = ((uint32_t)p[0] << 16) | ((uint32_t)p[1] << 8) | p[2];
    return (v * 2654435761u) >> 20; /* 12 bits */
}

/* Compresses one chunk of n bytes into dst; returns the compressed length, or -1 when it would
 * exceed cap bytes. */
static long compress_chunk(const UCHAR *src, size_t n, UCHAR *dst, size_t cap,
                           uint16_t *head, uint16_t *prev)
{
    size_t ip = 0, op = 0, k;
    memset(head, 0xFF, sizeof(uint16_t) * HASH_SIZE);
    while (ip < n) {
        size_t flag_pos;
        UCHAR flags = 0;
        int bit;
        if (op >= cap)
            return -1;
        flag_pos = op++;
        for (bit = 0; bit < 8 && ip < n; bit++) {
            size_t best_len = 0, best_off = 0;
            int lbits = 12;
            if (ip > 0 && ip + 3 <= n) {
                size_t max_len, cand;
                int depth = 0;
                lbits = length_bits(ip);
                max_len = ((size_t)1 << lbits) - 1 + 3;
                if (max_len > n - ip)
                    max_len = n - ip;
                for (cand = head[hash3(src + ip)]; cand != NO_POS && depth < MAX_CHAIN;
                     cand = prev[cand], depth++) {
                    size_t len = 0;
                    while (len < max_len && src[cand + len] == src[ip + len])
                        len++;
                    if (len > best_len) {
                        best_len = len;
                        best_off = ip - cand;
                        if (len == max_len)
                            break;
                    }
                }
            }
            if (best_len >= 3) {
                uint16_t token = (uint16_t)(((best_off - 1) << lbits) | (best_len - 3));
                if (op + 2 > cap)
                    return -1;
                dst[op++] = (UCHAR)token;
                dst[op++] = (UCHAR)(token >> 8);
                flags |= (UCHAR)(1 << bit);
            } else {
                if (op + 1 > cap)
                    return -1;
                dst[op++] = src[ip];
                best_len = 1;
            }
            for (k = ip; k < ip + best_len; k++) {
                if (k + 3 <= n) {
                    unsigned h = hash3(src + k);
                    prev[k] = head[h];
                    head[h] = (uint16_t)k;
                }
            }
            ip += best_len;
        }
        dst[flag_pos] = flags;
    }
    return (long)op;
}

/* Decompresses the data of one compressed chunk into out (CHUNK bytes); returns the number of
 * bytes, or -1 when the data is not valid LZNT1. */
static long decompress_chunk(const UCHAR *in, size_t in_len, UCHAR *out)
{
    size_t ip = 0, op = 0;
    while (ip < in_len) {
        UCHAR flags = in[ip++];
        int bit;
        for (bit = 0; bit < 8 && ip < in_len; bit++, flags >>= 1) {
            if (!(flags & 1)) {
                if (op >= CHUNK)
                    return -1;
                out[op++] = in[ip++];
            } else {
                uint16_t token;
                size_t len, off;
                int lbits;
                if (ip + 2 > in_len || op == 0)
                    return -1;
                token = (uint16_t)(in[ip] | (in[ip + 1] << 8));
                ip += 2;
                lbits = length_bits(op);
                len = (token & ((1u << lbits) - 1)) + 3;
                off = (size_t)(token >> lbits) + 1;
                if (off > op || op + len > CHUNK)
                    return -1;
                while (len--) {
                    out[op] = out[op - off];
                    op++;
                }
            }
        }
    }
    return (long)op;
}

NTSTATUS RtlGetCompressionWorkSpaceSize(USHORT CompressionFormatAndEngine,
                                        ULONG *CompressBufferWorkSpaceSize,
                                        ULONG *CompressFragmentWorkSpaceSize)
{
    NTSTATUS status = check_format(CompressionFormatAndEngine);
    if (status != STATUS_SUCCESS)
        return status;
    *CompressBufferWorkSpaceSize = (ULONG)COMPRESS_WORKSPACE;
    *CompressFragmentWorkSpaceSize = 0; /* decompression here needs no workspace */
    return STATUS_SUCCESS;
}

NTSTATUS RtlCompressBuffer(USHORT CompressionFormatAndEngine,
                           const UCHAR *UncompressedBuffer, ULONG UncompressedBufferSize,
                           UCHAR *CompressedBuffer, ULONG CompressedBufferSize,
                           ULONG UncompressedChunkSize, /* LZNT1 always uses 4096 */
                           ULONG *FinalCompressedSize, void *WorkSpace)
{
    uint16_t *head = (uint16_t *)WorkSpace, *prev = head + HASH_SIZE;
    size_t ip = 0, op = 0, i;
    int all_zeros = 1;
    NTSTATUS status = check_format(CompressionFormatAndEngine);
    (void)UncompressedChunkSize;
    if (status != STATUS_SUCCESS)
        return status;
    while (ip < UncompressedBufferSize) {
        size_t n = UncompressedBufferSize - ip, room, cap;
        long c;
        uint16_t header;
        if (n > CHUNK)
            n = CHUNK;
        if (op + 2 > CompressedBufferSize)
            return STATUS_BUFFER_TOO_SMALL;
        room = CompressedBufferSize - op - 2;
        /* a compressed chunk is kept only when it is shorter than the bytes it holds */
        cap = room < n - 1 ? room : n - 1;
        c = compress_chunk(UncompressedBuffer + ip, n, CompressedBuffer + op + 2, cap, head, prev);
        if (c > 0) {
            header = (uint16_t)(0xB000 | (c - 1));
        } else {
            if (room < n)
                return STATUS_BUFFER_TOO_SMALL;
            memcpy(CompressedBuffer + op + 2, UncompressedBuffer + ip, n);
            c = (long)n;
            header = (uint16_t)(0x3000 | (n - 1));
        }
        CompressedBuffer[op] = (UCHAR)header;
        CompressedBuffer[op + 1] = (UCHAR)(header >> 8);
        op += 2 + (size_t)c;
        ip += n;
    }
    *FinalCompressedSize = (ULONG)op;
    for (i = 0; i < UncompressedBufferSize && all_zeros; i++)
        all_zeros = UncompressedBuffer[i] == 0;
    return UncompressedBufferSize > 0 && all_zeros ? STATUS_BUFFER_ALL_ZEROS : STATUS_SUCCESS;
}

/* Writes the uncompressed bytes from FragmentOffset on, as many as fit in UncompressedFragment.
 * Every chunk but the last stands for 4096 bytes (a shorter one is padded with zeros). */
NTSTATUS RtlDecompressFragment(USHORT CompressionFormat,
                               UCHAR *UncompressedFragment, ULONG UncompressedFragmentSize,
                               const UCHAR *CompressedBuffer, ULONG CompressedBufferSize,
                               ULONG FragmentOffset, ULONG *FinalUncompressedSize,
                               void *WorkSpace)
{
    UCHAR chunk[CHUNK];
    size_t ip = 0, op = 0, skip = FragmentOffset;
    NTSTATUS status = check_format(CompressionFormat);
    (void)WorkSpace;
    if (status != STATUS_SUCCESS)
        return status;
    while (ip + 2 <= CompressedBufferSize && op < UncompressedFragmentSize) {
        uint16_t header = (uint16_t)(CompressedBuffer[ip] | (CompressedBuffer[ip + 1] << 8));
        const UCHAR *data = CompressedBuffer + ip + 2;
        size_t data_len = (size_t)(header & 0x0FFF) + 1, n;
        long got;
        if (header == 0)
            break;
        if (ip + 2 + data_len > CompressedBufferSize)
            return STATUS_BAD_COMPRESSION_BUFFER;
        ip += 2 + data_len;
        if (skip >= CHUNK) {
            skip -= CHUNK;
            continue;
        }
        if (header & 0x8000) {
            got = decompress_chunk(data, data_len, chunk);
            if (got < 0)
                return STATUS_BAD_COMPRESSION_BUFFER;
        } else {
            memcpy(chunk, data, data_len); /* data_len <= 4096 */
            got = (long)data_len;
        }
        n = (size_t)got;
        if (n < CHUNK && ip + 2 <= CompressedBufferSize
            && (CompressedBuffer[ip] | CompressedBuffer[ip + 1]) != 0) {
            memset(chunk + n, 0, CHUNK - n);
            n = CHUNK;
        }
        if (skip < n) {
            n -= skip;
            if (n > UncompressedFragmentSize - op)
                n = UncompressedFragmentSize - op;
            memcpy(UncompressedFragment + op, chunk + skip, n);
            op += n;
        }
        skip = 0;
    }
    *FinalUncompressedSize = (ULONG)op;
    return STATUS_SUCCESS;
}
