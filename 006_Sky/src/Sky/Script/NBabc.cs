/*
 * Wraps an integer value, 内容, plus a label, so script code can mix it with strings, doubles and
 * ints. The conversions and most operators read the value through GetDouble, which formats 内容 as
 * text and parses it back as a double, giving 0 if parsing fails. String operands concatenate
 * instead of adding, the int overloads add as integers, and ++ and -- change the instance in
 * place. Equality between two instances compares 内容 directly, while every ordering and mixed-type
 * comparison uses the parsed doubles.
 */
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.Remoting;
using ScriptEditor;
namespace Sky.Script
{
    /// <summary>
    /// Instances are mutable reference objects, and == is overloaded, so use ReferenceEquals when
    /// identity matters.
    /// </summary>
    public class NBabc
    {
        /// <summary>
        /// Carried along with the value; none of the operators here read or copy it.
        /// </summary>
        public string name;
        /// <summary>
        /// The single stored value that every conversion, arithmetic and comparison operator works
        /// from.
        /// </summary>
        public int 内容;
        /// <summary>
        /// Gives the plain integer text with no label, e.g. 内容 = -3 yields "-3".
        /// </summary>
        public override string ToString()
        {
            return 内容.ToString();
        }
        /// <summary>
        /// Produces the text of 内容, so a cell can be passed wherever a string is expected; a null
        /// cell throws, because 内容 is read first.
        /// </summary>
        public static implicit operator string(NBabc value)
        {
            object rs = value.内容;
            double outv = 0;
            if (rs is string)
            {
                outv = 0;
                if (!double.TryParse(rs.ToString(), out outv))
                {
                    return rs.ToString();
                }
                rs = outv;
            }
            return rs.ToString();
        }
        /// <summary>
        /// Lets a cell stand in for a double in arithmetic or method calls, using the value from
        /// GetDouble.
        /// </summary>
        public static implicit operator double(NBabc value)
        {
            return GetDouble(value);
        }
        /// <summary>
        /// Goes through the double path and casts back, so 内容 = 12 gives 12.0 and then 12.
        /// </summary>
        public static implicit operator int(NBabc value)
        {
            return (int)GetDouble(value);
        }

