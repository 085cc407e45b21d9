using System.IO;
using System.Windows.Forms;
using Font_Info;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fontrt.Tests
{
    public class Form1Tests
    {
        const string Mono = "Font8x8:\n$asm\n.db 1,8,8,0\n.db 0,0,0,0,0,0,0,0 ' 32\n.db 24,24,24,24,24,0,24,0 ' 33\n$end asm\n' by me\n' 2 glyphs\n";
        const string Colour = "'Color\nRGB16x16:\n$asm\n.db 2 , 16 , 32 , 0\n.db 1,2 ' 32\n.db 3,4 ' 33\n.db 5,6 ' 34\n$end asm\n' colour comment\n";

        static string Write(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        static string Shown(Form form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        [Fact]
        public void Read_file_shows_mono_and_colour_fonts()
        {
            using (var form = new Form1())
            {
                form.Read_file(Write(Mono));
                Assert.Equal("Font is Mono with 1 items", Shown(form, "Label1"));
                Assert.Equal("Height 1 bytes. Width 8 pixels. Total 12 bytes long.", Shown(form, "Label4"));
                Assert.Equal("Font8x8", Shown(form, "TextBox2"));
                Assert.Equal("' by me\n' 2 glyphs\n", Shown(form, "RichTextBox1").Replace("\r", ""));

                form.Read_file(Write(Colour));
                Assert.Equal("Font is Color with 2 items", Shown(form, "Label1"));
                Assert.Equal("Height 2 bytes. Width 16 pixels. Total 68 bytes long.", Shown(form, "Label4"));
                Assert.Equal("RGB16x16", Shown(form, "TextBox2"));
                Assert.Equal("' colour comment\n", Shown(form, "RichTextBox1").Replace("\r", ""));
            }
        }
    }
}
