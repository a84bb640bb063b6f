/*
 * Holds one colour as four public integer channels and produces the matching GDI+ Color, Pen and
 * Brush. The Color, Pen and Brush are cached in private fields, and the channel-stepping methods
 * rebuild them through UpObj. Static members offer five preset colours and a round-robin cursor
 * over them, plus GetMove, which builds alpha fade sequences.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;


namespace CoreUI
{
    [Serializable]
    public partial class ARGB
    {
        /// <summary>
        /// The channels are plain public fields; only the add methods and the four-argument
        /// constructor restrict their range.
        /// </summary>
        public int a;
        public int r;
        public int g;
        public int b;
        /// <summary>
        /// This cache and the pen and brush below refresh only through UpObj, GetColor or lazy
        /// creation, so writing a channel field directly leaves a stale pen or brush.
        /// </summary>
        private Color color;

        private Pen pen;
        private Brush brush;

        public static ARGB 黑;
        public static ARGB 白;

        public static ARGB 红;
        public static ARGB 绿;
        public static ARGB 蓝;

        public static ARGB[] cols;
        /// <summary>
        /// This is the index of the next cols entry GetARGB hands out; it wraps back to 0.
        /// </summary>
        static int argbP;

        /// <summary>
        /// Returns p + 1 copies of col's RGB whose alpha falls from 255 to 0 in equal steps. For
        /// example, p = 3 gives alphas 255, 170, 85, 0. With p of 0 or less the loop never runs,
        /// and only the opaque entry is returned.
        /// </summary>
        public static List<ARGB> GetMove(Color col ,int p=3)
        {
            List<ARGB> cs = new List<ARGB>();
            double a = 255d / p;
            cs.Add( new ARGB(255 , col.R,col.G,col.B ));
            for (int i = 1; i <= p; i++)
            {
                if (i != p)
                {
                    // The alpha is truncated toward zero: with p = 7 the step is 36.43, so i = 1
                    // gives (int)218.57 = 218.
                    double R = (p-i) * a;
                    cs.Add(new ARGB((int)R,(int)col.R , (int)col.G, (int)col.B));
                }
                else
                {
                    // The last step is set to 0 exactly rather than computed, so the fade always
                    // ends fully transparent.
                    cs.Add(new ARGB(0 , col));
                }
            }
            
            return cs;
        }

        public override string ToString()
        {
            return string.Format("A{0} R{1} G{2} B{3}" , a , r,g,b);
        }

        #region  Simple
        /// <summary>
        /// Accepts 0..255 inclusive, so the add methods refuse any step past either end.
        /// </summary>
        private bool YZ(int s)
        {
            if (s >= 0 && s <= 255)
                return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Replaces the cached color, pen and brush, taking the brush from the new pen.
        /// </summary>
        public void UpObj()
        {
            color = Color.FromArgb(a,r,g, b);
            pen = new Pen(color);
            brush = pen.Brush;
        }

        public bool addA(int add)
        {
            if (!YZ(add + a))
                return false;
            a = a + add;
            UpObj();
            return true;
        }

        public bool addR(int add)
        {
            if (!YZ(add + r))
                return false;
            r = r + add;
            UpObj();
            return true;
        }


        public bool addG(int add)
        {
            if (!YZ(add + g))
                return false;
            g = g + add;
            UpObj();
            return true;
        }

        public bool addB(int add)
        {
            if (!YZ(add + b))
                return false;
            b = b + add;
            UpObj();
            return true;
        }

        public bool addARGB(int add)
        {
            // Steps all four channels by add; false is returned without any change when any new
            // value would leave 0..255.
            if (!YZ(add + a) || !YZ(add + r) || !YZ(add + g) || !YZ(add + b))
                return false;
            a = a + add;
            r = r + add;
            g = g + add;
            b = b + add;
            UpObj();
            return true;
        }
        /// <summary>
        /// The pen is created lazily once and is then reused until UpObj replaces it.
        /// </summary>
        public Pen GetPen()
        {
            if (pen == null)
                pen = new Pen(GetColor());
            return pen;
        }

        public Pen Pen
        {
            get 
            {

                return GetPen();
            }
        }

        public Brush GetBrush()
        {
            if (brush == null)
                brush = new SolidBrush(GetColor());
            return brush;
        }

        public Brush Brush
        {
            get
            {

                return GetBrush();
            }
        }

        public Color Color
        {
            get
            {
                return GetColor();
            }
        }

        /// <summary>
        /// Only alpha above 255 is clamped here; Color.FromArgb throws when any other channel is
        /// outside 0..255.
        /// </summary>
        public Color GetColor()
        {
            if (a > 255)
                a = 255;
            color = Color.FromArgb(a,r,g,b);
            return color;
        }

        public ARGB()
        {
        }

        /// <summary>
        /// Keeps this colour's RGB and returns a new instance with the given alpha; a negative
        /// alpha becomes 0.
        /// </summary>
        public ARGB SetApple(int apple)
        {
            return new ARGB(apple, Color);
        }

        /// <summary>
        /// Negative channels are raised to 0, but values above 255 are kept.
        /// </summary>
        public ARGB(int a, int r, int g, int b)
        {
            if (a < 0)
                a = 0;
            if (r < 0)
                r = 0;
            if (g < 0)
                g = 0;
            if (b < 0)
                b = 0;

            this.a = a;
            this.r = r;
            this.g = g;
            this.b = b;
        }

        /// <summary>
        /// Alpha is fixed at 255, and the channels are not clamped.
        /// </summary>
        public ARGB(int r, int g, int b)
        {
            a = 255;
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public ARGB(Color c)
        {
            a = c.A;
            r = c.R;
            this.g = c.G;
            b = c.B;
        }

        /// <summary>
        /// 指定透明度的颜色
        /// </summary>
        public ARGB(int a, Color c) : this(a, c.R, c.G, c.B)
        {
        }

        /// <summary>
        /// Hands out the shared cols instances in turn, so a change to a returned object affects
        /// later callers too.
        /// </summary>
        public static ARGB GetARGB()
        {
            ARGB ret = cols[argbP];
            argbP++;
            if (argbP == cols.Length)
                argbP = 0;
            return(ret);
        }

        /// <summary>
        /// Fills the five static fields and cols with separate instances of the same five colours
        /// and resets the cursor.
        /// </summary>
        static ARGB()
        {
            黑 = new ARGB(0 , 0 , 0);
            白 = new ARGB(255 , 255 , 255);
            红 = new ARGB(255 , 0 , 0);
            绿 = new ARGB( 0 , 255 , 0);
            蓝 = new ARGB(0 , 0 , 255);

            ARGB[] c = new ARGB[5];
            c[0] = new ARGB(0 , 0 , 0);
            c[1] = new ARGB(255 , 255 , 255);
            c[2] = new ARGB(255 , 0 , 0);
            c[3] = new ARGB(0 , 255 , 0);
            c[4] = new ARGB(0 , 0 , 255);
            cols = c;
            argbP = 0;
        }
    }
}
