/*
 * Groups named key/value parameter entries with drawing objects, two corner points and named point
 * lists. A group is built from parallel key and value lists, and Add appends further pairs only
 * when the name passed in equals GroupName. Computed properties count entries whose value is "??",
 * turn values into doubles and sum them. Del calls Del on each held object, then on PrimaryObject.
 */
using System.Collections.Generic;
using ValneBex.GisBase;
using LanveRix.Engine.CadDatOp;

namespace LanriNex.Tool
{
    public partial class ParamEntry
    {
        public string Key;
        public string Value;

        public ParamEntry()
        {
        }

        public ParamEntry(string key, string value)
        {
            Key = key;
            Value = value;
        }
    }

    public class ParamGroup
    {
        public string GroupName = "";
        public List<ParamEntry> Params;

        public List<ObjDat> Objects = new List<ObjDat>();

        public ObjDat PrimaryObject;
        public Point3d2 FirstCorner;
        public Point3d2 SecondCorner;
        public List<PointRecord> Records = new List<PointRecord>();
        

        /// <summary>
        /// ftxs needs at least gjm.Count items or ftxs[i] throws; any extra values are ignored.
        /// </summary>
        public ParamGroup(string bsm, List<string> gjm, List<string> ftxs)
        {
            Params = new List<ParamEntry>();
            this.GroupName = bsm;
            for (var i = 0; i < gjm.Count; i++)
            {
                Params.Add(new ParamEntry(gjm[i], ftxs[i]));
            }
        }

        /// <summary>
        /// Returns false and leaves Params unchanged when bsm differs from GroupName, so callers
        /// can try each group in turn.
        /// </summary>
        public bool Add(string bsm, string gjm, string ftxs)
        {
            if (this.GroupName == bsm)
            {
                Params.Add(new ParamEntry(gjm, ftxs));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Counts entries whose Value is exactly "??"; every other value, null included, is
        /// skipped.
        /// </summary>
        public int MatchingCount
        {
            get
            {
                var unknownCount = 0;
                foreach (var v in Params)
                {
                    if (v.Value == "??")
                    {
                        unknownCount++;
                    }
                }
                return unknownCount;
            }
        }


        /// <summary>
        /// Yields one double per entry in Params order, with 0 for text TryParse rejects; values
        /// "2.5", "??" and "x" give 2.5, 0 and 0.
        /// </summary>
        public List<double> NumericValues
        {
            get
            {
                List<double> nums = new List<double>();
                foreach (var v in Params)
                {
                    var n = 0.0;
                    if (!double.TryParse(v.Value, out n))
                    {
                        n = 0.0;
                    }
                    nums.Add(n);

                }

                return nums;
            }
        }

        /// <summary>
        /// Sums NumericValues, so unparsable values add nothing; "2.5", "??" and "4" give 6.5.
        /// </summary>
        public double ftxsCout
        {
            get
            {
                var cout = 0.0;
                foreach (var v in NumericValues)
                {
                    cout = cout + v;
                }
                return cout;
            }
        }

        public bool HasCorners
        {
            get
            {
                // Either corner being set is enough; the object casts compare references and skip
                // any == overload on Point3d2.
                if ((object)FirstCorner != null || (object)SecondCorner != null)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// False as soon as a record is null or has null okps; an empty Records list gives true.
        /// </summary>
        public bool AllRecordsValid
        {
            get
            {
                foreach (var v in Records)
                {
                    if (v != null)
                    {
                        if (v.okps == null)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }                              
                }
                return true;
            }  

           
        }
       

        /// <summary>
        /// The Objects list is not cleared, so a later call reaches the same objects again.
        /// </summary>
        public void Del()
        {
            foreach (var v in Objects)
            {
                v.Del();
            }

            if (PrimaryObject != null)
            {
                PrimaryObject.Del();
            }
        }
    }

    public class PointRecord
    {
        public List<Point3d2> okps;
        public string Name;
        public PointRecord(List<Point3d2> okps,string gjm)
        {
            this.okps = okps;
            this.Name = gjm;
        }
    }
}