        /// <summary>
        /// Formats 内容 with the current culture and parses it back the same way; TryParse writes 0
        /// on failure, so that is the result then. Example: 内容 = 250 gives "250", then 250.0.
        /// </summary>
        public static double GetDouble(NBabc value)
        {
            double rv = 0;
            double.TryParse(value.内容.ToString(), out rv);
            return rv;
        }
        /// <summary>
        /// Uses the same parse as GetDouble but reports success, so callers can tell a real 0 from
        /// a failed parse.
        /// </summary>
        public static bool IsDouble(NBabc value)
        {
            double rv = 0;
            if (double.TryParse(value.内容.ToString(), out rv))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Concatenation, not addition: 内容 = 5 with "px" gives "5px".
        /// </summary>
        public static string operator +(NBabc cell, string value)
        {
            return cell.内容 + value;
        }
        public static string operator +(string value, NBabc cell)
        {
            return value + cell.内容;
        }
        /// <summary>
        /// Returns a boxed double when both sides parse, e.g. 2 and 3 give 5.0; otherwise it adds
        /// the two 内容 values as ints. Callers get object and must check its type.
        /// </summary>
        public static object operator +(NBabc cell1, NBabc cell)
        {
            if (IsDouble(cell1) && IsDouble(cell))
            {
                return GetDouble(cell1) + GetDouble(cell);
            }
            else
            {
                return (cell1.内容 + cell.内容);
            }
        }
        /// <summary>
        /// Adds the parsed double, so 1.5 + cell(2) gives 3.5.
        /// </summary>
        public static double operator +(double cell1, NBabc cell2)
        {
            return cell1 + GetDouble(cell2);
        }
        public static double operator +(NBabc cell2, double cell1)
        {
            return GetDouble(cell2) + cell1;
        }
        /// <summary>
        /// Unlike the double overloads, this adds the raw ints and returns an int, so 7 + cell(2)
        /// is 9; a sum past int.MaxValue wraps unless run in a checked context.
        /// </summary>
        public static int operator +(int cell1, NBabc cell2)
        {
            return cell1 + cell2.内容;
        }
        public static int operator +(NBabc cell2, int cell1)
        {
            return cell2.内容 + cell1;
        }
        public static double operator -(double cell1, NBabc cell2)
        {
            return cell1 - GetDouble(cell2);
        }
        public static double operator -(NBabc cell2, double cell1)
        {
            return GetDouble(cell2) - cell1;
        }
        /// <summary>
        /// Both sides go through GetDouble, so cell(10) - cell(4) yields 6.0 as a double, never an
        /// int.
        /// </summary>
        public static double operator -(NBabc cell2, NBabc cell1)
        {
            return GetDouble(cell2) - GetDouble(cell1);
        }
        public static double operator *(double cell1, NBabc cell2)
        {
            return cell1 * GetDouble(cell2);
        }
        public static double operator *(NBabc cell1, NBabc cell2)
        {
            return GetDouble(cell1) * GetDouble(cell2);
        }
        public static double operator *(NBabc cell2, double cell1)
        {
            return GetDouble(cell2) * cell1;
        }
        /// <summary>
        /// A zero divisor raises no exception: double division gives positive or negative infinity,
        /// or NaN for 0 / 0.
        /// </summary>
        public static double operator /(double cell1, NBabc cell2)
        {
            return cell1 / GetDouble(cell2);
        }
        public static double operator /(NBabc cell1, NBabc cell2)
        {
            return GetDouble(cell1) / GetDouble(cell2);
        }
        public static double operator /(NBabc cell2, double cell1)
        {
            return GetDouble(cell2) / cell1;
        }
        /// <summary>
        /// Changes the given instance and returns that same object, so every reference to it sees
        /// the new value, including the result of a postfix x++. Example: 内容 = 4 becomes 5.0, cast
        /// back to 5.
        /// </summary>
        public static NBabc operator ++(NBabc cell)
        {
            if (IsDouble(cell))
            {
                double re = GetDouble(cell) + 1;
                cell.内容 = (int)re;
            }
            return cell;
        }
        /// <summary>
        /// Follows the same in-place rule as ++, e.g. 内容 = 0 becomes -1; when IsDouble fails, the
        /// cell comes back unchanged.
        /// </summary>
        public static NBabc operator --(NBabc cell)
        {
            if (IsDouble(cell))
            {
                double re = GetDouble(cell) - 1;
                cell.内容 = (int)re;
            }
            return cell;
        }
        /// <summary>
        /// Compares only 内容; name is ignored. A null on either side compares by reference, so
        /// only two nulls are equal. Equals and GetHashCode are not overridden to match.
        /// </summary>
        public static bool operator ==(NBabc lhs, NBabc rhs)
        {
            bool b = false;
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
            {
                b = ReferenceEquals(lhs, rhs);
            }
            else if (lhs.内容 == rhs.内容)
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// Mirrors == case by case, so the result is always its exact negation, null cases
        /// included.
        /// </summary>
        public static bool operator !=(NBabc lhs, NBabc rhs)
        {
            bool b = true;
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null))
            {
                b = !ReferenceEquals(lhs, rhs);
            }
            else if (lhs.内容 == rhs.内容)
            {
                b = false;
            }
            else
            {
                b = true;
            }
            return b;
        }
        /// <summary>
        /// lhs must not be null, because GetDouble reads its 内容; this is exact double equality, so
        /// a NaN on the right never matches.
        /// </summary>
        public static bool operator ==(NBabc lhs, double rhs)
        {
            if (GetDouble(lhs) == rhs)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool operator !=(NBabc lhs, double rhs)
        {
            if (GetDouble(lhs) != rhs)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Mirror of the overload above with the double on the left, so both operand orders
        /// compile.
        /// </summary>
        public static bool operator ==(double rhs, NBabc lhs)
        {
            if (GetDouble(lhs) == rhs)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool operator !=(double lhs, NBabc rhs)
        {
            if (lhs != GetDouble(rhs))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Ordering always uses the parsed doubles; C# requires &lt; and &gt; to be declared
        /// together, and likewise &lt;= and &gt;=.
        /// </summary>
        public static bool operator <(NBabc lhs, NBabc rhs)
        {
            bool b = false;
            if (GetDouble(lhs) < GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator >(NBabc lhs, NBabc rhs)
        {
            bool b = false;
            if (GetDouble(lhs) > GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// Mixed overloads let script code compare a cell with a number on either side, e.g. 3 &lt;
        /// cell(5) is true.
        /// </summary>
        public static bool operator <(double lhs, NBabc rhs)
        {
            bool b = false;
            if (lhs < GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator >(double lhs, NBabc rhs)
        {
            bool b = false;
            if (lhs > GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator <(NBabc rhs, double lhs)
        {
            bool b = false;
            if (GetDouble(rhs) < lhs)
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator >(NBabc rhs, double lhs)
        {
            bool b = false;
            if (GetDouble(rhs) > lhs)
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// Uses the same GetDouble comparison, so cell(2) &lt;= cell(2) is true while &lt; would be
        /// false.
        /// </summary>
        public static bool operator <=(NBabc lhs, NBabc rhs)
        {
            bool b = false;
            if (GetDouble(lhs) <= GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator >=(NBabc lhs, NBabc rhs)
        {
            bool b = false;
            if (GetDouble(lhs) >= GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator <=(double lhs, NBabc rhs)
        {
            bool b = false;
            if (lhs <= GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator >=(double lhs, NBabc rhs)
        {
            bool b = false;
            if (lhs >= GetDouble(rhs))
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        public static bool operator <=(NBabc rhs, double lhs)
        {
            bool b = false;
            if (GetDouble(rhs) <= lhs)
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }
        /// <summary>
        /// Last of the mixed pairs; with a null cell this throws from GetDouble, as every ordering
        /// operator here does.
        /// </summary>
        public static bool operator >=(NBabc rhs, double lhs)
        {
            bool b = false;
            if (GetDouble(rhs) >= lhs)
            {
                b = true;
            }
            else
            {
                b = false;
            }
            return b;
        }

    }
}
