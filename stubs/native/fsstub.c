/*
 * Stand-in for the native DLLs of the recorder engine that can't be had here: fsLib.dll (screen
 * and audio recorder, A/V devices, .fs file facts, thumbnails, frame extraction), fsOptimize.dll
 * (.fs/.ept to mp4), fsAdvEdit.dll (audio re-encode), WaveGenEngine.dll (waveform), ChromaKey.dll,
 * 3DRotate.dll and mp4GetKeyframe.dll. Built by stubs/Stubs.csproj into libfsstub.so; the dllmap
 * lines in DalvoTro/App.config map every DLL name to it. A plain stand-in: it captures no
 * pixels and no sound, it offers one video device (the screen) and one silent audio device.
 *
 * The .fs file written and read here (all fields little-endian int32):
 *   offset  0  magic "FSTB"
 *   offset  4  format version, major * 256 + minor (7.0 = 1792)
 *   offset  8  width of the recorded area (pixels)
 *   offset 12  height of the recorded area (pixels)
 *   offset 16  duration (ms)
 *   offset 20  protection flag (0 = not protected, 1 = protected)
 *   offset 24  audio bitrate (bits/s)
 *   offset 28  free tag (1 = recorded by this stand-in, which holds no licence)
 *   offset 32  frame count N
 *   offset 36  N frame times (ms), ascending
 * Recording appends: a new segment starts at the old duration and adds its frames at the end.
 *
 * Paths come as the program builds them, with '\' separators; they are read with '/' instead.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <math.h>
#include <time.h>
#include <pthread.h>
#include <unistd.h>

#define FS_MAGIC            "FSTB"
#define FS_VERSION          0x0700
#define FS_HEADER_LEN       36
#define FS_AUDIO_BITRATE    64000
#define FS_FREE_TAG         1
#define MAX_PATH_LEN        4096

#define VIDEO_DEVICE_NAME   "Screen"
#define AUDIO_DEVICE_NAME   "Silent audio"

typedef struct
{
    int nVersion;
    int nWidth;
    int nHeight;
    int nDuration;
    int nProtect;
    int nAudioBitrate;
    int nFreeTag;
    int nFrameCount;
    int *pFrameTs;
} FsInfo;

typedef struct
{
    int nChromaKey;
    int nTolerance;
    int nHueTolerance;
} ChromaKeyInfo;

/* ---------------------------------------------------------------- helpers */

static void FixPath(const char *pszSrc, char *pszDst)
{
    size_t i;
    for (i = 0; pszSrc[i] != 0 && i < MAX_PATH_LEN - 1; i++)
    {
        pszDst[i] = pszSrc[i] == '\\' ? '/' : pszSrc[i];
    }
    pszDst[i] = 0;
}

