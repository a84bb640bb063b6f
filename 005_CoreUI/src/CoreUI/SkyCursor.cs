/*
 * Keeps one shared set of cursor slots and loads cursors from files through a native Win32 call. A
 * single instance is created by the static constructor and reached through the static field. Every
 * slot starts null and is filled only when callers use the property setters. GetCursor is the
 * loading path: it reads a cursor file into a native handle and puts that handle into a Windows
 * Forms Cursor object, which callers can then assign to a slot.
 */
using CoreSYS;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;

namespace CoreUI
{
    /// <summary>
    /// Holds the cursor slots as plain instance state; nothing here assigns them, so reading a slot
    /// before a caller sets it returns null.
    /// </summary>
    public class SkyCursor
    {
        /// <summary>
        /// Created once by the static constructor; the field is public and writable, so callers may
        /// replace the shared instance.
        /// </summary>
        public static SkyCursor cur;

        /// <summary>
        /// Win32 import that takes a file path and returns a native cursor handle, or a zero handle
        /// when the file cannot be loaded.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr LoadCursorFromFile(String str);

        private Cursor start;

        private Cursor grip;

        private Cursor pitch;

        private Cursor arrow;

        private Cursor cross;

        private Cursor hand;

        private Cursor handwriting;

        private Cursor iBeam;

        private Cursor no;

        private Cursor sizeAll;

        private Cursor sizeNESW;

        private Cursor sizeNS;

        private Cursor sizeNWSE;

        private Cursor sizeWE;

        private Cursor upArrow;

        private Cursor help;

        private Cursor appStarting;

        private Cursor wait;


        /// <summary>
        /// Each property below only stores or returns its field, with no checks, so null values and
        /// repeated assignments are accepted as given.
        /// </summary>
        public Cursor Start
        {
            get
            {
                return this.start;
            }
            set
            {
                this.start = value;
            }
        }

        public Cursor Grip
        {
            get
            {
                return this.grip;
            }
            set
            {
                this.grip = value;
            }
        }

        public Cursor Pitch
        {
            get
            {
                return this.pitch;
            }
            set
            {
                this.pitch = value;
            }
        }

        public Cursor Arrow
        {
            get
            {
                return this.arrow;
            }
            set
            {
                this.arrow = value;
            }
        }

        public Cursor Cross
        {
            get
            {
                return this.cross;
            }
            set
            {
                this.cross = value;
            }
        }

        public Cursor Hand
        {
            get
            {
                return this.hand;
            }
            set
            {
                this.hand = value;
            }
        }

        public Cursor Handwriting
        {
            get
            {
                return this.handwriting;
            }
            set
            {
                this.handwriting = value;
            }
        }

        public Cursor IBeam
        {
            get
            {
                return this.iBeam;
            }
            set
            {
                this.iBeam = value;
            }
        }

        public Cursor NO
        {
            get
            {
                return this.no;
            }
            set
            {
                this.no = value;
            }
        }

        public Cursor SizeAll
        {
            get
            {
                return this.sizeAll;
            }
            set
            {
                this.sizeAll = value;
            }
        }

        public Cursor SizeNESW
        {
            get
            {
                return this.sizeNESW;
            }
            set
            {
                this.sizeNESW = value;
            }
        }

        public Cursor SizeNS
        {
            get
            {
                return this.sizeNS;
            }
            set
            {
                this.sizeNS = value;
            }
        }

        public Cursor SizeNWSE
        {
            get
            {
                return this.sizeNWSE;
            }
            set
            {
                this.sizeNWSE = value;
            }
        }

        public Cursor SizeWE
        {
            get
            {
                return this.sizeWE;
            }
            set
            {
                this.sizeWE = value;
            }
        }

        public Cursor UpArrow
        {
            get
            {
                return this.upArrow;
            }
            set
            {
                this.upArrow = value;
            }
        }

        public Cursor Help
        {
            get
            {
                return this.help;
            }
            set
            {
                this.help = value;
            }
        }

        public Cursor AppStarting
        {
            get
            {
                return this.appStarting;
            }
            set
            {
                this.appStarting = value;
            }
        }

        public Cursor Wait
        {
            get
            {
                return this.wait;
            }
            set
            {
                this.wait = value;
            }
        }


        /// <summary>
        /// Returns a Cursor for the file at the given path; the result carries the handle from the
        /// native load, not the current cursor's handle.
        /// </summary>
        public static Cursor GetCursor(String CurFilePath)
        {
            // The object starts out wrapping the current cursor's handle, which is overwritten two
            // lines below, so callers do not get the current cursor back.
            Cursor cursor = new Cursor(Cursor.Current.Handle);
            IntPtr intPtr = LoadCursorFromFile(CurFilePath);
            // Reflection writes the non-public instance field named handle; if no field with that
            // exact name exists, InvokeMember throws instead of returning.
            cursor.GetType().InvokeMember("handle", (BindingFlags.SetField | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public), (Binder)null, cursor, new object[] { intPtr });
            return cursor;
        }

        /// <summary>
        /// Runs once, before any static member is first used, so the shared instance exists before
        /// any caller first reads it.
        /// </summary>
        static SkyCursor()
        {
            cur = new SkyCursor();
        }
    }
}
