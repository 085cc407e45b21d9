// Stand-in for the VB runtime (Microsoft.VisualBasic.dll), which Debian's Mono does not ship.
// It holds only the members that src/fontrt/Form1.cs calls.
using System;
using System.Globalization;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DesignerGeneratedAttribute : Attribute
    {
    }
}

namespace Microsoft.VisualBasic
{
    public enum MsgBoxStyle
    {
        OkOnly = 0
    }

    public static class Conversion
    {
        // The number at the start of the text, blanks skipped; 0 where there is none.
        public static double Val(string InputStr)
        {
            string text = (InputStr ?? "").TrimStart();
            int length = 0;
            if (length < text.Length && (text[length] == '+' || text[length] == '-'))
                length++;
            // Stops at the first blank after the leading ones and reads no exponent or &H form,
            // unlike Microsoft.VisualBasic's Val, which skips inner blanks and reads both.
            while (length < text.Length && char.IsDigit(text[length]))
                length++;
            if (length < text.Length && text[length] == '.')
                length++;
            while (length < text.Length && char.IsDigit(text[length]))
                length++;
            double value;
            return double.TryParse(text.Substring(0, length), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0d;
        }
    }

    public static class Interaction
    {
        public static void MsgBox(string Prompt, MsgBoxStyle Buttons, string Title)
        {
            MessageBox.Show(Prompt, Title, (MessageBoxButtons)Buttons);
        }
    }
}