/* UTF-16 (as Mono passes CharSet.Unicode strings) to a UTF-8 path with '/' separators. */
static void FixPathW(const uint16_t *pwszSrc, char *pszDst)
{
    char szTmp[MAX_PATH_LEN];
    size_t n = 0;
    while (*pwszSrc != 0 && n < MAX_PATH_LEN - 5)
    {
        uint32_t c = *pwszSrc++;
        if (c >= 0xD800 && c < 0xDC00 && *pwszSrc >= 0xDC00 && *pwszSrc < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (*pwszSrc++ - 0xDC00);
        }
        if (c < 0x80)
        {
            szTmp[n++] = (char)c;
        }
        else if (c < 0x800)
        {
            szTmp[n++] = (char)(0xC0 | (c >> 6));
            szTmp[n++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            szTmp[n++] = (char)(0xE0 | (c >> 12));
            szTmp[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            szTmp[n++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            szTmp[n++] = (char)(0xF0 | (c >> 18));
            szTmp[n++] = (char)(0x80 | ((c >> 12) & 0x3F));
            szTmp[n++] = (char)(0x80 | ((c >> 6) & 0x3F));
            szTmp[n++] = (char)(0x80 | (c & 0x3F));
        }
    }
    szTmp[n] = 0;
    FixPath(szTmp, pszDst);
}

static int GetInt(const unsigned char *p)
{
    return (int)((uint32_t)p[0] | ((uint32_t)p[1] << 8) | ((uint32_t)p[2] << 16) | ((uint32_t)p[3] << 24));
}

static void PutInt(unsigned char *p, int nValue)
{
    uint32_t v = (uint32_t)nValue;
    p[0] = (unsigned char)v;
    p[1] = (unsigned char)(v >> 8);
    p[2] = (unsigned char)(v >> 16);
    p[3] = (unsigned char)(v >> 24);
}

static void PutBE(FILE *fp, uint32_t v)
{
    unsigned char b[4] = { (unsigned char)(v >> 24), (unsigned char)(v >> 16), (unsigned char)(v >> 8), (unsigned char)v };
    fwrite(b, 1, 4, fp);
}

static int64_t NowMs(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return (int64_t)ts.tv_sec * 1000 + ts.tv_nsec / 1000000;
}

static void FreeFs(FsInfo *pInfo)
{
    free(pInfo->pFrameTs);
    pInfo->pFrameTs = NULL;
}

/* Reads a .fs file. Returns 1, or 0 if it can't be opened or is not one; with bWhole the frame
 * table must be complete and its times ascending within the duration. */
static int ReadFs(const char *pszPath, FsInfo *pInfo, int bWhole)
{
    unsigned char hdr[FS_HEADER_LEN];
    unsigned char b[4];
    FILE *fp = fopen(pszPath, "rb");
    int i;

    memset(pInfo, 0, sizeof(*pInfo));
    if (fp == NULL)
    {
        return 0;
    }
    if (fread(hdr, 1, FS_HEADER_LEN, fp) != FS_HEADER_LEN || memcmp(hdr, FS_MAGIC, 4) != 0)
    {
        fclose(fp);
        return 0;
    }
    pInfo->nVersion = GetInt(hdr + 4);
    pInfo->nWidth = GetInt(hdr + 8);
    pInfo->nHeight = GetInt(hdr + 12);
    pInfo->nDuration = GetInt(hdr + 16);
    pInfo->nProtect = GetInt(hdr + 20);
    pInfo->nAudioBitrate = GetInt(hdr + 24);
    pInfo->nFreeTag = GetInt(hdr + 28);
    pInfo->nFrameCount = GetInt(hdr + 32);
    if (pInfo->nFrameCount < 0 || pInfo->nFrameCount > 100000000)
    {
        fclose(fp);
        memset(pInfo, 0, sizeof(*pInfo));
        return 0;
    }
    pInfo->pFrameTs = (int *)malloc(sizeof(int) * (pInfo->nFrameCount + 1));
    for (i = 0; i < pInfo->nFrameCount; i++)
    {
        if (fread(b, 1, 4, fp) != 4)
        {
            break;
        }
        pInfo->pFrameTs[i] = GetInt(b);
        if (bWhole && (pInfo->pFrameTs[i] > pInfo->nDuration || (i > 0 && pInfo->pFrameTs[i] < pInfo->pFrameTs[i - 1])))
        {
            break;
        }
    }
    fclose(fp);
    if (i < pInfo->nFrameCount)
    {
        if (bWhole)
        {
            FreeFs(pInfo);
            return 0;
        }
        pInfo->nFrameCount = i;
    }
    return 1;
}

static int WriteFs(const char *pszPath, const FsInfo *pInfo)
{
    unsigned char hdr[FS_HEADER_LEN];
    unsigned char b[4];
    FILE *fp = fopen(pszPath, "wb");
    int i, bOk;

    if (fp == NULL)
    {
        return 0;
    }
    memcpy(hdr, FS_MAGIC, 4);
    PutInt(hdr + 4, pInfo->nVersion);
    PutInt(hdr + 8, pInfo->nWidth);
    PutInt(hdr + 12, pInfo->nHeight);
    PutInt(hdr + 16, pInfo->nDuration);
    PutInt(hdr + 20, pInfo->nProtect);
    PutInt(hdr + 24, pInfo->nAudioBitrate);
    PutInt(hdr + 28, pInfo->nFreeTag);
    PutInt(hdr + 32, pInfo->nFrameCount);
    bOk = fwrite(hdr, 1, FS_HEADER_LEN, fp) == FS_HEADER_LEN;
    for (i = 0; bOk && i < pInfo->nFrameCount; i++)
    {
        PutInt(b, pInfo->pFrameTs[i]);
        bOk = fwrite(b, 1, 4, fp) == 4;
    }
    return fclose(fp) == 0 && bOk;
}

/* Frame shown at nPos: the last one whose time is not after nPos (the first one before it). */
static int FrameAt(const FsInfo *pInfo, int nPos)
{
    int i, nIndex = -1;
    for (i = 0; i < pInfo->nFrameCount; i++)
    {
        if (pInfo->pFrameTs[i] <= nPos)
        {
            nIndex = i;
        }
    }
    if (nIndex < 0 && pInfo->nFrameCount > 0)
    {
        nIndex = 0;
    }
    return nIndex;
}

/* A white 24-bit image; GDI+ reads it by its content, whatever the file's extension. */
static int WriteBlankImage(const char *pszPath, int nWidth, int nHeight)
{
    unsigned char hdr[54];
    int nStride = (nWidth * 3 + 3) & ~3;
    unsigned char *pRow;
    FILE *fp;
    int y, bOk = 1;

    if (nWidth <= 0 || nHeight <= 0 || (fp = fopen(pszPath, "wb")) == NULL)
    {
        return 0;
    }
    memset(hdr, 0, sizeof(hdr));
    hdr[0] = 'B';
    hdr[1] = 'M';
    PutInt(hdr + 2, 54 + nStride * nHeight);
    PutInt(hdr + 10, 54);
    PutInt(hdr + 14, 40);
    PutInt(hdr + 18, nWidth);
    PutInt(hdr + 22, nHeight);
    hdr[26] = 1;
    hdr[28] = 24;
    PutInt(hdr + 34, nStride * nHeight);
    pRow = (unsigned char *)malloc(nStride);
    memset(pRow, 0xFF, nStride);
    bOk = fwrite(hdr, 1, sizeof(hdr), fp) == sizeof(hdr);
    for (y = 0; bOk && y < nHeight; y++)
    {
        bOk = fwrite(pRow, 1, nStride, fp) == (size_t)nStride;
    }
    free(pRow);
    return fclose(fp) == 0 && bOk;
}

/* An mp4 holding its file type and a movie header with the duration (ms); no tracks. */
static int WriteMp4(const char *pszPath, int nDuration)
{
    FILE *fp = fopen(pszPath, "wb");
    int i;

    if (fp == NULL)
    {
        return 0;
    }
    PutBE(fp, 24);
    fwrite("ftypisom", 1, 8, fp);
    PutBE(fp, 0x200);
    fwrite("isommp41", 1, 8, fp);
    PutBE(fp, 8 + 108);
    fwrite("moov", 1, 4, fp);
    PutBE(fp, 108);
    fwrite("mvhd", 1, 4, fp);
    PutBE(fp, 0);                   /* version, flags */
    PutBE(fp, 0);                   /* creation time */
    PutBE(fp, 0);                   /* modification time */
    PutBE(fp, 1000);                /* time scale: ms */
    PutBE(fp, (uint32_t)(nDuration > 0 ? nDuration : 0));
    PutBE(fp, 0x00010000);          /* rate 1.0 */
    PutBE(fp, 0x01000000);          /* volume 1.0, reserved */
    PutBE(fp, 0);
    PutBE(fp, 0);
    for (i = 0; i < 9; i++)         /* unity matrix */
    {
        PutBE(fp, i == 0 || i == 4 ? 0x00010000 : (i == 8 ? 0x40000000 : 0));
    }
    for (i = 0; i < 6; i++)
    {
        PutBE(fp, 0);
    }
    PutBE(fp, 1);                   /* next track id */
    return fclose(fp) == 0;
}

static void DirOf(const char *pszPath, char *pszDir)
{
    char *p;
    strcpy(pszDir, pszPath);
    p = strrchr(pszDir, '/');
    if (p != NULL)
    {
        p[1] = 0;
    }
    else
    {
        pszDir[0] = 0;
    }
}

/* ---------------------------------------------------------------- fsLib: devices */

static char g_szVideoDevice[256] = VIDEO_DEVICE_NAME;
static char g_szAudioDevice[256] = AUDIO_DEVICE_NAME;
static int g_nVolumeScale = 0;
static int g_arrMixer[2] = { 0, 0 };
static int g_nHardAcceleration = 0;
static void *g_hVolumeMeterWnd = NULL;

static int QueryDevice(char *pszBuf, int nSize, const char *pszName)
{
    if (pszBuf == NULL || nSize <= 0)
    {
        return 0;
    }
    strncpy(pszBuf, pszName, nSize - 1);
    pszBuf[nSize - 1] = 0;
    return 1;
}

int fsQueryVideoDevice(char *pszDevice, int nSize)
{
    return QueryDevice(pszDevice, nSize, VIDEO_DEVICE_NAME);
}

int fsQueryAudioDevice(char *pszDevice, int nSize)
{
    return QueryDevice(pszDevice, nSize, AUDIO_DEVICE_NAME);
}

static int SetDevice(char *pszCur, const char *pszName, const char *pszOffered)
{
    if (pszName == NULL || strcmp(pszName, pszOffered) != 0)
    {
        return 0;
    }
    strcpy(pszCur, pszName);
    return 1;
}

int fsSetVideoDevice(const char *pszName)
{
    return SetDevice(g_szVideoDevice, pszName, VIDEO_DEVICE_NAME);
}

int fsSetAudioDevice(const char *pszName)
{
    return SetDevice(g_szAudioDevice, pszName, AUDIO_DEVICE_NAME);
}

int fsResetAVDevice(void)
{
    strcpy(g_szVideoDevice, VIDEO_DEVICE_NAME);
    strcpy(g_szAudioDevice, AUDIO_DEVICE_NAME);
    return 1;
}

/* The silent device has no mixer inputs: the list is empty. The two zero bytes end it whether
 * the char[] comes as 1- or 2-byte characters. Returns the number of inputs. */
static int EmptyInputList(char *pBuf)
{
    if (pBuf != NULL)
    {
        pBuf[0] = 0;
        pBuf[1] = 0;
    }
    return 0;
}

int CheckAudioDevice(char *pBuf, const char *pszFs, int nAudioBitrate)
{
    (void)pszFs;
    (void)nAudioBitrate;
    return EmptyInputList(pBuf);
}

int CheckAVDevice(void *hWnd, int nWidth, int nHeight, char *pBuf)
{
    (void)hWnd;
    (void)nWidth;
    (void)nHeight;
    return EmptyInputList(pBuf);
}

int CloseAVDevice(void)
{
    return 1;
}

/* The level of a silent device. */
int GetAudioVolume(void)
{
    return 0;
}

int StartRecordAudio(void)
{
    return 1;
}

int StopRecordAudio(void)
{
    return 1;
}

int CloseAudioDevice(void)
{
    return 1;
}

int GetVolumeScale(void)
{
    return g_nVolumeScale;
}

int SetVolumeScale(int nScale)
{
    g_nVolumeScale = nScale;
    return 1;
}

int MixerGet(int nIndex)
{
    return g_arrMixer[nIndex & 1];
}

int MixerSet(int nIndex, int nOn)
{
    g_arrMixer[nIndex & 1] = nOn;
    return 1;
}

int SetHardAcceleration(int nLevel)
{
    g_nHardAcceleration = nLevel;
    return 1;
}

/* ---------------------------------------------------------------- fsLib: .fs file facts */

/* Reads the header of the .fs named as the program names it (frame times left out). */
static int ReadFsHeader(const char *pszFs, FsInfo *pInfo)
{
    char szPath[MAX_PATH_LEN];
    FixPath(pszFs, szPath);
    if (!ReadFs(szPath, pInfo, 0))
    {
        return 0;
    }
    FreeFs(pInfo);
    return 1;
}

int GetFileFormatVersion(const char *pszFs)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return -1;
    }
    return info.nVersion;
}

int GetECTState(const char *pszFs)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return -1;
    }
    return info.nProtect;
}

