/*
 * Groups one item's hosted control, image, bounds, close button, id and extra data, keeping its
 * title on the control itself.
 */
namespace CoreUI.TabMenu
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public class TabPar
    {
        public ButConX ButX_TabClose;
        public System.Windows.Forms.Control con;
        public Guid guid;
        public Bitmap img;
        public MousePoint MouseFire;
        public Rectangle rect;
        /// <summary>
        /// The title lives on con, so getting or setting it while con is null throws
        /// NullReferenceException.
        /// </summary>
        public string text
        {
            get
            {
                return this.con.Text;
            }
            set
            {
                this.con.Text = value;
            }
        }
        public object tag;
        public string url;

        public TabPar()
        {
        }

        public TabPar(string title, System.Windows.Forms.Control con)
        {
            // With a null control, con stays null and the title is dropped.
            if (con != null)
            {
                con.Text = title;
                this.con = con;
            }
        }

        public TabPar(Control con)
        {
            this.con = con;
        }
    }
}
