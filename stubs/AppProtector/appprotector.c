/*
 * Stand-in for the licence library AppProtector.dll, built as a shared library and reached
 * through the program's Mono dllmap. It always refuses: it holds no key, counts no trial days,
 * reports no checksum and shows no dialog, so every licence check of the program answers
 * "not licensed".
 */
#include <stddef.h>

enum
{
    enLicensekeyNotFound = 0x01,
    enInitError = 0x06,
    enShowDialogError = 0x0C,
    enWrongChecksum = 0x0D,
    enErrorReturningData = 0x10
};

int Initialize(const unsigned short *productName, unsigned int licenseProduct, const unsigned short *version, const unsigned short *releaseDate)
{
    (void)productName; (void)licenseProduct; (void)version; (void)releaseDate;
    return enInitError;
}

int GetLibraryChecksum(unsigned short *checksum)
{
    if (checksum != NULL)
        checksum[0] = 0;
    return enWrongChecksum;
}

int ShowLicenseDialog(void)
{
    return enShowDialogError;
}

int IsLicenseKeyValid(unsigned int licenseProduct, unsigned int licenseSubProduct, const unsigned short *version, const unsigned short *releaseDate)
{
    (void)licenseProduct; (void)licenseSubProduct; (void)version; (void)releaseDate;
    return enLicensekeyNotFound;
}

int IsMaintenancePeriod(unsigned int licenseProduct, unsigned int licenseSubProduct, const unsigned short *version)
{
    (void)licenseProduct; (void)licenseSubProduct; (void)version;
    return enLicensekeyNotFound;
}

/* The number of trial days left: none. */
int IsTrialModePeriod(unsigned int licenseProduct)
{
    (void)licenseProduct;
    return 0;
}

int ReadProductData(unsigned int licenseProduct, unsigned int licenseData, unsigned short *returnData)
{
    (void)licenseProduct; (void)licenseData;
    if (returnData != NULL)
        returnData[0] = 0;
    return enErrorReturningData;
}