static int VerifyFs(const char *pszFs, int bWhole)
{
    char szPath[MAX_PATH_LEN];
    FsInfo info;
    FILE *fp;
    long nSize;
    FixPath(pszFs, szPath);
    if (!ReadFs(szPath, &info, bWhole))
    {
        return 0;
    }
    FreeFs(&info);
    if ((fp = fopen(szPath, "rb")) == NULL)
    {
        return 0;
    }
    fseek(fp, 0, SEEK_END);
    nSize = ftell(fp);
    fclose(fp);
    return nSize == FS_HEADER_LEN + 4L * info.nFrameCount ? 1 : 0;
}

int verifyFsFile(const char *pszFs)
{
    return VerifyFs(pszFs, 0);
}

int verifyWholeFsFile(const char *pszFs)
{
    return VerifyFs(pszFs, 1);
}

/* Writes the frame times of the .fs, one a line. */
int ListIndex(const char *pszTxt, const char *pszFs)
{
    char szPath[MAX_PATH_LEN], szTxt[MAX_PATH_LEN];
    FsInfo info;
    FILE *fp;
    int i;
    FixPath(pszFs, szPath);
    FixPath(pszTxt, szTxt);
    if (!ReadFs(szPath, &info, 0))
    {
        return 0;
    }
    if ((fp = fopen(szTxt, "w")) == NULL)
    {
        FreeFs(&info);
        return 0;
    }
    for (i = 0; i < info.nFrameCount; i++)
    {
        fprintf(fp, "%d\n", info.pFrameTs[i]);
    }
    FreeFs(&info);
    return fclose(fp) == 0;
}

