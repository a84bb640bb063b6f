/*
 * Copies named symbol-table records from the database at CadUtil.db into a separate output
 * database, skipping any record whose name already exists there regardless of case. It also
 * appends, erases and looks up entities in that output database. Every method works through the
 * shared fields: outDatabase, ActiveTransaction, BlockTableRef and CurrentBlockTableRecord must be
 * set before any method is called. Copying and entity edits happen inside ActiveTransaction, which
 * Close commits, and Save or SaveAs writes the output database to disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using LanriNex.Engine.Exp;
using LanveRix;

namespace LanriNex.CADBase.Engine
{
    public class DwgDataOp
    {
        /// <summary>
        /// Destination database; its table ids are opened through ActiveTransaction, and it is
        /// saved and disposed here.
        /// </summary>
        private Database outDatabase;
        public Transaction ActiveTransaction;
        public BlockTable BlockTableRef;
        public BlockTableRecord CurrentBlockTableRecord;

        /// <summary>
        /// Runs Copy once per table kind, pairing each output table with the same kind of table in
        /// CadUtil.db, from linetypes through viewports.
        /// </summary>
        public void CopyTable()
        {
            this.Copy(this.outDatabase.LinetypeTableId, CadUtil.db.LinetypeTableId);
            this.Copy(this.outDatabase.TextStyleTableId, CadUtil.db.TextStyleTableId);
            this.Copy(this.outDatabase.BlockTableId, CadUtil.db.BlockTableId);
            this.Copy(this.outDatabase.DimStyleTableId, CadUtil.db.DimStyleTableId);
            this.Copy(this.outDatabase.LayerTableId, CadUtil.db.LayerTableId);
            this.Copy(this.outDatabase.RegAppTableId, CadUtil.db.RegAppTableId);
            this.Copy(this.outDatabase.UcsTableId, CadUtil.db.UcsTableId);
            this.Copy(this.outDatabase.ViewportTableId, CadUtil.db.ViewportTableId);
        }

        public void CopyLineType()
        {
            // Record names already in the output linetype table are gathered first, so each
            // candidate below is only a name lookup.
            LinetypeTable table = (LinetypeTable)this.ActiveTransaction.GetObject(this.outDatabase.LinetypeTableId, OpenMode.ForWrite, false);
            List<string> names = new List<string>();
            foreach (ObjectId id in table)
            {
                LinetypeTableRecord record = (LinetypeTableRecord)this.ActiveTransaction.GetObject(id, OpenMode.ForWrite);
                names.Add(record.Name);
            }
            // Each entry's line record is cloned and added only when no existing name matches; for
            // example, an existing "Continuous" blocks a candidate named "CONTINUOUS".
            foreach (LintTypeCAD lineType in CadUtil.TabOps.line.objs)
            {
                LinetypeMatcher matcher = new LinetypeMatcher();
                matcher.lint = lineType;
                if (names.Where(new Func<string, bool>(matcher.MatchesLinetypeName)).Count() != 0)
                {
                    continue;
                }
                MessageBox.Show(matcher.lint.line.Name);
                LinetypeTableRecord copy = matcher.lint.line.Clone() as LinetypeTableRecord;
                table.Add(copy);
                this.ActiveTransaction.AddNewlyCreatedDBObject(copy, true);
            }
        }

        /// <summary>
        /// Clones into the output table every source record whose name is not already there; for
        /// example, with output {"0"} and source {"0","Walls"}, only "Walls" is cloned.
        /// </summary>
        public void Copy(ObjectId outTableID, ObjectId codeTableID)
        {
            IEnumerable outTable = (IEnumerable)this.ActiveTransaction.GetObject(outTableID, OpenMode.ForWrite, false);
            SymbolTable table = outTable as SymbolTable;
            List<string> names = new List<string>();
            foreach (ObjectId id in outTable)
            {
                SymbolTableRecord record = (SymbolTableRecord)this.ActiveTransaction.GetObject(id, OpenMode.ForWrite);
                names.Add(record.Name);
            }
            // Source records are read through CadUtil.CurrentTransaction, not ActiveTransaction,
            // because they belong to the other database.
            IEnumerable codeTable = (IEnumerable)CadUtil.CurrentTransaction.GetObject(codeTableID, OpenMode.ForRead, false);
            ObjectIdCollection cloneIds = new ObjectIdCollection();
            foreach (ObjectId id in codeTable)
            {
                RecordMatcher matcher = new RecordMatcher();
                matcher.fobj = (SymbolTableRecord)CadUtil.CurrentTransaction.GetObject(id, OpenMode.ForRead);
                if (names.Where(new Func<string, bool>(matcher.MatchesRecordName)).Count() != 0)
                {
                    continue;
                }
                // The record is collected and then cloned into the external table across
                // databases, so its references are translated to the external database.
                cloneIds.Add(id);
            }
            // An empty collection skips the clone call entirely; DuplicateRecordCloning.Ignore
            // additionally leaves any remaining name clash untouched in the output.
            if (cloneIds.Count != 0)
            {
                CadUtil.db.WblockCloneObjects(cloneIds, outTableID, new IdMapping(), DuplicateRecordCloning.Ignore, false);
            }
        }

        public void Save()
        {
            this.outDatabase.Save();
        }

        public void SaveAs(string file)
        {
            // Writes a copy of the output database in the AC1800 DWG format.
            this.outDatabase.SaveAs(file, DwgVersion.AC1800);
        }

        /// <summary>
        /// Closes the block objects and then commits ActiveTransaction, which makes appended,
        /// erased and cloned objects permanent.
        /// </summary>
        public void Close()
        {
            this.CurrentBlockTableRecord.Close();
            this.BlockTableRef.Close();
            this.ActiveTransaction.Commit();
        }

        public void Dispose()
        {
            this.CurrentBlockTableRecord.Dispose();
            this.BlockTableRef.Dispose();
            this.BlockTableRef.Dispose();
            this.outDatabase.Dispose();
        }

        /// <summary>
        /// Appends to CurrentBlockTableRecord and registers the entity with ActiveTransaction; null
        /// returns false without touching either.
        /// </summary>
        public bool AddEn_(Entity en)
        {
            if (en == null)
            {
                return false;
            }
            this.CurrentBlockTableRecord.AppendEntity(en);
            this.ActiveTransaction.AddNewlyCreatedDBObject(en, true);
            return true;
        }

        public bool DelEn_(Entity en)
        {
            if (en == null)
            {
                return false;
            }
            // Reopens the entity by its ObjectId for write through ActiveTransaction; if that
            // lookup fails, the method returns false instead of erasing.
            en = this.GetEn_(en.ObjectId, OpenMode.ForWrite);
            if (en == null)
            {
                return false;
            }
            en.Erase(true);
            return true;
        }

        public DBObject GetDB_(ObjectId id, OpenMode mode = OpenMode.ForWrite)
        {
            DBObject obj;
            // Any exception from GetObject, such as an invalid or erased id, becomes a null result
            // rather than propagating.
            try
            {
                obj = this.ActiveTransaction.GetObject(id, mode);
            }
            catch (System.Exception)
            {
                obj = null;
            }
            return obj;
        }

        public Entity GetEn_(ObjectId id, OpenMode mode = OpenMode.ForWrite)
        {
            DBObject obj = this.GetDB_(id, mode);
            if (obj != null)
            {
                // An object that is not an Entity makes this cast throw an InvalidCastException.
                return (Entity)obj;
            }
            return null;
        }

        private sealed class LinetypeMatcher
        {
            public LintTypeCAD lint;

            internal bool MatchesLinetypeName(string t)
            {
                // Both names are upper-cased with the current culture, so matching ignores case.
                return t.ToUpper() == this.lint.line.Name.ToUpper();
            }
        }

        private sealed class RecordMatcher
        {
            public SymbolTableRecord fobj;

            internal bool MatchesRecordName(string t)
            {
                return t.ToUpper() == this.fobj.Name.ToUpper();
            }
        }
    }
}
