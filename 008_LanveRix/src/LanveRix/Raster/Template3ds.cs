/*
 * Edits a model template held as one byte buffer: the name properties and the float grid read and
 * write fixed-length runs of bytes at stored offsets, and Save3DS writes the whole buffer to a
 * file. The buffer, GridSize and the offsets must be set before any member is used.
 */
using System;
using System.Text;
using System.IO;

namespace LanveRix.Raster
{ //模型模板
    public partial class Template3ds
    {
        /// <summary>
        /// Reads exactly 12 bytes from imgNameIndex, one char per byte; the setter ignores any
        /// string that is not exactly 12 long and keeps only the low byte of each char.
        /// </summary>
        public string ImgName
        {
            get
            {
                char[] imgNamec = new char[12];
                for (int i = 0; i < imgNamec.Length; i++)
                {
                    imgNamec[i] = (char)data[imgNameIndex + i];
                }
                return new string(imgNamec);
            }
            set
            {
                if (value.Length != 12) return;

                char[] imgNamec = value.ToCharArray();
                for (int i = 0; i < value.Length; i++)
                {
                    data[imgNameIndex + i] = (byte)imgNamec[i];
                }
            }
        }
        /// <summary>
        /// Eight bytes; the setter writes the name at both objNameIndex and objNameIndex2 so the
        /// two copies match, while the getter reads only the first.
        /// </summary>
        public string ObjName
        {
            get
            {
                char[] objNamec = new char[8];

                for (int i = 0; i < objNamec.Length; i++)
                    objNamec[i] = (char)data[objNameIndex + i];

                return new string(objNamec);
            }
            set
            {
                if (value.Length != 8) return;
                char[] objNamec = value.ToCharArray();
                for (int i = 0; i < value.Length; i++)
                {
                    data[objNameIndex + i] = (byte)objNamec[i];
                    data[objNameIndex2 + i] = (byte)objNamec[i];
                }
            }
        }
        /// <summary>
        /// GridSize*GridSize*3 floats of 4 bytes each, starting at gridindex, in BitConverter's
        /// byte order; GridSize 2 gives 12 floats over 48 bytes. The setter ignores an array of any
        /// other length.
        /// </summary>
        public float[] pList
        {
            get
            {
                float[] zPixelValues = new float[GridSize * GridSize * 3];
                int st = gridindex;
                byte[] ss;
                for (int i = 0; i < zPixelValues.Length; i++)
                {
                    ss = new byte[4];
                    ss[0] = data[st++];
                    ss[1] = data[st++];
                    ss[2] = data[st++];
                    ss[3] = data[st++];
                    zPixelValues[i] = BitConverter.ToSingle(ss, 0);
                }
                return zPixelValues;
            }
            set
            {
                if (value.Length != GridSize * GridSize * 3) return;
                int st = gridindex;
                byte[] tf;
                for (int i = 0; i < value.Length; i++)
                {
                    tf = BitConverter.GetBytes(value[i]);
                    data[st++] = tf[0];
                    data[st++] = tf[1];
                    data[st++] = tf[2];
                    data[st++] = tf[3];
                }
            }
        }
        byte[] data;
        int GridSize;
        int imgNameIndex, objNameIndex, objNameIndex2, gridindex;

        /// <summary>
        /// Creates the target directory when missing and returns false if that fails; otherwise
        /// replaces the file with the buffer and returns true.
        /// </summary>
        public bool Save3DS(string SaveUrl)
        {
            string FileDirname = CoreSYS.OSEnvironment.GetDir(SaveUrl);
            if (!Directory.Exists(FileDirname)) {
                if (CoreSYS.OSEnvironment.CreateDirectory(FileDirname)==false) return false;
            
            }
            FileStream fileStream = File.Open(SaveUrl, FileMode.Create);
            BinaryWriter fsto = new BinaryWriter(fileStream);
            fsto.Write(data);
            fsto.Close();
            fileStream.Close();
            return true;
        }
    }
}
