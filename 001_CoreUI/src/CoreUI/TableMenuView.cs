/*
 * Subclasses SkyCon without adding members, so every behaviour is inherited.
 */
namespace CoreUI

{
    public class TableMenuView: SkyCon
    {
        public TableMenuView()
        {
        }

        
    }
}
