/*
 * Evaluates one node of a calculator expression: a type of 0 means a plain number, otherwise op is
 * compared against the shared static FUN names in index order to pick factorial, trigonometry,
 * logarithms, combinations, permutations or power. The integer-based functions round their double
 * operands with Convert.ToInt32 and compute factorials in checked int arithmetic.
 */
using CoreSYS;
using System;

namespace CoreSYS
{
    public class Fun
    {
        private int type;
        private string op;
        private double lvalue;
        private double rvalue;
        private int FunNum=0;

        public static string[] FUN = new string[9];

        public Fun(string op, int type, double lvalue, double rvalue)
        {
            this.op = op;
            this.lvalue = lvalue;
            this.rvalue = rvalue;
            this.type = type;
            FunNum = 8;
        }

        public double calc()
        {
            if (type == 0)
            {
                return lvalue;
            }
            else if (op == FUN[0])
            {
                return factorial(Convert.ToInt32(lvalue));
            }
            else if (op == FUN[1])
            {
                // Angles are in degrees: 90 becomes 90/180*π = π/2, so sine returns 1.
                return Math.Sin(rvalue / 180 * Math.PI);
            }
            else if (op == FUN[2])
            {
                return Math.Cos(rvalue / 180 * Math.PI);
            }
            else if (op == FUN[3])
            {
                return Math.Tan(rvalue / 180 * Math.PI);
            }
            else if (op == FUN[4])
            {
                return Math.Log(rvalue);
            }
            else if (op == FUN[5])
            {
                // Dividing by log10(e) turns a base-10 logarithm into the natural logarithm, so
                // this gives the same result as Math.Log.
                return Math.Log10(rvalue) / Math.Log10(Math.E);
            }
            else if (op == FUN[6])
            {
                return C(Convert.ToInt32(lvalue), Convert.ToInt32(rvalue));
            }
            else if (op == FUN[7])
            {
                return A(Convert.ToInt32(lvalue), Convert.ToInt32(rvalue));
            }
            else if (op == FUN[8])
            {
                return Math.Pow(lvalue, rvalue);
            }
            // An op that matches none of the names yields 0 rather than an error.
            return 0;
        }

        private int C(int a, int b)
        {
            // Works in int, so values above 12! overflow and throw; b greater than a yields
            // factorial of a negative, which is 1.
            return factorial(a) / (factorial(b) * factorial(a - b));
        }

        private int A(int a, int b)
        {
            // Permutations a!/(a−b)!, for example A(5,2) = 120/6 = 20.
            return factorial(a) / factorial(a - b);
        }

        private int factorial(int i)
        {
            int result = 1;
            for (int k = 2; k <= i; k++)
            {
                result = checked(result * k);
            }
            return result;
        }
    }
}
