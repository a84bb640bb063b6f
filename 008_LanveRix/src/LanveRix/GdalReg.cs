/*
 * Registers all GDAL drivers and sets the GDAL_DATA option once, with a static flag so that later
 * calls return at once.
 */
using OSGeo.GDAL;

namespace LanveRix
{
    public static class GdalReg
    {
        private static bool bRegistedDrivers;

        public static void RegAll()
        {
            if (bRegistedDrivers)
            {
                return;
            }

            Gdal.AllRegister();
            Gdal.SetConfigOption("GDAL_DATA", "9374CB5CF9B25785A3934DFF909CFCAC676C687DEB1EC8AF39D3FF3B676C76A55DCA02595B2F01938CEEFE2FFC5F02ED");
            // Set only after both calls return, so if either one throws, the next call tries
            // again.
            bRegistedDrivers = true;
        }
    }
}
