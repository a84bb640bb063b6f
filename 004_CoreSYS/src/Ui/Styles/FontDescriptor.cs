/*
 * Lazily builds and caches a System.Drawing.Font from a family name, an integer size and an
 * integer style. If that constructor throws, it retries with a family name read from the string
 * table.
 */
using System;
using System.Drawing;

namespace Ui.Styles
{
    [Serializable]
    internal class FontDescriptor
    {
        public string FamilyName;
        public int EmSize;
        public int Style;
        /// <summary>
        /// Cached result. Once it is set, later changes to FamilyName, EmSize or Style are not
        /// reflected.
        /// </summary>
        private Font font;

        /// <summary>
        /// Gibt ein Font-Objekt zurück.
        /// Gets a Font object.
        /// </summary>
        public Font Font()
        {
            return this.GetOrCreateFont();
        }

        /// <summary>
        /// Gibt ein Font-Objekt zurück.
        /// Gets a Font object.
        /// </summary>
        public Font GetOrCreateFont()
        {
            if (this.font == null)
            {
                try
                {
                    // Style is cast directly to FontStyle flags.
                    this.font = new Font(this.FamilyName, (float) this.EmSize, (FontStyle) this.Style);
                }
                catch (Exception)
                {
                    // The fallback keeps the same size and style.
                    this.font = new Font(Resources2.StringTable.GetString(39570), (float) this.EmSize,
                        (FontStyle) this.Style);
                }
            }

            return this.font;
        }

        public FontDescriptor()
        {
        }

        /// <summary>
        /// Style stays 0, which is FontStyle.Regular.
        /// </summary>
        public FontDescriptor(string familyName, int emSize)
        {
            this.FamilyName = familyName;
            this.EmSize = emSize;
        }
    }
}
