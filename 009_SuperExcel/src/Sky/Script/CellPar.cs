/*
 * Holds a 1-based cell position and converts between column numbers and bijective base-26 letter
 * names, with A as 1, Z as 26 and AA as 27. SheetCellPar adds a sheet, either by number or by
 * name, and a width and height that mark a multi-cell range.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SuperExcel.NOPI.Excel;

namespace Sky.Script
{
    [Serializable]
    public class CellPar : MarshalByRefObject
    {
        /// <summary>
        /// 列
        /// </summary>
        public int x = 1;
        /// <summary>
        /// 行
        /// </summary>
        public int y = 1;

        /// <summary>
        /// 对象生存期不受限制
        /// </summary>
        /// <returns></returns>
        public override object InitializeLifetimeService()
        {
            // Returning null gives a remoting object an infinite lease, so a proxy held across
            // AppDomains does not expire.
            return null;
        }

        /// <summary>
        /// 列的字母格式(A---)
        /// </summary>
        public string xABC
        {
            get
            {
                return CellPar.NumToABC(this.x);
            }
            set
            {
                // Setting the letters overwrites x, so for example "ab" stores 28.
                this.x = CellPar.ABCToNum(value);
            }
        }

        #region 构造方法
        /// <summary>
        /// 默认构造方法
        /// </summary>
        public CellPar() { }

        /// <summary>
        /// 行列格式构造方法
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public CellPar(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
        #endregion
        #region 转换方法
        /// <summary>
        /// 字母格式(ABC...)转为索引格式：如从A转为1等
        /// </summary>
        /// <param name="columnName">对应的字母（区分大小写）</param>
        /// <returns>列位置</returns>
        public static int ABCToNum(string columnName)
        {
            //根据正则表达式判断，要转换的值是否符合规范
            if (!System.Text.RegularExpressions.Regex.IsMatch(columnName.ToUpper(), @"^[A-Z]+$"))
            {
                throw new Exception("列存在范围:A -- iv !");
            }
            // Upper-casing makes lowercase input valid too.
            char[] ch = columnName.ToUpper().ToCharArray();
            int num = 0;
            // Each letter counts 1 to 26 rather than 0 to 25. For "AB", A gives 1×26 and B gives
            // 2×1, for 28.
            for (int i = 0; i < ch.Length; i++)
            {
                //26为可能组合的数量
                num += (ch[i] - 'A' + 1) * (int)Math.Pow(26, (ch.Length - i - 1));
            }
            return num;
        }
        /// <summary>
        /// 列数值，转成字母表示：如1转为A等
        /// </summary>
        /// <param name="index">列数值</param>
        public static string NumToABC(int index)
        {
            if (index < 1)
            {
                throw new Exception("列数值必须大于0!");
            }
            List<string> result = new List<string>();
            // The post-decrement shifts each digit to 0–25. For 28, index becomes 27 and 27%26=1
            // gives B, then (27-1)/26=1. Next, index becomes 0, which gives A and then 0, ending
            // the loop with "AB".
            while (index-- >= 1)
            {
                result.Insert(0, ((char)((index % 26) + 65)).ToString());
                index = (index - index % 26) / 26;
            }
            return string.Join(string.Empty, result.ToArray());
        }
        #endregion


    }
    [Serializable]
    public class SheetCellPar : CellPar
    {
        /// <summary>
        /// 工作表名称
        /// </summary>
        public string sheetName;
        /// <summary>
        /// 工作表编号
        /// </summary>
        public int SheetNum_;
        /// <summary>
        /// 单元格列宽
        /// </summary>
        public int Xrange;
        /// <summary>
        /// 单元格行宽
        /// </summary>
        public int Yrange;
        /// <summary>
        /// 获取工作表编号
        /// </summary>
        /// <param name="np"></param>
        /// <returns></returns>
        public int SheetNum(NxOp np)
        {
            // -1 marks that the sheet is identified by name and resolved through np. A new
            // instance has SheetNum_ 0, so it returns sheet 0 until -1 is assigned.
            if (SheetNum_ != -1) return this.SheetNum_;
            return np.sheet.NameToNum(this.sheetName);
        }
        // 是否是范围
        public bool isRange
        {
            get
            {
                // A width and height of 0 or 1 both count as a single cell.
                if (Xrange > 1 || Yrange > 1) return true;
                return false;
            }
        }

    }
}