int GetAudioBitrate(const char *pszFs)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return -1;
    }
    return info.nAudioBitrate;
}

/* Duration in ms; 0 when there is no readable .fs (nothing recorded yet). */
int GetLength(const char *pszFs)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return 0;
    }
    return info.nDuration;
}

int GetFreeTag(const char *pszFs)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return -1;
    }
    return info.nFreeTag;
}

int GetFileHeaderDim(const char *pszFs, int *pWidth, int *pHeight)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return 0;
    }
    *pWidth = info.nWidth;
    *pHeight = info.nHeight;
    return 1;
}

/* Every frame has the recorded area's size; there is none past the end. */
int GetKeyframeDim(const char *pszFs, int nPos, int *pWidth, int *pHeight)
{
    FsInfo info;
    if (!ReadFsHeader(pszFs, &info))
    {
        return 0;
    }
    if (nPos < 0 || nPos > info.nDuration)
    {
        return 0;
    }
    *pWidth = info.nWidth;
    *pHeight = info.nHeight;
    return 1;
}

/* No webcam is recorded, so no file has a webcam track. */
int fsVideoExists(const uint16_t *pwszFs, int nPos, int *pWidth, int *pHeight)
{
    (void)pwszFs;
    (void)nPos;
    *pWidth = 0;
    *pHeight = 0;
    return 0;
}

int fsVideoExists2(const uint16_t *pwszFs, int nPos, int *pWidth, int *pHeight)
{
    return fsVideoExists(pwszFs, nPos, pWidth, pHeight);
}

/* Time of the last frame before nPos, -1 if none. */
int GetPrevFrameTs(const char *pszFs, int nPos)
{
    char szPath[MAX_PATH_LEN];
    FsInfo info;
    int i, nTs = -1;
    FixPath(pszFs, szPath);
    if (!ReadFs(szPath, &info, 0))
    {
        return -1;
    }
    for (i = 0; i < info.nFrameCount; i++)
    {
        if (info.pFrameTs[i] < nPos)
        {
            nTs = info.pFrameTs[i];
        }
    }
    FreeFs(&info);
    return nTs;
}

/* Time of the first frame after nPos, -1 if none. */
int GetNextFrameTs(const char *pszFs, int nPos)
{
    char szPath[MAX_PATH_LEN];
    FsInfo info;
    int i, nTs = -1;
    FixPath(pszFs, szPath);
    if (!ReadFs(szPath, &info, 0))
    {
        return -1;
    }
    for (i = 0; i < info.nFrameCount; i++)
    {
        if (info.pFrameTs[i] > nPos)
        {
            nTs = info.pFrameTs[i];
            break;
        }
    }
    FreeFs(&info);
    return nTs;
}

/* The frame at nPos as a blank image of the asked size (no pixels are recorded). */
int CreateThumbNail(const char *pszFs, const char *pszThumb, int nPos, int nWidth, int nHeight)
{
    char szPath[MAX_PATH_LEN], szThumb[MAX_PATH_LEN];
    FsInfo info;
    int nFrame;
    FixPath(pszFs, szPath);
    FixPath(pszThumb, szThumb);
    if (!ReadFs(szPath, &info, 0))
    {
        return 0;
    }
    nFrame = FrameAt(&info, nPos);
    FreeFs(&info);
    if (nFrame < 0)
    {
        return 0;
    }
    return WriteBlankImage(szThumb, nWidth, nHeight);
}

/* ---------------------------------------------------------------- fsLib: encoder */

