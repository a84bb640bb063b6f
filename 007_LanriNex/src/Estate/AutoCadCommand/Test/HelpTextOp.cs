/*
 * Builds an editable list of the field data attached to one AutoCAD object or to a set of objects,
 * shows it in a SkyListView, lets the user move between its text boxes with the keyboard, and
 * writes edited values back. Load_ reads each object's fields through ObjZD and turns them into
 * TextBoxDat rows, which the caller's AddZDFunction may adjust or drop through isAdd. It then
 * sorts the rows and hands a new ItemPage to the panel. Save_ relies on the ip page and the db or
 * dbs stored by the last Load_, and takes the single-object path when dbs is null. The private
 * key, mouse and focus handlers are passed to each row in Load_, and they use ip and pan to move
 * focus and scroll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using HelpEditLib;
namespace Estate.AutoCadCommand.Test
{
    /// <summary>
    /// 用于编辑帮助文本的类
    /// </summary>
    public class HelpTextOp
    {
        /// <summary>
        /// 扩展性事件
        /// </summary>
        /// <param name="zd"></param>
        public delegate void AddZDFunction(TextBoxDat zd);

        /// <summary>
        /// 用于显示帮助文本的框架
        /// </summary>
        CoreUI.SkyListView pan;
        /// <summary>
        /// 要编辑的BD对象
        /// </summary>
        DBObject db;
        /// <summary>
        /// 要编辑BD列表
        /// </summary>
        List<DBObject> dbs;
        /// <summary>
        /// 展示帮助文本的界面库
        /// </summary>
        RalvoDor.ItemPage ip;

        /// <summary>
        /// 用于跨界面传递按键事件的时间
        /// </summary>
        public System.Windows.Forms.KeyEventHandler TextBoxUpEvent;

        /// <summary>
        /// 初始化类
        /// </summary>
        /// <param name="pan"></param>
        public HelpTextOp(CoreUI.SkyListView pan)
        {
            this.pan = pan;
            pan.isMouseFocus = true;
        }
        /// <summary>
        /// 展示指定BD对象的帮助文本
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public int Load_(List<DBObject> dbs, AddZDFunction fun)
        {
            // Storing the list makes a later Save_ take the multi-object path through GetIsEdit;
            // db is left as it was.
            this.dbs = dbs;
            List<LanveRix.Engine.CadDatOp.ZDdat> zdstrs = new List<LanveRix.Engine.CadDatOp.ZDdat>();

            foreach (DBObject db in dbs)
            {
                LanveRix.Engine.CadDatOp.ObjZD operaton = new LanveRix.Engine.CadDatOp.ObjZD(db);
                zdstrs.AddRange(operaton.xdat);
            }
            // Fields from all objects are grouped by their name string, so one row stands for a
            // field that several objects share.
            List<List<LanveRix.Engine.CadDatOp.ZDdat>> zds= CoreSYS.LinqExp.GroupByPredicate(zdstrs, (a, b) => { return a.ToZDNameString().Equals(b.ToZDNameString()); });

            List<TextBoxDat> text = new List<TextBoxDat>();


            for (int i = 0; i < zds.Count; i++)
            {
                string name = zds[i][0].ToZDNameString();
                string ream = "";

                // Unlike the single-object overload, the meaning is looked up for every group,
                // whatever the object's IsCass flag.
                ream = LanriNex.Engine.CadDatOp.CadDatOperator.GetReam(name);


                // A lookup that returns the name unchanged counts as no meaning, so the
                // description stays empty.
                if (ream == name)
                {
                    ream = "";
                }
                string value = "****";
                // A real value is shown only when all objects agree. For example, values "A" and
                // "A" show "A", while "A" and "B" show "****", which GetIsEdit later treats as
                // untouched.
                if (CoreSYS.LinqExp.Distinct(zds[i], z => z.value).Count() == 1)
                {
                    value = zds[i][0].value;
                }
                TextBoxDat tbd = new TextBoxDat();
                tbd.name = name;
                tbd.ream = ream;
                tbd.value = value;
                // The base of 100 gives rows indexes 100, 101, …, so a callback can place its own
                // rows before or after them.
                tbd.SortIndex = i + 100;
                tbd.helpText = string.Format(@"类型：{0} 字段：{1} 代码：{2}({3})
                                                      含义：{4}", zds[i][0].name, zds[i][0].index, (int)zds[i][0].cadCode, zds[i][0].cadCode.ToString(), ream);

                // The callback may change any property of the row, including isAdd, before the row
                // is filtered.
                if (fun != null)
                {
                    fun(tbd);
                }
                if (tbd.isAdd)
                {
                    text.Add(tbd);
                }

            }





            // The order comes only from SortIndex, which the callback may have changed.
            CoreSYS.LinqExp.SortSky(text, (a, b) => a.SortIndex > b.SortIndex);

            ip = new RalvoDor.ItemPage("");

            for (int i = 0; i < text.Count; i++)
            {
                // The row index stored in tag is its position after sorting, not its group index.
                RalvoDor.ItemBase item = text[i].GetItem(TextBoxDown, TextBoxEnter, ListView_MouseDown, TextBoxDop);
                item.tag = i;
                ip.Items.Add(item);
            }


            // Any page already shown is closed and its controls are marked for deletion before the
            // new page replaces it.
            if (pan.page != null)
            {
                pan.page.isDelCon = true;
                pan.page.CloseCon();
            }


            pan.init(ip);

            // The returned count is the number of rows kept, after callback filtering.
            return ip.Items.Count;

        }
        /// <summary>
        /// 展示指定BD对象的帮助文本
        /// </summary>
        /// <param name="db"></param>
        /// <returns></returns>
        public int Load_(DBObject db, AddZDFunction fun)
        {

            this.db = db;
            // Clearing dbs sends the next Save_ down the single-object branch.
            this.dbs = null;
            LanveRix.Engine.CadDatOp.ObjZD operaton = new LanveRix.Engine.CadDatOp.ObjZD(db);
            List<TextBoxDat> text = new List<TextBoxDat>();

            for (int i = 0; i < operaton.xdat.Count; i++)
            {
                string name = operaton.xdat[i].ToZDNameString();
                string ream = "";

                // Meanings are looked up only when the object reports IsCass; otherwise the
                // description stays empty.
                if (operaton.IsCass == true)
                {
                    ream = LanriNex.Engine.CadDatOp.CadDatOperator.GetReam(name);
                }
                if (ream == name)
                {
                    ream = "";
                }
                // With one object there is no conflict, so the stored value is shown as is.
                string value = operaton.xdat[i].value;

                TextBoxDat tbd = new TextBoxDat();
                tbd.name = name;
                tbd.ream = ream;

                tbd.SortIndex = i + 100;
                tbd.helpText = string.Format(@"类型：{0} 字段：{1} 代码：{2}({3})
                                                      含义：{4}", operaton.xdat[i].name, operaton.xdat[i].index, (int)operaton.xdat[i].cadCode, operaton.xdat[i].cadCode.ToString(), ream);

                tbd.value = value;


                if (fun != null)
                {
                    fun(tbd);
                }


                if (tbd.isAdd)
                {
                    text.Add(tbd);
                }

            }

            CoreSYS.LinqExp.SortSky(text, (a, b) => a.SortIndex > b.SortIndex);

            ip = new RalvoDor.ItemPage("");
            for (int i = 0; i < text.Count; i++)
            {
                RalvoDor.ItemBase item = text[i].GetItem(TextBoxDown, TextBoxEnter, ListView_MouseDown, TextBoxDop);
                item.tag = i;
                ip.Items.Add(item);
            }


            // The old page is torn down the same way as in the list overload.
            if (pan.page != null)
            {
                pan.page.isDelCon = true;
                pan.page.CloseCon();
            }
            pan.init(ip);

            return ip.Items.Count;

        }

        /// <summary>
        /// 内部使用，判断文本框值是否被修改过
        /// </summary>
        /// <returns></returns>
        int GetIsEdit()
        {
            // Counts objects that get saved, not fields.
            int count = 0;

            for (int i = 0; i < dbs.Count; i++)
            {
                int cs = 0;
                // Each object's fields are read again here, so values loaded earlier are not
                // reused.
                LanveRix.Engine.CadDatOp.ObjZD operaton = new LanveRix.Engine.CadDatOp.ObjZD(dbs[i]);
                for (int k = 0; k < ip.Items.Count; k++)
                {
                    RalvoDor.ItemBase item = ip.Items[k];
                    for (int j = 0; j < operaton.xdat.Count; j++)
                    {
                        // Text boxes are matched to fields by name, so one box updates the
                        // same-named field on every object that has it.
                        if (operaton.xdat[j].ToZDNameString() == item.textBox.Name)
                        {
                            // The "****" placeholder means the objects differed and the user left
                            // it, so those fields keep their own values. Any other text is
                            // written, even if unchanged.
                            if (item.textBox.textBox1.Text != "****")
                            {
                                operaton.xdat[j].value = item.textBox.textBox1.Text;
                                cs++;
                            }
                        }
                    }
                }
                // An object is saved only if at least one field matched with non-placeholder text.
                if (cs > 0)
                {
                    count++;
                    operaton.SaveObjZD_();
                }


            }

            return count;
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <returns>保存的BD对象数量</returns>
        public int Save_()
        {
            // A null dbs means the last Load_ was the single-object overload.
            if (dbs == null)
            {
                LanveRix.Engine.CadDatOp.ObjZD operaton = new LanveRix.Engine.CadDatOp.ObjZD(db);
                int count = 0;
                for (int i = 0; i < ip.Items.Count; i++)
                {
                    RalvoDor.ItemBase item = ip.Items[i];
                    for (int j = 0; j < operaton.xdat.Count; j++)
                    {
                        if (operaton.xdat[j].ToZDNameString() == item.textBox.Name)
                        {
                            // Only text that differs from the stored value is written, so count is
                            // the number of changed fields.
                            if (operaton.xdat[j].value != item.textBox.textBox1.Text)
                            {
                                operaton.xdat[j].value = item.textBox.textBox1.Text;
                                count++;
                            }
                        }
                    }

                }
                // The object is saved only when something changed, and the changed-field count is
                // returned rather than an object count.
                if (count > 0)
                {
                    operaton.SaveObjZD_();
                }
                return count;

            }
            else
            {
                // In multi-object mode the result is the number of objects saved.
                return GetIsEdit();
            }




        }
        /// <summary>
        /// 内部使用，方向键回退到列表
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void TextBoxDop(object a, KeyEventArgs b)
        {
            // Return is handled like the Down arrow, so pressing Enter moves to the next box.
            if (b.KeyData == Keys.Return)
            {
                TextBoxDown(a, new KeyEventArgs(Keys.Down));
            }
            // Every key, including Return, is still passed on to an outside listener if one is
            // attached.
            if (TextBoxUpEvent != null)
            {
                TextBoxUpEvent(a, b);
            }
        }
        /// <summary>
        /// 内部处理使用
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void ListView_MouseDown(object a, MouseEventArgs b)
        {

            TextBox textBox = a as TextBox;

            // Focus is moved to the clicked box only when no row already has focus, so a click
            // does not take focus from a box being edited.
            bool isBk = false;
            for (int i = 0; i < ip.Items.Count; i++)
            {
                if (ip.Items[i].textBox.textBox1.Focused)
                {
                    isBk = true;
                }
            }
            if (isBk == false)
            {
                textBox.Focus();
            }


        }
        /// <summary>
        /// 内部使用，选中文本框的全部文本
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void TextBoxEnter(object a, EventArgs b)
        {
            // Selecting all text on entry lets typing replace the whole value.
            TextBox textBox = a as TextBox;
            textBox.SelectAll();
        }
        /// <summary>
        /// 内部使用，键盘上下移动
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        void TextBoxDown(object a, KeyEventArgs b)
        {


            // If the sender is not found among the rows, s stays 0 and focus goes to the first
            // row.
            int s = 0;


            // Down targets the next row and Up the previous one; other keys are ignored.
            if (b.KeyData == Keys.Down)
            {


                for (int i = 0; i < ip.Items.Count; i++)
                {
                    if (a == ip.Items[i].textBox.textBox1)
                    {
                        s = i + 1;
                    }
                }
            }
            else if (b.KeyData == Keys.Up)
            {

                for (int i = 0; i < ip.Items.Count; i++)
                {
                    RalvoDor.ItemBase item = ip.Items[i];

                    if (a == item.textBox.textBox1)
                    {
                        s = i - 1;
                    }

                }
            }
            else
            {
                return;
            }



            // An index below zero wraps to the last row, and one past the end wraps to the first.
            if (s >= 0)
            {

                if (s < ip.Items.Count)
                {
                    RalvoDor.ItemBase item = ip.Items[s];
                    // scrollBar works as a fraction of pan.总高度. For example, a row at Y = -30 with
                    // height 20 and a total of 1000 moves it back by (30 + 20) / 1000 = 0.05.
                    if (item.rectDraw.Y < 0)
                    {
                        pan.scrollBar -= (double)-(item.rectDraw.Y - item.rectDraw.Height) / pan.总高度;
                        ip.Items[s].textBox.Visible = true;

                    }
                    else if (item.rectDraw.Y + item.rectDraw.Height > pan.Height)
                    {


                        // A row cut off at the bottom scrolls by its overhang plus one row height.
                        // For example, Y = 290, height 20 and panel height 300 give (10 + 20) /
                        // 1000 = 0.03.
                        pan.scrollBar += (double)(item.rectDraw.Y + item.rectDraw.Height - pan.Height + item.rectDraw.Height) / pan.总高度;
                        ip.Items[s].textBox.Visible = true;

                    }
                    ip.Items[s].textBox.textBox1.Focus();




                }
                else
                {

                    // Past the last row, the view returns to the top and the first row gets focus.
                    s = 0;

                    pan.scrollBar = 0;

                    pan.Refresh();

                    pan.Focus();
                    ip.Items[s].textBox.textBox1.Focus();
                }
            }
            else
            {

                // Before the first row, the view scrolls fully down (scrollBar = 1) and the last
                // row gets focus.
                s = ip.Items.Count - 1;
                pan.scrollBar = 1;
                pan.Refresh();

                pan.Focus();

                ip.Items[s].textBox.textBox1.Focus();
            }
        }





    }
}
