/*
 * Shows values, plain and nested lists, script lists (列表) and arrays to the user through one of
 * two channels: a message box or Steep.SteepShow. Each typed method first turns its input into
 * text with a TextConverter method, then passes that text to ShowMessage or ShowSteepText.
 * Formatting therefore lives in TextConverter, and the display route is chosen only by which
 * method is called. No state is kept between calls.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CoreSYS;
using Sky.Script;
using ValueConversion;

#pragma warning disable CS1591


namespace MessageDisplay
{
    internal class MessageBoxHelper
    {
        public static void ShowMessage(object value)
        {
            // The caption is the resource string table entry 25432; a null value makes ToString
            // throw here, as it does in ShowSteepText.
            MessageBox.Show(value.ToString(), Resources2.StringTable.GetString(25432), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        public static void ShowList<T>(List<T> list)
        {
            ShowMessage(TextConverter.SystemListToText<T>(list));
        }

        public static void ShowNestedList<T>(List<List<T>> list)
        {
            ShowMessage(TextConverter.NestedSystemListToText<T>(list));
        }

        /// <summary>
        /// Script lists use ListToText and NestedListToText, separate from the converters used for
        /// plain List&lt;T&gt; above.
        /// </summary>
        public static void ShowScriptList<T>(列表<T> list)
        {
            ShowMessage(TextConverter.ListToText<T>(list));
        }

        public static void ShowScriptNestedList<T>(列表<列表<T>> list)
        {
            ShowMessage(TextConverter.NestedListToText<T>(list));
        }

        public static void ShowArray<T>(T[] array)
        {
            ShowMessage(TextConverter.ArrayToText<T>(array));
        }

        public static void ShowMatrix<T>(T[,] array)
        {
            // Two-dimensional arrays go through MatrixToText, while jagged arrays use
            // JaggedArrayToText.
            ShowMessage(TextConverter.MatrixToText<T>(array));
        }

        public static void ShowJaggedArray<T>(T[][] array)
        {
            ShowMessage(TextConverter.JaggedArrayToText<T>(array));
        }

        public static void ShowSteepText(object value)
        {
            SendToSteep(value.ToString());
        }

        public static void ShowSteepList<T>(List<T> list)
        {
            ShowSteepText(TextConverter.SystemListToText<T>(list));
        }

        public static void ShowSteepNestedList<T>(List<List<T>> list)
        {
            ShowSteepText(TextConverter.NestedSystemListToText<T>(list));
        }

        public static void ShowSteepScriptList<T>(列表<T> list)
        {
            ShowSteepText(TextConverter.ListToText<T>(list));
        }

        public static void ShowSteepScriptNestedList<T>(列表<列表<T>> list)
        {
            ShowSteepText(TextConverter.NestedListToText<T>(list));
        }

        public static void ShowSteepArray<T>(T[] array)
        {
            ShowSteepText(TextConverter.ArrayToText<T>(array));
        }

        public static void ShowSteepMatrix<T>(T[,] array)
        {
            ShowSteepText(TextConverter.MatrixToText<T>(array));
        }

        public static void ShowSteepJaggedArray<T>(T[][] array)
        {
            ShowSteepText(TextConverter.JaggedArrayToText<T>(array));
        }

        internal static void SendToSteep(object value)
        {
            // The cast needs a string at run time; ShowSteepText always passes one, since it calls
            // ToString first.
            Steep.SteepShow((string)value);
        }
    }
}
