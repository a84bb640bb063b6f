/*
 * Nests a member-less class with an empty public constructor inside the SkyCodeControl user
 * control.
 */
using System.Windows.Forms;

namespace ScriptEditor
{
    public partial class SkyCodeControl : UserControl
    {
        public class testClass
        {
            public testClass()
            {
            }
        }

    }
}
