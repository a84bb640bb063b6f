/*
 * A doubly linked list element describing one token of an expression, carrying its priority,
 * operator character, code string, numeric value and type, with Pre and Next links to the
 * neighbouring tokens.
 */
using System;

namespace CoreSYS
{
    public class Unit
    {
        public int PRI;
        public char Operation;
        public string Code;
        public double value;
        public int Type= 0;
        public Unit Pre;
        public Unit Next;
        public Unit(int PRI, char Operation, string Code, double value, int Type, Unit Pre, Unit Next)
        {
            this.PRI = PRI;
            this.Operation = Operation;
            this.Code = Code;
            this.value = value;
            this.Type = Type;
            this.Pre = Pre;
            this.Next = Next;
        }
        public Unit(int PRI, char Operation, string Code, double value,int Type)
        {
            this.PRI = PRI;
            this.Operation = Operation;
            this.Code = Code;
            this.value = value;
            this.Type = Type;
            // Both links start null, so a unit built with this constructor is detached from any
            // list.
            this.Pre = null;
            this.Next = null;
        }
    }
}
