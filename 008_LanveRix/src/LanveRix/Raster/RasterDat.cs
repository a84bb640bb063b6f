/*
 * Serializable record for one raster entry: an identifier and name, the file path, producer, time
 * and remarks of a DOM image and of a DEM, and pyramid information.
 */
using System;

namespace LanveRix.Raster
{
    [Serializable]
    public class RasterDat
    {
        public string guid;
        public string Name;
        public string DomName;
        public string DomFilePath;
        public string DomDataProducers;
        public string Domtime;
        public string DomRemarks;
        public string DemName;
        public string DemFilePath;
        public string DemDataProducers;
        public string Demtime;
        public string DemRemarks;
        public string Pyramid;
        public bool isPyramid=false;
    }
}
