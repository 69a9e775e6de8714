/* Plain stand-in of the host's native "hdf5.dll" (see README): the HDF5 C library with 32-bit handles, as the
   interop (Melviren.HDF5.Interop) and 097's own declarations call it. It hands each call on to the system's HDF5
   library (Debian's libhdf5_serial.so.103, HDF5 1.10, whose handles are 64-bit), keeping a table from the small
   handles its callers hold to the library's. Only the calls made are here. Handle 0 is H5P_DEFAULT / H5S_ALL. */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>

#define EXPORT __attribute__((visibility("default")))

typedef int64_t hid_t;
typedef int herr_t;
typedef uint64_t hsize_t;

static void *lib;
static hid_t *ids;
static int count, capacity;

static void *fn(const char *name)
{
    if (!lib)
        lib = dlopen("libhdf5_serial.so.103", RTLD_NOW | RTLD_LOCAL);
    if (!lib)
        lib = dlopen("libhdf5.so", RTLD_NOW | RTLD_LOCAL);
    return lib ? dlsym(lib, name) : NULL;
}

#define CALL(type, name, ...) type (*f)(__VA_ARGS__) = (type (*)(__VA_ARGS__))fn(name)

static hid_t hid(int id)
{
    return id > 0 && id <= count ? ids[id - 1] : (hid_t)id;
}

static int keep(hid_t h)
{
    if (h < 0)
        return -1;
    if (count == capacity) {
        capacity = capacity ? capacity * 2 : 64;
        ids = realloc(ids, capacity * sizeof(hid_t));
    }
    ids[count++] = h;
    return count;
}

/* 1 when the system's library is there (the interop refuses to open files without it). */
EXPORT int H5stand_in_available(void) { return fn("H5open") != NULL; }

EXPORT int H5Fopen(const char *name, unsigned flags, int fapl)
{ CALL(hid_t, "H5Fopen", const char *, unsigned, hid_t); return f ? keep(f(name, flags, hid(fapl))) : -1; }
EXPORT herr_t H5Fclose(int id) { CALL(herr_t, "H5Fclose", hid_t); return f ? f(hid(id)) : -1; }
EXPORT int H5Gopen2(int loc, const char *name, int gapl)
{ CALL(hid_t, "H5Gopen2", hid_t, const char *, hid_t); return f ? keep(f(hid(loc), name, hid(gapl))) : -1; }
EXPORT herr_t H5Gclose(int id) { CALL(herr_t, "H5Gclose", hid_t); return f ? f(hid(id)) : -1; }
EXPORT int H5Dopen2(int loc, const char *name, int dapl)
{ CALL(hid_t, "H5Dopen2", hid_t, const char *, hid_t); return f ? keep(f(hid(loc), name, hid(dapl))) : -1; }
EXPORT herr_t H5Dclose(int id) { CALL(herr_t, "H5Dclose", hid_t); return f ? f(hid(id)) : -1; }
EXPORT int H5Dget_type(int id) { CALL(hid_t, "H5Dget_type", hid_t); return f ? keep(f(hid(id))) : -1; }
EXPORT int H5Dget_space(int id) { CALL(hid_t, "H5Dget_space", hid_t); return f ? keep(f(hid(id))) : -1; }
EXPORT hsize_t H5Dget_storage_size(int id) { CALL(hsize_t, "H5Dget_storage_size", hid_t); return f ? f(hid(id)) : 0; }
EXPORT herr_t H5Dread(int id, int memtype, int memspace, int filespace, int plist, void *buf)
{
    CALL(herr_t, "H5Dread", hid_t, hid_t, hid_t, hid_t, hid_t, void *);
    return f ? f(hid(id), hid(memtype), hid(memspace), hid(filespace), hid(plist), buf) : -1;
}
EXPORT int64_t H5Sget_simple_extent_npoints(int id)
{ CALL(int64_t, "H5Sget_simple_extent_npoints", hid_t); return f ? f(hid(id)) : -1; }
EXPORT int H5Sget_simple_extent_dims(int id, hsize_t *dims, hsize_t *maxdims)
{ CALL(int, "H5Sget_simple_extent_dims", hid_t, hsize_t *, hsize_t *); return f ? f(hid(id), dims, maxdims) : -1; }
EXPORT herr_t H5Gget_num_objs(int id, hsize_t *num)
{ CALL(herr_t, "H5Gget_num_objs", hid_t, hsize_t *); return f ? f(hid(id), num) : -1; }
EXPORT int64_t H5Gget_objname_by_idx(int id, hsize_t idx, char *name, size_t size)
{ CALL(int64_t, "H5Gget_objname_by_idx", hid_t, hsize_t, char *, size_t); return f ? f(hid(id), idx, name, size) : -1; }
EXPORT int H5Aopen(int obj, const char *name, int aapl)
{ CALL(hid_t, "H5Aopen", hid_t, const char *, hid_t); return f ? keep(f(hid(obj), name, hid(aapl))) : -1; }
EXPORT herr_t H5Aclose(int id) { CALL(herr_t, "H5Aclose", hid_t); return f ? f(hid(id)) : -1; }
EXPORT int H5Aget_type(int id) { CALL(hid_t, "H5Aget_type", hid_t); return f ? keep(f(hid(id))) : -1; }
EXPORT herr_t H5Aread(int id, int type, void *buf)
{ CALL(herr_t, "H5Aread", hid_t, hid_t, void *); return f ? f(hid(id), hid(type), buf) : -1; }

/* The attribute information in the order its callers read it: character set, creation order, whether that is
   valid, data size. */
struct info { int cset; unsigned corder; unsigned corder_valid; hsize_t data_size; };
struct h5a_info { _Bool corder_valid; uint32_t corder; int cset; hsize_t data_size; }; /* HDF5 1.10's H5A_info_t */
EXPORT herr_t H5Aget_info(int id, struct info *info)
{
    struct h5a_info a;
    CALL(herr_t, "H5Aget_info", hid_t, struct h5a_info *);
    herr_t e = f ? f(hid(id), &a) : -1;
    if (e >= 0) {
        info->cset = a.cset;
        info->corder = a.corder;
        info->corder_valid = a.corder_valid;
        info->data_size = a.data_size;
    }
    return e;
}

/* Closes the library: every handle given before is gone, and the table starts again. */
EXPORT herr_t H5close(void)
{
    CALL(herr_t, "H5close", void);
    count = 0;
    return f ? f() : 0;
}
