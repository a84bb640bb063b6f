/*
 * Evaluates an arithmetic expression string in three passes. Analyse splits the text into a doubly
 * linked list of number units and operator units, giving each operator a priority equal to its
 * nesting depth (3 per open parenthesis) plus 1 for + and - or 2 for the others. Calc then fills
 * each number unit's value from its text through Fun. Tree folds the operators into a binary tree
 * using those priorities and the values of neighbouring units. ExpCom runs the passes in that
 * order and returns the root's value as a string.
 */
using System;

namespace CoreSYS
{
    public class ExpComput
    {
        /// <summary>
        /// Characters accepted as part of a number; the decimal point is included, so Calc reads it
        /// inside digit runs.
        /// </summary>
        char[] NUM = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', '.' };
        /// <summary>
        /// Parentheses are listed so that number scanning in Analyse stops at them.
        /// </summary>
        char[] OPERATION = { '+', '-','*', '/', '^', '(', ')' };

        //检测是否为数字的函数
        bool Isnum(char c)
        {

            for (int i = 0; i < NUM.Length; i++)
            {
                if (c == NUM[i])
                    return true;
            }


            return false;
        }

        //检测是否为运算符的函数
        bool Isoperation(char c)
        {
            for (int i = 0; i < OPERATION.Length; i++)
            {
                if (c == OPERATION[i])
                {
                    return true;
                }
            }
            return false;
        }

        //识别输入字符 创建链表
        public Unit Analyse(string exp)
        {
            //设置索引数，括号索引数，用于记录括号的优先级
            int index = 0;

            int len;

            Unit head = null, unit = null, next = null;
            string str;
            char c;

            index = 0;
            str = "";

            len = exp.Length;
            for (int i = 0; i < len; i++)
            {
                c = exp[i];

                //如果是左括号，将优先级加3，而右括号则是将优先级减3
                if (c == '(')
                {
                    // Parentheses produce no unit; they only shift the base priority, so in
                    // "(1+2)*3" the + gets 4 and the * gets 2.
                    index += 3;
                    continue;
                }
                if (c == ')')
                {
                    index -= 3;
                    continue;
                }

                // An operator with no unit before it (a leading sign) falls through instead: an
                // empty number unit is made first, and the operator is stored on the next pass
                // over the same character.
                if (Isoperation(c) && unit != null)//运算符存储
                {
                    Unit ptr = unit;
                    int ind = 2;
                    if (c == '+' || c == '-')
                    {
                        ind = 1;
                    }
                    // Operator units get a final constructor argument of 0, while number units get
                    // 2.
                    unit.Next = new Unit(index + ind, c, "+", 0, 0);
                    unit = unit.Next;
                    unit.Pre = ptr;
                    continue;
                }

                //读取连续的数字字符，开头为运算符时生成一个空的数字单位
                str = "";
                // Collects everything up to the next operator, so letters stay in the same unit
                // text along with the digits.
                while (i < len && !Isoperation(exp[i]) && c != ')')
                {
                    c = exp[i];
                    str = str + c;
                    i++;
                }
                // Step back so that the for loop's increment lands on the operator that ended the
                // run.
                i--;

                if (head == null)
                {
                    unit = new Unit(index, ' ', str, 0, 2);
                    head = unit;
                }
                else
                {
                    next = unit;
                    unit.Next = new Unit(index, ' ', str, 0, 2);
                    unit = unit.Next;
                    unit.Pre = next;
                }
            }


            return head;
        }

