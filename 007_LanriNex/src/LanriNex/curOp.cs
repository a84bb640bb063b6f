/*
 * Finds the curDat record whose code entity has the same ObjectId.OldId as a given entity, then
 * returns that record's entity list or its first entry.
 */
using Autodesk.AutoCAD.DatabaseServices;
using System.Collections.Generic;

namespace LanriNex
{
    public class curOp
    {
        public List<curDat> curs;
        public List<Entity> Find(Entity en)
        {
            foreach(var code in curs)
            {
                // Matches on the OldId value, not by reference; the first matching record wins.
                if(code.code.ObjectId.OldId==en.ObjectId.OldId)
                {
                    return code.curs;
                }
            }
            return null;
        }
        public Entity FindOne(Entity en)
        {
            foreach (var code in curs)
            {
                if (code.code.ObjectId.OldId == en.ObjectId.OldId)
                {
                    // An empty list returns null, the same as no match.
                    if (code.curs.Count==0) return null;
                    return code.curs[0];
                }
            }
            return null;
        }
        public curOp(List<curDat> curs)
        {
            this.curs = new List<curDat>();
            this.curs = curs;
        }
    }
}
