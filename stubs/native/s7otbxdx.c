/* Stand-in for the native S7 DOS driver s7otbxdx.dll / s7otbxdx64.dll (used by 032 S7DosApi).
   It simulates one PROFIBUS DP slave (address SLAVE_ADDRESS, ident number SLAVE_IDENT) on a bus
   whose master sits at MASTER_ADDRESS. Data sets written to the slave are kept in memory and read
   back; a data set never written answers with a DPT error. */
#include <stdint.h>
#include <string.h>

#define SLAVE_ADDRESS 3
#define SLAVE_IDENT 0x80DA
#define MASTER_ADDRESS 0
#define DEVICE_NOT_RESPONDING 0xFFDF4110u
#define DPT_ERROR 0xFFDF4430u
#define INVALID_PARAMETER 0xFFFFFFFFu
#define MAX_DS 240

typedef struct { uint16_t db_obj_typ; const void *device_str; const uint8_t *online_tabuf; } TARGET_OBJ;

static int slave_address = SLAVE_ADDRESS;
static int connected_address = -1;
static uint8_t ds_data[256][256][MAX_DS];
static uint32_t ds_len[256][256];
static uint8_t ds_written[256][256];

/* S7_TABUF: nsap_desired, loc_tsap_id_len, loc_tsap_id[32], rem_net_addr_len, reserved,
   rem_net_addr[12] whose byte 4 is the station address. */
uint32_t s7db_open(void *hWnd, void *dynmod, uint16_t openmode, const TARGET_OBJ *target,
                   void **handle, void *db_info_blk, uint16_t info_blk_len)
{
    (void)hWnd; (void)dynmod; (void)openmode; (void)db_info_blk; (void)info_blk_len;
    if (target == NULL || target->online_tabuf == NULL || handle == NULL)
        return INVALID_PARAMETER;
    if (target->online_tabuf[40] != slave_address)
        return DEVICE_NOT_RESPONDING;
    connected_address = slave_address;
    *handle = (void *)(intptr_t)(0x100 + slave_address);
    return 0;
}

uint32_t s7db_close(void *handle, void *hWnd, void *dynmod)
{
    (void)handle; (void)hWnd; (void)dynmod;
    connected_address = -1;
    return 0;
}

static int valid_handle(void *handle)
{
    return connected_address >= 0 && handle == (void *)(intptr_t)(0x100 + connected_address);
}

uint32_t s7dpt_read(void *handle, void *hWnd, void *dynmod, uint32_t flags, uint8_t slot, uint8_t index,
                    uint8_t **res_buf, uint32_t res_buf_len, uint32_t *res_bytes)
{
    (void)hWnd; (void)dynmod; (void)flags;
    if (!valid_handle(handle))
        return DEVICE_NOT_RESPONDING;
    if (!ds_written[slot][index]) {
        if (res_buf_len >= 3) { (*res_buf)[0] = 0x80; (*res_buf)[1] = 0xB0; (*res_buf)[2] = 0x00; }
        *res_bytes = 0;
        return DPT_ERROR;
    }
    uint32_t n = ds_len[slot][index] < res_buf_len ? ds_len[slot][index] : res_buf_len;
    memcpy(*res_buf, ds_data[slot][index], n);
    *res_bytes = n;
    return 0;
}

uint32_t s7dpt_write(void *handle, void *hWnd, void *dynmod, uint32_t flags, uint8_t slot, uint8_t index,
                     const uint8_t *req_buf, uint32_t req_buf_len, uint8_t **res_buf, uint32_t res_buf_len,
                     uint32_t *res_bytes)
{
    (void)hWnd; (void)dynmod; (void)flags;
    if (!valid_handle(handle))
        return DEVICE_NOT_RESPONDING;
    if (req_buf_len > MAX_DS) {
        if (res_buf_len >= 3) { (*res_buf)[0] = 0x80; (*res_buf)[1] = 0xB1; (*res_buf)[2] = 0x00; }
        return DPT_ERROR;
    }
    memcpy(ds_data[slot][index], req_buf, req_buf_len);
    ds_len[slot][index] = req_buf_len;
    ds_written[slot][index] = 1;
    *res_bytes = 0;
    return 0;
}

uint32_t s7dp_slave_diagnose(void *hWnd, void *dynmod, const void *device, uint8_t slave_addr,
                             uint8_t *res_buf, uint32_t res_buf_len, uint32_t *res_bytes)
{
    (void)hWnd; (void)dynmod; (void)device;
    if (slave_addr != slave_address)
        return DEVICE_NOT_RESPONDING;
    if (res_buf_len < 6)
        return INVALID_PARAMETER;
    memset(res_buf, 0, res_buf_len);
    res_buf[0] = 0x00; res_buf[1] = 0x0C; res_buf[2] = 0x00; res_buf[3] = MASTER_ADDRESS;
    res_buf[4] = (uint8_t)(SLAVE_IDENT >> 8); res_buf[5] = (uint8_t)(SLAVE_IDENT & 0xFF);
    *res_bytes = 6;
    return 0;
}

uint32_t s7dp_set_slave_address(void *hWnd, void *dynmod, const void *device, uint8_t old_addr, uint8_t new_addr,
                                uint8_t no_add_chg, uint16_t ident_number, const uint8_t *req_buf, uint32_t req_buf_len)
{
    (void)hWnd; (void)dynmod; (void)device; (void)no_add_chg; (void)req_buf; (void)req_buf_len;
    if (old_addr != slave_address || ident_number != SLAVE_IDENT)
        return DEVICE_NOT_RESPONDING;
    slave_address = new_addr;
    return 0;
}

/* One byte per station 0..126: 0x00 a passive station (slave) answered, 0x30 an active station
   (the master) in the ring, 0x10 no station. */
uint32_t s7net_get_life_list(void *hWnd, void *dynmod, const void *device, uint8_t *res_buf, uint32_t res_buf_len,
                             uint32_t *res_bytes)
{
    (void)hWnd; (void)dynmod; (void)device;
    if (res_buf_len < 127)
        return INVALID_PARAMETER;
    memset(res_buf, 0x10, 127);
    res_buf[MASTER_ADDRESS] = 0x30;
    res_buf[slave_address] = 0x00;
    *res_bytes = 127;
    return 0;
}