static char g_szEncFile[MAX_PATH_LEN];
static int g_nCapLeft, g_nCapTop, g_nCapRight, g_nCapBottom;
static int g_nFrameRate = 10;
static int g_bAllWhiteFrameMode = 0;
static int g_bDeviceReady = 0;
static int g_bRecording = 0;
static int g_nRecStart = 0;
static int64_t g_nRecStartTick = 0;
static int g_nEncState = 0;

int EncoderState(void)
{
    return g_nEncState;
}

/* The program also passes the project and index file names; only the .fs is written. */
int EncoderSetFilename(const char *pszFs)
{
    FixPath(pszFs, g_szEncFile);
    return 1;
}

int SetCaptureArea(int nLeft, int nTop, int nRight, int nBottom)
{
    g_nCapLeft = nLeft;
    g_nCapTop = nTop;
    g_nCapRight = nRight;
    g_nCapBottom = nBottom;
    return 1;
}

int SetCaptureFrameRate(int nFrameRate)
{
    g_nFrameRate = nFrameRate > 0 ? nFrameRate : 10;
    return 1;
}

int EncoderInitDevice(void)
{
    g_bDeviceReady = 1;
    g_nEncState = 0;
    return 1;
}

int EncoderQueryDevice(void)
{
    return g_bDeviceReady;
}

int EncoderCloseDevice(void)
{
    g_bDeviceReady = 0;
    return 1;
}

/* Starts a segment at nTime, or at the end of what the file holds if that is later. */
int EncoderStart(int nTime)
{
    int nLength = GetLength(g_szEncFile);
    if (!g_bDeviceReady || g_szEncFile[0] == 0)
    {
        return 0;
    }
    g_nRecStart = nTime > nLength ? nTime : nLength;
    g_nRecStartTick = NowMs();
    g_bRecording = 1;
    g_nEncState = 0;
    return 1;
}

/* Ends the segment, dropping its last nSkipTime ms, and writes the .fs with its frames added. */
int EncoderStop(int nSkipTime)
{
    FsInfo info;
    int nElapsed, nPeriod, nCount, i, t;

    if (!g_bRecording)
    {
        return 0;
    }
    g_bRecording = 0;
    nElapsed = (int)(NowMs() - g_nRecStartTick) - nSkipTime;
    if (nElapsed < 0)
    {
        nElapsed = 0;
    }
    if (!ReadFs(g_szEncFile, &info, 0))
    {
        info.nVersion = FS_VERSION;
        info.nProtect = 0;
        info.nAudioBitrate = FS_AUDIO_BITRATE;
        info.nFreeTag = FS_FREE_TAG;
    }
    info.nWidth = (g_nCapRight - g_nCapLeft + 1) & ~3;
    info.nHeight = g_nCapBottom - g_nCapTop + 1;
    nPeriod = 1000 / g_nFrameRate;
    nCount = nElapsed > 0 ? (nElapsed + nPeriod - 1) / nPeriod : 1;
    info.pFrameTs = (int *)realloc(info.pFrameTs, sizeof(int) * (info.nFrameCount + nCount));
    for (i = 0, t = 0; i < nCount; i++, t += nPeriod)
    {
        info.pFrameTs[info.nFrameCount++] = g_nRecStart + t;
    }
    info.nDuration = g_nRecStart + nElapsed;
    if (!WriteFs(g_szEncFile, &info))
    {
        g_nEncState = 3;
    }
    FreeFs(&info);
    return g_nEncState == 0;
}

void EncoderSetAllWhiteFrameMode(int bAllWhiteFrameMode)
{
    g_bAllWhiteFrameMode = bAllWhiteFrameMode;
}

/* The level of the silent device stays 0, so no level is posted to hWnd. */
int SetVolumeMeter(void *hWnd)
{
    g_hVolumeMeterWnd = hWnd;
    return 1;
}

/* ---------------------------------------------------------------- fsLib: frames of a .fs */

static pthread_t g_hFrameThread;
static int g_bFrameThread = 0;
static volatile int g_nFrameProcessing = -1;
static volatile int g_bStopFrames = 0;
static FsInfo g_frameInfo;
static char g_szFrameTxt[MAX_PATH_LEN];

/* media.txt gets "time X Y image" a line: the first image is the whole frame, each later one a
 * patch of what changed (here an 8x8 corner, as nothing changes). */
static void *FrameThread(void *pArg)
{
    char szDir[MAX_PATH_LEN], szImg[MAX_PATH_LEN + 32];
    FILE *fp = fopen(g_szFrameTxt, "w");
    int i;

    (void)pArg;
    DirOf(g_szFrameTxt, szDir);
    for (i = 0; fp != NULL && i < g_frameInfo.nFrameCount && !g_bStopFrames; i++)
    {
        g_nFrameProcessing = i;
        snprintf(szImg, sizeof(szImg), "%sframe%06d.bmp", szDir, i);
        if (i == 0)
        {
            WriteBlankImage(szImg, g_frameInfo.nWidth, g_frameInfo.nHeight);
        }
        else
        {
            WriteBlankImage(szImg, 8, 8);
        }
        fprintf(fp, "%d 0 0 %s\n", g_frameInfo.pFrameTs[i], szImg);
    }
    if (fp != NULL)
    {
        fclose(fp);
    }
    FreeFs(&g_frameInfo);
    g_nFrameProcessing = -1;
    return NULL;
}

int StopFsToFrame(void)
{
    if (g_bFrameThread)
    {
        g_bStopFrames = 1;
        pthread_join(g_hFrameThread, NULL);
        g_bFrameThread = 0;
    }
    return 1;
}

