using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace InteractiveLearn
{
    /// <summary>
    /// Helpers for the question text box (its numbers can be picked or dragged), fonts and paths.
    /// </summary>
    static class GUIServices
    {
        static readonly Color NUMBERS_COLOR = Color.Blue;

        /// <summary>
        /// Reads "name,size" or "name,size,style", the form SelectFont saves; the style is
        /// FontStyle's text and may itself hold a comma ("Bold, Italic").
        /// </summary>
        public static Font CreateFontFromString(string fontstr)
        {
            string[] parts = fontstr.Split(new char[] { ',' }, 3);
            FontStyle style = FontStyle.Regular;
            if (parts.Length > 2)
                style = (FontStyle)Enum.Parse(typeof(FontStyle), parts[2]);
            return new Font(parts[0].Trim(), Convert.ToSingle(parts[1]), style);
        }

        /// <summary>
        /// The progress that follows the steps title, such as " (1/3)".
        /// </summary>
        public static string BuildStringStepFromTotal(int done, int total)
        {
            return " (" + done.ToString() + "/" + total.ToString() + ")";
        }

        /// <summary>
        /// Appends the text with its numbers in a colour of their own, so the learner sees what
        /// can be picked or dragged.
        /// </summary>
        public static void AddWhileColor(RichTextBox box, string txt)
        {
            int start = box.TextLength;
            box.AppendText(txt);
            string all = box.Text;
            foreach (Match m in Regex.Matches(all.Substring(start), @"\d+(\.\d+)?"))
            {
                box.Select(start + m.Index, m.Length);
                box.SelectionColor = NUMBERS_COLOR;
            }
            box.Select(0, 0);
        }

        /// <summary>
        /// The y, inside the box, just below the last line of text.
        /// </summary>
        public static int GetBottomLocationOfRTFText(RichTextBox box)
        {
            if (box.TextLength == 0)
                return 0;
            return box.GetPositionFromCharIndex(box.TextLength - 1).Y + box.Font.Height;
        }

        public static bool IsMouseOVerDigit(RichTextBox box, Point p)
        {
            return IsCharInPointIsDigit(box, p);
        }

        /// <summary>
        /// True when the point, in the box's coordinates, lies on a digit's own cell, not merely
        /// nearest to one (past the end of a line, say).
        /// </summary>
        public static bool IsCharInPointIsDigit(RichTextBox box, Point p)
        {
            int idx = GetCharIndexInPoint(box, p);
            return idx >= 0 && char.IsDigit(box.Text[idx]);
        }

        /// <summary>
        /// The whole number under the point ("120", "2.5"); "" where there is none.
        /// </summary>
        public static string GetRTFTextInPosition(RichTextBox box, Point p)
        {
            int idx = GetCharIndexInPoint(box, p);
            string txt = box.Text;
            if (idx < 0 || !char.IsDigit(txt[idx]))
                return "";
            int first = idx, last = idx;
            while (first > 0 && IsNumberChar(txt, first - 1))
                first--;
            while (last < txt.Length - 1 && IsNumberChar(txt, last + 1))
                last++;
            return txt.Substring(first, last - first + 1).Trim('.');
        }

        /// <summary>
        /// Starts a copy drag of the number under the point, as text.
        /// </summary>
        public static void HandleDragRTF(RichTextBox box, Point p)
        {
            string number = GetRTFTextInPosition(box, p);
            if (number != "")
                box.DoDragDrop(number, DragDropEffects.Copy);
        }

        /// <summary>
        /// The control is shown and its screen rectangle holds the screen point.
        /// </summary>
        public static bool IsMouseOverControl(Point screenpoint, Control c)
        {
            return c.Visible && c.RectangleToScreen(c.ClientRectangle).Contains(screenpoint);
        }

        public static void SplitPathToDirFilePair(string path, ref string dir, ref string fname)
        {
            int sep = path.LastIndexOfAny(new char[] { '\\', '/' });
            dir = sep < 0 ? "" : path.Substring(0, sep);
            fname = path.Substring(sep + 1);
        }

        static bool IsNumberChar(string txt, int idx)
        {
            return char.IsDigit(txt[idx]) || txt[idx] == '.';
        }

        /// <summary>
        /// The index of the character whose cell holds the point, or -1. The box may give the
        /// index of the character after the point's own, so that one is tried too.
        /// </summary>
        static int GetCharIndexInPoint(RichTextBox box, Point p)
        {
            int idx = box.GetCharIndexFromPosition(p);
            for (int i = idx; i >= 0 && i >= idx - 1; i--)
            {
                if (i < box.TextLength && GetCharCell(box, i).Contains(p))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// A character's cell reaches to the next character of its line, or as wide as the
        /// character is when it ends the line.
        /// </summary>
        static Rectangle GetCharCell(RichTextBox box, int idx)
        {
            Point cp = box.GetPositionFromCharIndex(idx);
            int width = TextRenderer.MeasureText(box.Text[idx].ToString(), box.Font, Size.Empty, TextFormatFlags.NoPadding).Width;
            if (idx + 1 < box.TextLength)
            {
                Point next = box.GetPositionFromCharIndex(idx + 1);
                if (next.Y == cp.Y && next.X != cp.X)
                    width = next.X - cp.X;
            }
            if (width < 0)
                return new Rectangle(cp.X + width, cp.Y, -width, box.Font.Height);
            return new Rectangle(cp.X, cp.Y, width, box.Font.Height);
        }
    }
}