        public Unit Calc(Unit head)
        {
            Unit ptr;
            string str, cha;
            double lvalue = 0, rvalue = 0;
            int signcount = 0;
            int signcount2 = 0;
            int k = 0;
            char t;
            int t2 = 0;
            Fun fun;

            ptr = head;
            while (ptr != null)
            {
                //链表遍历，只计算数字单位
                if (ptr.Type != 0)
                {
                    // Each number unit's text is read as leading digits, then a run of non-digit
                    // characters, then trailing digits; all three parts go to Fun.
                    str = ptr.Code;
                    cha = "";
                    //浮点数
                    lvalue = 0;
                    rvalue = 0;
                    //用于判断小数位数
                    signcount = 0;
                    signcount2 = 0;
                    t2 = 0;
                    k = 0;
                    t = ' ';

                    while (k < str.Length && Isnum(str[k]))
                    {
                        t = str[k];
                        if (t == '.')
                        {
                            //用于识别是浮点数
                            signcount++;
                            k++;
                            continue;
                        }
                        // For "12.5", lvalue goes to 1 and then 12. The point sets signcount to 1,
                        // and 5 adds 5×10^-1, giving 12.5.
                        if (signcount == 0)
                        {
                            lvalue *= 10;
                        }
                        // (t - 48) turns an ASCII digit character into its numeric value.
                        lvalue += (t - 48) * System.Math.Pow(10, -signcount);
                        k++;
                        if (signcount != 0)
                        {
                            signcount++;
                        }
                    }

                    while (k < str.Length && !Isnum(str[k]))
                    {
                        cha = cha + str[k];
                        // t2 flags that non-digit text was found; it stays 0 for a plain number.
                        t2 = 1;
                        k++;
                    }

                    // Uses the same decimal scan as above, for the digits after the non-digit
                    // text.
                    while (k < str.Length && Isnum(str[k]))
                    {
                        t = str[k];
                        if (t == '.')
                        {
                            signcount2++;
                            k++;
                            continue;
                        }
                        if (signcount2 == 0)
                        {
                            rvalue *= 10;
                        }
                        rvalue += (t - 48) * System.Math.Pow(10, -signcount2);
                        k++;
                        if (signcount2 != 0)
                        {
                            signcount2++;
                        }
                    }

                    fun = new Fun(cha, t2, lvalue, rvalue);
                    // The result is stored on the unit, where Tree reads it as an operand.
                    ptr.value = fun.calc();
                }
                ptr = ptr.Next;
            }

            return head;
        }

        public Node Tree(Unit head)
        {
            Node tree = null, ptr = null, temp = null;
            Unit unit = head;
            int tag = 0;
            bool hasoperation = false;

            //多个式子条件遍历
            while (unit != null)
            {
                if (unit.Type == 0)
                {
                    hasoperation = true;
                    if (tree == null)
                    {
                        // The first operator becomes the root, with leaves taken from its
                        // neighbours' values, or 0 at either end of the list.
                        ptr = new Node(unit.Operation, unit.PRI, 1);
                        tree = ptr;
                        temp = tree;
                        tag = unit.PRI;
                        if (unit.Pre == null)
                        {
                            ptr.Left = new Node(' ', 0, 0, 0);
                        }
                        else
                        {
                            ptr.Left = new Node(' ', 0, 0, unit.Pre.value);
                        }
                        if (unit.Next == null)
                        {
                            ptr.Right = new Node(' ', 0, 0, 0);
                        }
                        else
                        {
                            ptr.Right = new Node(' ', 0, 0, unit.Next.value);
                        }
                    }
                    else if (unit.PRI > tag)
                    {
                        // A higher priority binds tighter, so the new node replaces the current
                        // node's right leaf; "1+2*3" gives + with the subtree 2*3 on its right.
                        Node node = new Node(unit.Operation, unit.PRI, 1);
                        temp.Right = node;
                        node.Head = temp;
                        temp = temp.Right;
                        temp.Left = new Node(' ', 0, 0, unit.Pre.value);
                        temp.Right = new Node(' ', 0, 0, unit.Next.value);
                        tag = unit.PRI;
                    }
                    else
                    {
                        //同级或更低的运算符：上溯到最高的不低于它的节点，以该节点为左子树
                        while (temp.Head != null && temp.Head.GetPri() >= unit.PRI) temp = temp.Head;
                        // After climbing, temp is the highest node on the chain whose priority is
                        // not lower. The new operator takes that whole subtree as its left operand
                        // and takes its place under the parent or as the root, so "2*3+4" becomes
                        // + over (2*3, 4).
                        ptr = new Node(unit.Operation, unit.PRI, 1);
                        ptr.Left = temp;
                        ptr.Right = new Node(' ', 0, 0, unit.Next.value);
                        ptr.Head = temp.Head;
                        if (temp.Head == null) tree = ptr; else temp.Head.Right = ptr;
                        temp = ptr;
                        tag = unit.PRI;
                    }
                }
                unit = unit.Next;
            }

            if (!hasoperation)
            {
                // With no operator, the tree is a single leaf holding the first unit's value.
                tree = new Node(' ', 0, 0, head.value);
            }
            return tree;
        }

        public string ExpCom(string Exp)
        {
            Unit tmp;
            Node bintree;
            double fans;
            // Empty input is returned as it is, without parsing.
            if (Exp == "") return Exp;
            tmp = Analyse(Exp);
            tmp = Calc(tmp);
            bintree = Tree(tmp);
            fans = bintree.GetValue();
            // ToString formats the number using the current culture.
            return fans.ToString();
        }
    }
}