int FsToFrame(const char *pszFs, const char *pszTxt)
{
    char szPath[MAX_PATH_LEN];
    StopFsToFrame();
    FixPath(pszFs, szPath);
    FixPath(pszTxt, g_szFrameTxt);
    if (!ReadFs(szPath, &g_frameInfo, 0))
    {
        return 0;
    }
    g_bStopFrames = 0;
    g_nFrameProcessing = 0;
    if (pthread_create(&g_hFrameThread, NULL, FrameThread, NULL) != 0)
    {
        FreeFs(&g_frameInfo);
        g_nFrameProcessing = -1;
        return 0;
    }
    g_bFrameThread = 1;
    return 1;
}

int GetTotalFrames(void)
{
    return g_frameInfo.nFrameCount;
}

/* Index of the frame being written, -1 when done. */
int GetFrameProcessing(void)
{
    return g_nFrameProcessing;
}

/* ---------------------------------------------------------------- fsAdvEdit */

static int g_nReEncodeState = -1;

int fsaGetDuration(const char *pszFs)
{
    return GetLength(pszFs);
}

/* Copies the .fs with its audio at nBitRate. 0 = can't start (source unreadable). */
int fsAudioReEncode(const char *pszSrc, const char *pszDst, int nBitRate)
{
    char szSrc[MAX_PATH_LEN], szDst[MAX_PATH_LEN];
    FsInfo info;
    FixPath(pszSrc, szSrc);
    FixPath(pszDst, szDst);
    if (!ReadFs(szSrc, &info, 0))
    {
        return 0;
    }
    info.nAudioBitrate = nBitRate;
    g_nReEncodeState = WriteFs(szDst, &info) ? -1 : -2;
    FreeFs(&info);
    return 1;
}

/* Position reached in ms; -1 = finished, below -1 = error. */
int fsGetAudioReEncodeState(void)
{
    return g_nReEncodeState;
}

/* ---------------------------------------------------------------- fsOptimize: converter */

#define CONVERT_STEPS 10

static pthread_t g_hConvThread;
static int g_bConvThread = 0;
static volatile int g_nConvStatus = -1;
static volatile int g_bStopConv = 0;
static char g_szConvDst[MAX_PATH_LEN];
static int g_nConvDuration = 0;
static char g_szMp4Filename[MAX_PATH_LEN];
static int g_nCustomBitrate = 0;

/* Reports the position (ms) in steps up to the end, writes the mp4, then -1 (done). */
static void *ConvertThread(void *pArg)
{
    int i;
    (void)pArg;
    for (i = 0; i < CONVERT_STEPS && !g_bStopConv; i++)
    {
        g_nConvStatus = (int)((int64_t)g_nConvDuration * i / CONVERT_STEPS);
        usleep(50000);
    }
    if (g_bStopConv)
    {
        remove(g_szConvDst);
    }
    else
    {
        g_nConvStatus = g_nConvDuration;
        WriteMp4(g_szConvDst, g_nConvDuration);
    }
    g_nConvStatus = -1;
    return NULL;
}

static int StopConvert(void)
{
    if (g_bConvThread)
    {
        g_bStopConv = 1;
        pthread_join(g_hConvThread, NULL);
        g_bConvThread = 0;
    }
    return 1;
}

/* Starts writing pszDst (already '/'-separated) for nDuration ms; 0 = can't start. */
static int StartConvert(const char *pszDst, int nDuration)
{
    FILE *fp;
    StopConvert();
    strcpy(g_szConvDst, pszDst);
    if ((fp = fopen(g_szConvDst, "wb")) == NULL)
    {
        return 0;
    }
    fclose(fp);
    g_nConvDuration = nDuration;
    g_bStopConv = 0;
    g_nConvStatus = 0;
    if (pthread_create(&g_hConvThread, NULL, ConvertThread, NULL) != 0)
    {
        g_nConvStatus = -1;
        return 0;
    }
    g_bConvThread = 1;
    return 1;
}

void SetMp4Filename(const char *pszMp4)
{
    FixPath(pszMp4, g_szMp4Filename);
}

void SetCustomBitrate(int nCustomBitrate)
{
    g_nCustomBitrate = nCustomBitrate;
}

/* The mp4 lasts as long as the .fs, or up to nEndTime if that is earlier and set. */
static int FsToMp4(const char *pszFs, const char *pszDst, int nEndTime)
{
    char szDst[MAX_PATH_LEN];
    int nLength = GetLength(pszFs);
    FixPath(pszDst, szDst);
    if (nEndTime > 0 && nEndTime < nLength)
    {
        nLength = nEndTime;
    }
    return StartConvert(szDst, nLength);
}

int fs2mp4(const char *pszFs, const char *pszDst, const char *pszExec, const char *pszNote, const char *pszEpt,
           int nWidth, int nHeight, int nPro, int nFreeTag, int nRealCursor, int nEndTime)
{
    (void)pszExec; (void)pszNote; (void)pszEpt; (void)nWidth; (void)nHeight;
    (void)nPro; (void)nFreeTag; (void)nRealCursor;
    return FsToMp4(pszFs, pszDst, nEndTime);
}

int fs2MiddleFile(const char *pszFs, const char *pszDst, const char *pszExec, const char *pszNote, const char *pszEpt,
                  int nWidth, int nHeight, int nPro, int nFreeTag, int nRealCursor, int nEndTime)
{
    (void)pszExec; (void)pszNote; (void)pszEpt; (void)nWidth; (void)nHeight;
    (void)nPro; (void)nFreeTag; (void)nRealCursor;
    return FsToMp4(pszFs, pszDst, nEndTime);
}

