/*
 * A control that owns a TableConfig and a Table and paints the table on each OnPaint. The
 * parameterless init loads a config and fills the table with generated rows, while the other
 * overloads build an empty table around a given header. The wheel handler turns wheel notches into
 * one-row changes of Table.move and repaints, and the mouse-move handler takes focus.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

namespace CoreUI.TableDraw
{
    public class TableDrw: SkyCon
    {
        public TableConfig conf;
        public Table table;
     
        /// <summary>
        /// Builds a header with one cell per conf.heade entry and 100 rows of cells showing the
        /// conf.heade values. The first cell of each row is replaced by its 1-based row number, and
        /// conf must be loaded before this runs.
        /// </summary>
        public void CreateTestDat() 
            
        {
            cellFormat c1 = new cellFormat(CC.Text1, CC.Cdow1, CC.font1, AliType.中, AliType.中);
            table = new Table();
           table.header = new TabHeader();
           table.header.header =  new List<Cell>();
           table.TabY = new  List<TabX>();
            cellFormat c2= new cellFormat(CC.back, CC.Text1, CC.font1, AliType.中, AliType.中);
            c1.bkColor = CC.Cdow1;
            foreach (var VARIABLE in conf.heade)
            {
                 table.header.header.Add(new Cell("启动时间",c1));
            }
             int j = 1;
            for (; j <= 100;)
            {
                List<Cell> cellss= new List<Cell>();
                foreach(var stuff in conf.heade)
                {
                    cellss.Add(new Cell(stuff.ToString(),c2));
                }
                cellss[0].text = j.ToString();
                table.TabY.Add(new TabX(cellss));
                j++;
            }
            
         
        }
        

  
        /// <summary>
        /// Focusing the parent panel and then this control on hover lets wheel input reach this
        /// control without a click.
        /// </summary>
        void TableDrw_MouseMove(object sender, MouseEventArgs args)
        {
            
            if (Parent is  Panel)
            {
                (Parent as Panel).Focus();
            }
          
                Focus();
             
            return;
            
        }

        void TableDrw_MouseWheel(object sender, MouseEventArgs args)
        {
            // When all rows fit in the control there is nothing to scroll.
            if (table.Count * conf.CellHeight - Height <= 0)
            {
                return;
            }
            // step is one row height as a fraction of the scrollable pixels. Delta/120 counts
            // whole notches, and its sign is flipped so that wheeling up lowers move. Example:
            // CellHeight 20, 100 rows and height 400 give a step of 20/1600 = 0.0125 per notch.
            double step = (double)conf.CellHeight / (table.Count * conf.CellHeight - Height);
            
            Table tab = this.table;
            tab.move = tab.move + step * (0 - args.Delta / 120);

            Invalidate();
        }


        public void init() 
        {
            conf = TableConfig.CreateTrade("Core.PlugInTest.Table.xml");
            CreateTestDat();
        }

        /// <summary>
        /// These overloads leave conf untouched, so conf must be assigned before the first paint,
        /// because drawing reads it.
        /// </summary>
        public void init(TabHeader header)
        {
            table = new Table(header,new cellFormat(CC.Text3,CC.back,CC.font1,AliType.上或左,AliType.中));
        }

        public void init(TabHeader header,cellFormat defFormat)
        {
            table = new Table(header, defFormat);

        }


        protected override void OnPaint(PaintEventArgs e)
        {
            // Without a table, paint falls back to a single rectangle call and returns before any
            // table drawing.
            if (this.table == null)
            {
                Dr.DrawRectangle(new Rectangle(0,0,Width-1,Height-1),e.Graphics,CC.back);
                return;
            }
            DrawTable(e.Graphics);
            
        }
        void DrawTable(Graphics a)
        {
            this.table.draw(a,this.conf,this);
        }
        
    }
}
