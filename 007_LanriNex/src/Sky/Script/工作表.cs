/*
 * Wraps one sheet handle and exposes workbook sheet operations: listing names, converting between
 * sheet names and sheet numbers, checking existence, copying, deleting and renaming sheets, and
 * inserting or deleting rows. Every call reaches the workbook through the same nxOp.sheet object,
 * so all methods of one instance act on the same handle. Name-based methods first turn the name
 * into a number, and a number of 0 is read throughout as "no such sheet". Invalid arguments are
 * rejected with false before anything is passed on.
 */
using System;
using System.Collections.Generic;

using System.Linq;
using SuperExcel.NOPI.Excel;
using System.Security;
using System.Security.Cryptography;
using Autodesk.AutoCAD.Runtime;
using LanveRix;

namespace Sky.Script
{
    public class 工作表
    {

        /// <summary>
        /// Each 工作表 instance creates its own handle here, and nothing in this class replaces it.
        /// </summary>
        SheetHandle nxOp = new SheetHandle();

        /// <summary>
        /// 读取Excel文件的所有表格的名称
        /// </summary>
        /// <returns></returns>
        List<string> 读取工作表名列表()
        {
            // Returns the handle's name list, which 数量 and 重命名 read afresh on each call.
            return nxOp.sheet.SheetNames;
        }

        /// <summary>
        /// 名称转序号
        /// </summary>
        /// <param name="欲转换为序号的工作表名称"></param>
        /// <returns></returns>
        public int 名称转序号(string 欲转换为序号的工作表名称)
        {
            return nxOp.sheet.NameToNum(欲转换为序号的工作表名称);
        }
        /// <summary>
        /// 序号转名称
        /// </summary>
        /// <param name="欲转换为名称的工作表序号"></param>
        /// <returns></returns>
        public string 序号转名称(int 欲转换为名称的工作表序号)
        {
            return nxOp.sheet.NumToName(欲转换为名称的工作表序号);
        }
        /// <summary>
        /// 表格是否存在
        /// </summary>
        /// <param name="欲判断的工作表名称"></param>
        /// <returns></returns>
        public bool 是否存在(string 欲判断的工作表名称)
        {
            // A result of 0 from the name lookup is taken to mean the name was not found; any
            // other number counts as present.
            if (名称转序号(欲判断的工作表名称) == 0)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 表格是否存在
        /// </summary>
        /// <param name="欲判断的工作表序号"></param>
        /// <returns></returns>
        public bool 是否存在(int 欲判断的工作表序号)
        {
            // An empty name from the number lookup is taken to mean no sheet has that number.
            if (序号转名称(欲判断的工作表序号) == "")
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 总的工作表的个数
        /// </summary>
        public int 数量
        {
            get
            {
                // Recounted on every read from the current name list, so it reflects copies and
                // deletions made since the last read.
                return 读取工作表名列表().Count;
            }
        }
        /// <summary>
        /// 复制工作表
        /// </summary>
        /// <param name="原始工作表名称"></param>
        /// <param name="复制后的工作表名称"></param>
        /// <returns></returns>
        public bool 复制(string 原始工作表名称, string 复制后的工作表名称)
        {
            return nxOp.sheet.CopySheet2(原始工作表名称, 复制后的工作表名称);
        }
        /// <summary>
        /// 删除工作表
        /// </summary>
        /// <param name="欲删除工作表的名称"></param>
        /// <returns></returns>
        public bool 删除(string 欲删除工作表的名称)
        {
            return nxOp.sheet.DelSheet(欲删除工作表的名称);
        }
        /// <summary>
        /// 重新命名工作表
        /// </summary>
        /// <param name="欲重命名的工作表名称"></param>
        /// <param name="重命名后的新名称"></param>
        /// <returns></returns>
        public bool 重命名(string 欲重命名的工作表名称, string 重命名后的新名称)
        {
            List<string> SheetNameList = 读取工作表名列表();

            // Fails unless exactly one sheet carries the old name, so both a missing name and a
            // duplicate give false.
            if (SheetNameList.Where(t => t == 欲重命名的工作表名称).Count() != 1)
            {
                return false;
            }

            //已经存在名称的重复的情况
            if (SheetNameList.Where(t => t == 重命名后的新名称).Count() == 0)
            {
                nxOp.sheet.RenName(欲重命名的工作表名称, 重命名后的新名称);
                return true;
            }
            //存在重名情况的话直接返回false
            return false;
        }
        /// <summary>
        /// 在某个工作表中插入行
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="模板行"></param>
        /// <param name="复制模板行并插入到那行"></param>
        /// <param name="继续向下插入的次数"></param>
        /// <returns></returns>
        public bool 插入行(string 工作表名称, int 模板行, int 复制模板行并插入到那行, int 继续向下插入的次数 = 1)
        {
            // Converts the name first so this overload makes the same number-based call as the
            // other; a 0 here means the name was not found.
            int 工作表序号 = 名称转序号(工作表名称);
            if (工作表序号 == 0)
            {
                return false;
            }
            if (模板行 <= 0)
            {
                return false;
            }
            if (复制模板行并插入到那行 <= 0)
            {
                return false;
            }
            if (继续向下插入的次数 <= 0)
            {
                return false;
            }
            nxOp.sheet.InsertAndCopyNew(工作表序号, 模板行, 复制模板行并插入到那行, 继续向下插入的次数);
            return true;
        }
        /// <summary>
        /// 在某个工作表中插入行
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="模板行"></param>
        /// <param name="复制模板行并插入到那行"></param>
        /// <param name="继续向下插入的次数"></param>
        /// <returns></returns>
        public bool 插入行(int 工作表序号, int 模板行, int 复制模板行并插入到那行, int 继续向下插入的次数 = 1)
        {
            // Only 0 is rejected for the sheet number here; other values, including negatives, are
            // passed straight to the handle.
            if (工作表序号 == 0)
            {
                return false;
            }
            if (模板行 <= 0)
            {
                return false;
            }
            if (复制模板行并插入到那行 <= 0)
            {
                return false;
            }
            if (继续向下插入的次数 <= 0)
            {
                return false;
            }
            nxOp.sheet.InsertAndCopyNew(工作表序号, 模板行, 复制模板行并插入到那行, 继续向下插入的次数);
            return true;
        }
        /// <summary>
        /// 在某个工作表中删除行
        /// </summary>
        /// <param name="工作表名称"></param>
        /// <param name="要删除哪一行"></param>
        /// <returns></returns>
        public bool 删除行(string 工作表名称, int 要删除哪一行)
        {
            // Same name-to-number step and 0 check as in 插入行.
            int 工作表序号 = 名称转序号(工作表名称);
            if (工作表序号 == 0)
            {
                return false;
            }
            // Row numbers start at 1 here: 0 and negatives return false without touching the
            // sheet.
            if (要删除哪一行 <= 0)
            {
                return false;
            }
            nxOp.sheet.DeleteRowX(工作表序号, 要删除哪一行);
            return true;
        }
        /// <summary>
        /// 在某个工作表中删除行
        /// </summary>
        /// <param name="工作表序号"></param>
        /// <param name="要删除哪一行"></param>
        /// <returns></returns>
        public bool 删除行(int 工作表序号, int 要删除哪一行)
        {
            if (工作表序号 == 0)
            {
                return false;
            }
            if (要删除哪一行 <= 0)
            {
                return false;
            }
            nxOp.sheet.DeleteRowX(工作表序号, 要删除哪一行);
            return true;
        }
    }
}
