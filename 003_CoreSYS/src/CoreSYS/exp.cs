/*
 * Static wrapper that shares one ExpComput, created in the static constructor, across all calls;
 * GetUnit and Comput(Unit) let a caller parse an expression once and then evaluate its unit list.
 */
namespace CoreSYS
{
    public class Exp
    {
        private static ExpComput com;

        public Exp()
        {
        }
        static Exp()
        {
            com = new ExpComput();
        }

        public static string Comput(string exp)
        {
           return com.ExpCom(exp);
        }

        public static string Comput(Unit unit) 
        {
            unit = com.Calc(unit);
            Node head = com.Tree(unit);
            double result = head.GetValue();
            return result+"";
        }
        
        public static Unit GetUnit(string exp)
        {
            return com.Analyse(exp);
        }

    }
    
}
