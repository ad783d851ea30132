/*
 * Stand-in for the native library of the hardware licence key (CBIOS and the TEOS data-object
 * calls), built by gcc as libMngCBIOS.so. No key is attached: the data objects live in this
 * process's memory, and a map is this stand-in's own format (a header, then the references as
 * they are held). Passwords are passed through and not checked. Status codes are those of
 * MngCBIOSConstant and MngTEOSDOConstant.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

#define MNG_CBIOS_SUCCESS               0x00
#define MNG_CBIOS_ERR_NOT_INITIALIZED   53
#define MNG_TEOSDO_SUCCESS              0x00
#define MNG_TEOSDO_COUNTER              0x05
#define MNG_TEOSDO_SET                  0x01
#define MNG_TEOSDO_INC                  0x02
#define MNG_TEOSDO_DEC                  0x03
#define MNG_TEOSDO_CLEAR                0x04
#define MNG_TEOSDO_UNLIMITED            0x05
#define MNG_TEOSDO_VERIFY               0x06
#define MNG_TEOSDO_GET                  0x07
#define MNG_TEOSDO_ID                   0x01
#define MNG_TEOSDO_TYPE                 0x02
#define MNG_TEOSDO_RAM                  0x03
#define MNG_TEOSDO_OFFSET               0x04
#define MNG_TEOSDO_SIZE                 0x05
#define MNG_TEOSDO_NAME                 0x06
#define MNG_TEOSDO_DATA                 0x07
#define MNG_TEOSDO_DATASIZE             0x08
#define MNG_TEOS_ERR_WRONG_PARAMETER    0x42
#define MNG_TEOS_ERR_BUFFER_TOO_SHORT   0x43
#define MNG_TEOS_ERR_CORRUPTED_DATA     0x44
#define MNG_TEOS_ERR_NO_HANDLES         0x47
#define MNG_TEOS_ERR_DO_NOT_FOUND       0x49
#define MNG_TEOS_ERR_ALREADY_EXISTS     0x4B
#define MNG_TEOS_ERR_FILE_NOT_FOUND     0x4D
#define MNG_TEOS_ERR_FILE_ACCESS_ERROR  0x4E

#define MAX_REFS 64
#define MAP_MAGIC "TEOSMAP1"

typedef struct {
    uint32_t id, type, ram, offset, reserved, size, datasize, value;
    char name[32];
} reference_t;

static int started;
static uint32_t count;
static reference_t refs[MAX_REFS];

#define NEED_START() if (!started) return MNG_CBIOS_ERR_NOT_INITIALIZED

static reference_t *find(uint32_t id)
{
    for (uint32_t i = 0; i < count; i++)
        if (refs[i].id == id)
            return &refs[i];
    return NULL;
}

static int read32(const uint8_t *data, uint32_t size, uint32_t *out)
{
    if (data == NULL || size < 4)
        return 0;
    *out = data[0] | data[1] << 8 | data[2] << 16 | (uint32_t)data[3] << 24;
    return 1;
}

uint32_t CBIOS_Startup(void)
{
    started++;
    return MNG_CBIOS_SUCCESS;
}

uint32_t CBIOS_Cleanup(void)
{
    NEED_START();
    if (--started == 0)
        count = 0;
    return MNG_CBIOS_SUCCESS;
}

uint32_t TEOS_DoCreateReference(uint32_t id, uint32_t type, uint32_t ram, uint32_t offset, uint32_t reserved)
{
    NEED_START();
    if (find(id))
        return MNG_TEOS_ERR_ALREADY_EXISTS;
    if (count == MAX_REFS)
        return MNG_TEOS_ERR_NO_HANDLES;
    reference_t r = { id, type, ram, offset, reserved, 4, 4, 0, "" };
    refs[count++] = r;
    return MNG_TEOSDO_SUCCESS;
}

uint32_t TEOS_DoDeleteReference(uint32_t id)
{
    NEED_START();
    reference_t *r = find(id);
    if (!r)
        return MNG_TEOS_ERR_DO_NOT_FOUND;
    *r = refs[--count];
    return MNG_TEOSDO_SUCCESS;
}

uint32_t TEOS_DoClearReferences(void)
{
    NEED_START();
    count = 0;
    return MNG_TEOSDO_SUCCESS;
}

int32_t TEOS_DoRefCount(void)
{
    return (int32_t)count;
}

uint32_t TEOS_DoRefSetBaseParameters(uint32_t id, uint32_t ram, uint32_t offset, uint32_t reserved)
{
    NEED_START();
    reference_t *r = find(id);
    if (!r)
        return MNG_TEOS_ERR_DO_NOT_FOUND;
    r->ram = ram;
    r->offset = offset;
    r->reserved = reserved;
    return MNG_TEOSDO_SUCCESS;
}

uint32_t TEOS_DoRefSetParameter(uint32_t id, uint32_t parameterID, const uint8_t *data, uint32_t size)
{
    NEED_START();
    reference_t *r = find(id);
    uint32_t v;
    if (!r)
        return MNG_TEOS_ERR_DO_NOT_FOUND;
    if (parameterID < MNG_TEOSDO_ID || parameterID > MNG_TEOSDO_DATASIZE)
        return MNG_TEOS_ERR_WRONG_PARAMETER;
    if (parameterID == MNG_TEOSDO_NAME) {
        size = size < sizeof r->name - 1 ? size : sizeof r->name - 1;
        memcpy(r->name, data, size);
        r->name[size] = 0;
        return MNG_TEOSDO_SUCCESS;
    }
    if (!read32(data, size, &v))
        return MNG_TEOS_ERR_BUFFER_TOO_SHORT;
    switch (parameterID) {
    case MNG_TEOSDO_ID:
        if (v != id && find(v))
            return MNG_TEOS_ERR_ALREADY_EXISTS;
        r->id = v;
        break;
    case MNG_TEOSDO_TYPE: r->type = v; break;
    case MNG_TEOSDO_RAM: r->ram = v; break;
    case MNG_TEOSDO_OFFSET: r->offset = v; break;
    case MNG_TEOSDO_SIZE: r->size = v; break;
    case MNG_TEOSDO_DATA: r->value = v; break;
    case MNG_TEOSDO_DATASIZE: r->datasize = v; break;
    }
    return MNG_TEOSDO_SUCCESS;
}

uint32_t TEOS_DoOperation(uint32_t id, uint32_t operation, uint8_t *data, uint32_t size, uint32_t parameter, const uint8_t *pass)
{
    NEED_START();
    reference_t *r = find(id);
    uint32_t v = 0;
    if (operation < MNG_TEOSDO_SET || operation > MNG_TEOSDO_GET)
        return MNG_TEOS_ERR_WRONG_PARAMETER;
    if (!r)
        return MNG_TEOS_ERR_DO_NOT_FOUND;
    if (operation == MNG_TEOSDO_CLEAR || operation == MNG_TEOSDO_UNLIMITED) {
        r->value = operation == MNG_TEOSDO_CLEAR ? 0 : 0xFFFFFFFFu;
        return MNG_TEOSDO_SUCCESS;
    }
    if (operation == MNG_TEOSDO_GET) {
        if (data == NULL || size < 4)
            return MNG_TEOS_ERR_BUFFER_TOO_SHORT;
        for (int i = 0; i < 4; i++)
            data[i] = (uint8_t)(r->value >> (8 * i));
        return MNG_TEOSDO_SUCCESS;
    }
    if (!read32(data, size, &v))
        return MNG_TEOS_ERR_BUFFER_TOO_SHORT;
    switch (operation) {
    case MNG_TEOSDO_SET:
        r->value = v;
        break;
    case MNG_TEOSDO_INC:
        r->value += v;
        break;
    case MNG_TEOSDO_DEC:
        if (v > r->value)
            return MNG_TEOSDO_COUNTER;
        r->value -= v;
        break;
    case MNG_TEOSDO_VERIFY:
        if (r->type == MNG_TEOSDO_COUNTER ? r->value > 0 : r->value == v)
            return MNG_TEOSDO_SUCCESS;
        return r->type;
    }
    return MNG_TEOSDO_SUCCESS;
}

uint32_t TEOS_DoSet(uint32_t id, uint8_t *data, uint32_t size, uint32_t parameter, const uint8_t *pass)
{
    return TEOS_DoOperation(id, MNG_TEOSDO_SET, data, size, parameter, pass);
}

uint32_t TEOS_DoInc(uint32_t id, uint8_t *data, uint32_t size, uint32_t parameter, const uint8_t *pass)
{
    return TEOS_DoOperation(id, MNG_TEOSDO_INC, data, size, parameter, pass);
}

uint32_t TEOS_DoDec(uint32_t id, uint8_t *data, uint32_t size, uint32_t parameter, const uint8_t *pass)
{
    return TEOS_DoOperation(id, MNG_TEOSDO_DEC, data, size, parameter, pass);
}

uint32_t TEOS_DoVerify(uint32_t id, uint8_t *data, uint32_t size, uint32_t parameter, const uint8_t *pass)
{
    return TEOS_DoOperation(id, MNG_TEOSDO_VERIFY, data, size, parameter, pass);
}

uint32_t TEOS_DoClear(uint32_t id, const uint8_t *pass)
{
    return TEOS_DoOperation(id, MNG_TEOSDO_CLEAR, NULL, 0, 0, pass);
}

uint32_t TEOS_DoUnlimited(uint32_t id, const uint8_t *pass)
{
    return TEOS_DoOperation(id, MNG_TEOSDO_UNLIMITED, NULL, 0, 0, pass);
}

uint32_t TEOS_DoLoadMap(const uint8_t *map, uint32_t size)
{
    NEED_START();
    uint32_t n;
    if (size < 12 || memcmp(map, MAP_MAGIC, 8) != 0)
        return MNG_TEOS_ERR_CORRUPTED_DATA;
    memcpy(&n, map + 8, 4);
    if (n > MAX_REFS || size != 12 + n * sizeof(reference_t))
        return MNG_TEOS_ERR_CORRUPTED_DATA;
    memcpy(refs, map + 12, n * sizeof(reference_t));
    count = n;
    return MNG_TEOSDO_SUCCESS;
}

uint32_t TEOS_DoLoadMapFile(const char *fileName)
{
    NEED_START();
    static uint8_t map[12 + MAX_REFS * sizeof(reference_t) + 1];
    FILE *f = fopen(fileName, "rb");
    if (!f)
        return MNG_TEOS_ERR_FILE_NOT_FOUND;
    size_t size = fread(map, 1, sizeof map, f);
    fclose(f);
    return TEOS_DoLoadMap(map, (uint32_t)size);
}

uint32_t TEOS_DoSaveMapFile(const char *fileName)
{
    NEED_START();
    FILE *f = fopen(fileName, "wb");
    if (!f)
        return MNG_TEOS_ERR_FILE_ACCESS_ERROR;
    int ok = fwrite(MAP_MAGIC, 1, 8, f) == 8 && fwrite(&count, 4, 1, f) == 1
        && fwrite(refs, sizeof(reference_t), count, f) == count;
    return fclose(f) == 0 && ok ? MNG_TEOSDO_SUCCESS : MNG_TEOS_ERR_FILE_ACCESS_ERROR;
}
