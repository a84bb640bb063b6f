/*
 * A binary expression tree node: leaves hold a number in value, while nodes with a nonzero
 * Expression flag combine the results of Left and Right using their operator character. GetValue
 * evaluates the tree recursively from the bottom up and caches each computed result in value.
 */
namespace CoreSYS
{
    public class Node
    {
        private char Operation;
        private int PRI;
        private int Expression = 0;
        private double value;

        public Node Head;
        public Node Left;
        public Node Right;

        /// <param name="Operation">运算符</param>
        /// <param name="PRI">优先级</param>
        /// <param name="Expression">不为0表示运算节点</param>
        public Node(char Operation, int PRI, int Expression)
        {
            this.Operation = Operation;
            this.PRI = PRI;
            this.Expression = Expression;
        }

        /// <param name="value">数值节点的值</param>
        public Node(char Operation, int PRI, int Expression, double value) : this(Operation, PRI, Expression)
        {
            this.value = value;
        }

        private char GetOperation()
        {
            return Operation;
        }

        /// <summary>
        /// Only returns the priority passed at construction; GetValue does not use it.
        /// </summary>
        public int GetPri()
        {
            return PRI;
        }

        private int IsExp()
        {
            return Expression;
        }

        public double GetValue()
        {
            if (IsExp() != 0)
            {
                double result;
                // Both children must be set on an operator node, since a null Left or Right throws
                // here; Left is evaluated before Right.
                double left = Left.GetValue();
                double right = Right.GetValue();
                // Clearing the flag after the first evaluation means later calls return the field
                // value, which is updated with result.
                Expression = 0;

                char OP = GetOperation();
                switch (OP)
                {
                    case '+':
                        result = left + right;
                        break;
                    case '-':
                        result = left - right;
                        break;
                    case '*':
                        result = left * right;
                        break;
                    case '/':
                        // This is double division, so dividing by zero gives infinity or NaN
                        // instead of throwing.
                        result = left / right;
                        break;
                    case '^':
                        result = System.Math.Pow(left, right);
                        break;
                    // Comma and dot operators, like any unknown character, evaluate to 0.
                    case ',':
                        result = 0;
                        break;
                    case '.':
                        result = 0;
                        break;
                    default:
                        result = 0;
                        break;
                }
                value = result;
                return result;
            }
            else
                return value;
        }
    }
}