int getFs2mp4Status(void)
{
    return g_nConvStatus;
}

int stopFs2mp4(void)
{
    return StopConvert();
}

/* The project's recording is video/fs/media.fs beside the project file; the mp4 lasts as long. */
int Ept2mp4(const char *pszEpt, const char *pszExec, int nPro, int nFreeTag, int nRealCursor, int nBitrate,
            float fFrameRate, const char *pszMp4, int nWidth, int nHeight)
{
    char szEpt[MAX_PATH_LEN], szFs[MAX_PATH_LEN + 32], szMp4[MAX_PATH_LEN];
    (void)pszExec; (void)nPro; (void)nFreeTag; (void)nRealCursor; (void)nBitrate;
    (void)fFrameRate; (void)nWidth; (void)nHeight;
    FixPath(pszEpt, szEpt);
    DirOf(szEpt, szFs);
    strcat(szFs, "video/fs/media.fs");
    FixPath(pszMp4, szMp4);
    return StartConvert(szMp4, GetLength(szFs));
}

/* Position (ms) reached, -1 when done. */
int GetEpt2mp4Status(void)
{
    return g_nConvStatus;
}

int stopEpt2mp4(void)
{
    return StopConvert();
}

/* ---------------------------------------------------------------- mp4GetKeyframe */

/* Writes the key-frame sample numbers of the mp4's first sync-sample table, one a line. */
int mp4GetKeyframeW(const uint16_t *pwszMp4, const uint16_t *pwszTxt)
{
    char szMp4[MAX_PATH_LEN], szTxt[MAX_PATH_LEN];
    unsigned char *pData;
    FILE *fp;
    long nSize, i;
    int nCount = 0;

    FixPathW(pwszMp4, szMp4);
    FixPathW(pwszTxt, szTxt);
    if ((fp = fopen(szMp4, "rb")) == NULL)
    {
        return -1;
    }
    fseek(fp, 0, SEEK_END);
    nSize = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    pData = (unsigned char *)malloc(nSize > 0 ? nSize : 1);
    nSize = (long)fread(pData, 1, nSize, fp);
    fclose(fp);
    if ((fp = fopen(szTxt, "w")) == NULL)
    {
        free(pData);
        return -1;
    }
    for (i = 4; i + 12 <= nSize; i++)
    {
        if (memcmp(pData + i, "stss", 4) == 0)
        {
            long n = ((long)pData[i + 8] << 24) | (pData[i + 9] << 16) | (pData[i + 10] << 8) | pData[i + 11];
            long k;
            for (k = 0; k < n && i + 16 + k * 4 <= nSize; k++)
            {
                const unsigned char *p = pData + i + 12 + k * 4;
                fprintf(fp, "%lu\n", ((unsigned long)p[0] << 24) | (p[1] << 16) | (p[2] << 8) | p[3]);
                nCount++;
            }
            break;
        }
    }
    fclose(fp);
    free(pData);
    return nCount;
}

/* ---------------------------------------------------------------- ChromaKey */

static int Hue(int r, int g, int b)
{
    int nMax = r > g ? (r > b ? r : b) : (g > b ? g : b);
    int nMin = r < g ? (r < b ? r : b) : (g < b ? g : b);
    int d = nMax - nMin, h;
    if (d == 0)
    {
        return -1;
    }
    if (nMax == r)
    {
        h = 60 * (g - b) / d;
    }
    else if (nMax == g)
    {
        h = 120 + 60 * (b - r) / d;
    }
    else
    {
        h = 240 + 60 * (r - g) / d;
    }
    return h < 0 ? h + 360 : h;
}

/* A pixel matches a key when each channel is within nTolerance of it, or, with a hue tolerance,
 * when both have a hue and the hues are within nHueTolerance degrees. */
static int KeyMatches(int r, int g, int b, const ChromaKeyInfo *pKey)
{
    int kr = (pKey->nChromaKey >> 16) & 0xFF, kg = (pKey->nChromaKey >> 8) & 0xFF, kb = pKey->nChromaKey & 0xFF;
    int h1, h2, dh;
    if (abs(r - kr) <= pKey->nTolerance && abs(g - kg) <= pKey->nTolerance && abs(b - kb) <= pKey->nTolerance)
    {
        return 1;
    }
    if (pKey->nHueTolerance <= 0 || (h1 = Hue(r, g, b)) < 0 || (h2 = Hue(kr, kg, kb)) < 0)
    {
        return 0;
    }
    dh = abs(h1 - h2);
    if (dh > 180)
    {
        dh = 360 - dh;
    }
    return dh <= pKey->nHueTolerance;
}

/* Copies the 24/32-bit source into the 32-bit ARGB destination, alpha 0 where a key matches. */
void ChromaKey(unsigned char *pSrc, int nWidth, int nHeight, int nSrcStride, int nSrcBits,
               unsigned char *pDst, ChromaKeyInfo *pKeys, int nKeyCount, int nColorSpaceType, void *pTemp)
{
    int x, y, k, nBytes = nSrcBits / 8;
    (void)nColorSpaceType;
    (void)pTemp;
    for (y = 0; y < nHeight; y++)
    {
        const unsigned char *s = pSrc + (long)y * nSrcStride;
        unsigned char *d = pDst + (long)y * nWidth * 4;
        for (x = 0; x < nWidth; x++, s += nBytes, d += 4)
        {
            int nAlpha = nBytes == 4 ? s[3] : 255;
            for (k = 0; k < nKeyCount; k++)
            {
                if (KeyMatches(s[2], s[1], s[0], &pKeys[k]))
                {
                    nAlpha = 0;
                    break;
                }
            }
            d[0] = s[0];
            d[1] = s[1];
            d[2] = s[2];
            d[3] = (unsigned char)nAlpha;
        }
    }
}

