using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace LanveRix.Raster
{
    /// <summary>
    /// 模型模板：一个 3DS 文件，含一块 GridSize×GridSize 的格网、一个贴图材质；
    /// 名称和格网点写在 data 中固定的位置
    /// </summary>
    public partial class Template3ds
    {
        /// <summary>
        /// 新模板：21×21 的格网（地形瓦片 41 点，四分之一块 21 点）
        /// </summary>
        public Template3ds() : this(21) { }

        /// <summary>
        /// The vertex count n*n, the face count 2*(n-1)^2 and the vertex indexes are written as
        /// ushort, so n runs from 2 to 182. n = 21 gives 441 vertices and 800 faces.
        /// </summary>
        public Template3ds(int gridSize)
        {
            GridSize = gridSize;
            Build();
        }
        /// <summary>
        /// 读入已有的模型文件
        /// </summary>
        public Template3ds(string file)
        {
            data = File.ReadAllBytes(file);
            Walk(0, data.Length);
        }

        // 3DS: chunk = id(2) + length(4, with the header) + content
        void Build()
        {
            int n = GridSize;
            var ms = new MemoryStream();
            var w = new BinaryWriter(ms);
            var open = new Stack<long>();
            Action<ushort> begin = id => { w.Write(id); open.Push(ms.Position); w.Write(0u); };
            // The length field sits 2 bytes after the chunk id, so now - at + 2 is the chunk size
            // including its 6-byte header.
            Action end = () => { long at = open.Pop(), now = ms.Position; ms.Position = at; w.Write((uint)(now - at + 2)); ms.Position = now; };
            // Returns the offset of the text so it can be overwritten in place later. A
            // replacement must not be longer than the placeholder, because the chunk lengths are
            // already fixed.
            Func<string, int> name = s => { int at = (int)ms.Position; w.Write(Encoding.ASCII.GetBytes(s)); w.Write((byte)0); return at; };

            begin(0x4D4D);
            begin(0x0002); w.Write(3u); end();
            begin(0x3D3D);
            begin(0x3D3E); w.Write(3u); end();
            begin(0xAFFF);
            begin(0xA000); objNameIndex2 = name("00000000"); end();
            begin(0xA200);
            begin(0xA300); imgNameIndex = name("00000000.jpg"); end();
            end();
            end();
            begin(0x4000); objNameIndex = name("00000000");
            begin(0x4100);
            // gridindex points at the first vertex: rows of n points, 12 bytes each (x = column, y
            // = row, z = 0).
            begin(0x4110); w.Write((ushort)(n * n)); gridindex = (int)ms.Position;
            for (int r = 0; r < n; r++)
                for (int c = 0; c < n; c++) { w.Write((float)c); w.Write((float)r); w.Write(0f); }
            end();
            begin(0x4140); w.Write((ushort)(n * n));
            for (int r = 0; r < n; r++)
                for (int c = 0; c < n; c++) { w.Write((float)c / (n - 1)); w.Write(1f - (float)r / (n - 1)); }
            end();
            begin(0x4120); w.Write((ushort)((n - 1) * (n - 1) * 2));
            for (int r = 0; r < n - 1; r++)
                for (int c = 0; c < n - 1; c++)
                {
                    // Each cell becomes two triangles, a-d-b and b-d-e.
                    ushort a = (ushort)(r * n + c), b = (ushort)(a + 1), d = (ushort)(a + n), e = (ushort)(d + 1);
                    w.Write(a); w.Write(d); w.Write(b); w.Write((ushort)7);
                    w.Write(b); w.Write(d); w.Write(e); w.Write((ushort)7);
                }
            end();
            // These four ends close 0x4100, 0x4000, 0x3D3D and 0x4D4D in that order, mirroring the
            // begins above.
            end();
            end();
            end();
            end();
            w.Flush();
            data = ms.ToArray();
        }

        // finds the name, map name and grid positions in a model file
        void Walk(int start, int stop)
        {
            int p = start;
            while (p + 6 <= stop)
            {
                ushort id = BitConverter.ToUInt16(data, p);
                int len = (int)BitConverter.ToUInt32(data, p + 2);
                // A length below the 6-byte header would never move p forward, so the walk stops
                // there.
                if (len < 6) return;
                // next is clamped so a chunk that claims more than its parent is not followed past
                // the parent.
                int body = p + 6, next = Math.Min(p + len, stop);
                switch (id)
                {
                    case 0x4D4D: case 0x3D3D: case 0xAFFF: case 0xA200: case 0x4100:
                        Walk(body, next);
                        break;
                    case 0x4000:
                        objNameIndex = body;
                        while (body < next && data[body] != 0) body++;
                        Walk(body + 1, next);
                        break;
                    case 0xA000: objNameIndex2 = body; break;
                    case 0xA300: imgNameIndex = body; break;
                    case 0x4110:
                        // This assumes a square grid: 441 vertices gives 21.
                        GridSize = (int)Math.Round(Math.Sqrt(BitConverter.ToUInt16(data, body)));
                        gridindex = body + 2;
                        break;
                }
                p = next;
            }
        }
    }
}
