// Stand-in of the licence entry points of the native engine library MetaModelMgr.dll, which can't be had.
// Built as libMetaModelMgr.so by MetaModelMgrNative.csproj. No licence server is here: the licence
// service always reports a failure, and stopping it has nothing to release.
#define API extern "C" __attribute__((visibility("default")))

API void StopDesignXplorerLicenseService() {}

API bool HasDesignXplorerLicenseFailure() { return true; }