/* ---------------------------------------------------------------- 3DRotate */

static int g_nCanvasWidth, g_nCanvasHeight;
static unsigned char *g_pCanvas;
static unsigned char *g_pRotImage;
static int g_nRotWidth, g_nRotHeight;

int Initialize(int nCanvasWidth, int nCanvasHeight)
{
    free(g_pCanvas);
    g_nCanvasWidth = nCanvasWidth;
    g_nCanvasHeight = nCanvasHeight;
    g_pCanvas = (unsigned char *)calloc((size_t)nCanvasWidth * nCanvasHeight, 4);
    return g_pCanvas != NULL;
}

/* Keeps a copy of a 32-bit image (nType is its kind; only 32-bit images are taken). */
int PrepareImage(unsigned char *pImage, int nWidth, int nHeight, int nType)
{
    (void)nType;
    free(g_pRotImage);
    g_nRotWidth = nWidth;
    g_nRotHeight = nHeight;
    g_pRotImage = (unsigned char *)malloc((size_t)nWidth * nHeight * 4);
    if (g_pRotImage == NULL)
    {
        return 0;
    }
    memcpy(g_pRotImage, pImage, (size_t)nWidth * nHeight * 4);
    return 1;
}

/* Draws the prepared image turned fDegree about its vertical axis, centred on the canvas. */
void *TransformRotate(float fDegree, unsigned char *pImage)
{
    double c = cos(fDegree * 3.14159265358979 / 180.0);
    int nDstW = (int)(fabs(c) * g_nRotWidth);
    int x0 = (g_nCanvasWidth - nDstW) / 2, y0 = (g_nCanvasHeight - g_nRotHeight) / 2;
    int x, y;
    (void)pImage;
    if (g_pCanvas == NULL || g_pRotImage == NULL)
    {
        return NULL;
    }
    memset(g_pCanvas, 0, (size_t)g_nCanvasWidth * g_nCanvasHeight * 4);
    for (y = 0; y < g_nRotHeight; y++)
    {
        if (y + y0 < 0 || y + y0 >= g_nCanvasHeight)
        {
            continue;
        }
        for (x = 0; x < nDstW; x++)
        {
            int sx = (int)((long)x * g_nRotWidth / nDstW);
            if (x + x0 < 0 || x + x0 >= g_nCanvasWidth)
            {
                continue;
            }
            if (c < 0)
            {
                sx = g_nRotWidth - 1 - sx;
            }
            memcpy(g_pCanvas + ((size_t)(y + y0) * g_nCanvasWidth + x + x0) * 4,
                   g_pRotImage + ((size_t)y * g_nRotWidth + sx) * 4, 4);
        }
    }
    return g_pCanvas;
}

int Finalize(void)
{
    free(g_pCanvas);
    free(g_pRotImage);
    g_pCanvas = NULL;
    g_pRotImage = NULL;
    return 1;
}

/* ---------------------------------------------------------------- WaveGenEngine */

/* The XML lists media; the silent recordings have no waveform to build, so nothing needs
 * generating and the drawn wave is empty. */
typedef struct
{
    int nNeedGen;
    int nGenIndex;
} WaveGenEngine;

void *CreateWaveGenEngine(void)
{
    return calloc(1, sizeof(WaveGenEngine));
}

void ReleaseWaveGenEngine(void *pThis)
{
    free(pThis);
}

void EngineLoadXmlFromBuff(void *pThis, const uint16_t *pwszXml, const uint16_t *pwszRefPath)
{
    (void)pwszXml;
    (void)pwszRefPath;
    if (pThis != NULL)
    {
        ((WaveGenEngine *)pThis)->nNeedGen = 0;
        ((WaveGenEngine *)pThis)->nGenIndex = 0;
    }
}

int EngineGetNeedGenCount(void *pThis)
{
    return pThis != NULL ? ((WaveGenEngine *)pThis)->nNeedGen : 0;
}

void EngineStartGenerate(void *pThis)
{
    if (pThis != NULL)
    {
        ((WaveGenEngine *)pThis)->nGenIndex = ((WaveGenEngine *)pThis)->nNeedGen;
    }
}

void EngineGetGenProgress(void *pThis, int *pGenIndex, int *pGenProgress)
{
    *pGenIndex = pThis != NULL ? ((WaveGenEngine *)pThis)->nGenIndex : 0;
    *pGenProgress = 100;
}

void EngineDrawWave(void *pThis, void *hdc, int nLeft, int nTop, int nRight, int nBottom, int nLeftTime, int nRightTime)
{
    (void)pThis; (void)hdc; (void)nLeft; (void)nTop; (void)nRight; (void)nBottom;
    (void)nLeftTime; (void)nRightTime;
}

void EngineResetWaveInfo(void *pThis)
{
    EngineLoadXmlFromBuff(pThis, NULL, NULL);
}
