/*
 * Plain data holder pairing two strings with a CoreSYS.Product reference.
 */
using CoreSYS;


namespace LanriNex.Engine.Exp
{
    public class ProductMes
    {

        public string name;
        public string Pace;
        public CoreSYS.Product Product;

    }
}
