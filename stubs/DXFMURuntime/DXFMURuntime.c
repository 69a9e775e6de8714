/* Stand-in of the design-exploration engine's FMU runtime libraries (see README): built as libDXROM.so (the ROM runtime,
   DXROM.dll on Windows) and libDXFMUVersion1.so (the FMU's model library, DXFMUVersion1.dll), which 017's
   ExportResponseSurface copies from the installation's Addins/DesignXplorer/bin/<platform> into an FMU's
   binaries/<platform>. Not a ROM evaluator: it exports only the FMI 2.0 entry points that tell what the library is. */

#define EXPORT __attribute__((visibility("default")))

/* The FMI version of the model library's functions. */
EXPORT const char *fmi2GetVersion(void)
{
    return "2.0";
}

/* The platform of the types its functions take (fmi2TypesPlatform of the standard's headers). */
EXPORT const char *fmi2GetTypesPlatform(void)
{
    return "default";
}
