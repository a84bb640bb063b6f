/*
 * Base for 管理器2 members, whose ToString returns the public 名称 field.
 */
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace RalvoDor
{
    public class 管理基类2
    {
        public string 名称;
        public 管理基类2() { }
        public override string ToString() { return 名称; }
    }
}
