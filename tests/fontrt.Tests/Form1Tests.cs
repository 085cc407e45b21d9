/*
 * Drives Form1 from xUnit tests without ever showing it. Each test writes a font text to a fresh
 * temp file, passes it to Read_file, a raised click or a simulated drop, and then checks the text
 * of named controls or the saved file. Raise reaches the protected event raisers by reflection.
 * Answer handles the modal dialogs the form opens, using a timer that clicks their buttons from
 * inside the dialog's own message loop. Parallel runs are disabled for the assembly because Answer
 * inspects Application.OpenForms, which all tests share.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Font_Info;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace fontrt.Tests
{
    public class Form1Tests
    {
        /// <summary>
        /// A mono font: its name line comes first, then an $asm block with a four-value header and
        /// one eight-byte row per glyph, each row tagged with its character code, and then trailing
        /// comment lines that Read_file must show in RichTextBox1.
        /// </summary>
        const string Mono = "Font8x8:\n$asm\n.db 1,8,8,0\n.db 0,0,0,0,0,0,0,0 ' 32\n.db 24,24,24,24,24,0,24,0 ' 33\n$end asm\n' by me\n' 2 glyphs\n";
        /// <summary>
        /// A colour font whose name line is second, after a comment line, and whose header has
        /// blanks around the commas; the expected total of 68 equals four header bytes plus 32 × 2,
        /// just as 12 for Mono equals 4 + 8 × 1.
        /// </summary>
        const string Colour = "'Color\nRGB16x16:\n$asm\n.db 2 , 16 , 32 , 0\n.db 1,2 ' 32\n.db 3,4 ' 33\n.db 5,6 ' 34\n$end asm\n' colour comment\n";

        static string Write(string text)
        {
            // A GUID file name keeps each call's file apart from the files of every other test.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".font");
            File.WriteAllText(path, text);
            return path;
        }

        // Calls a protected On... method of the control, which raises its event as Windows Forms does.
        static void Raise(Control control, string on, EventArgs args)
        {
            // GetMethod with NonPublic also finds protected methods declared on base classes such
            // as Control, so the caller passes only the method name.
            control.GetType().GetMethod(on, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { args });
        }

        // Runs start while a timer clicks, in turn, each named button on the modal dialog open on top
        // (or types a named full path into its file name box),
        // and closes any dialog still open after ten seconds. Returns each answered dialog's title and message.
        static List<string> Answer(Action start, params string[] buttons)
        {
            var answered = new List<string>();
            int ticks = 0;
            // A Windows Forms timer ticks only while a message loop runs on this thread, which
            // here is the modal loop of a dialog opened inside start; if no dialog opens, it never
            // ticks and the returned list stays empty.
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    Form open = Application.OpenForms.Cast<Form>().LastOrDefault();
                    if (open == null)
                        return;
                    // Fifty ticks of 200 ms make the ten-second limit; past it, each tick closes
                    // the form on top, one per tick.
                    if (++ticks > 50)
                    {
                        open.Close();
                        return;
                    }
                    // Once every given name is used, next is null and no control matches, so only
                    // the time limit closes any further dialog.
                    string next = answered.Count < buttons.Length ? buttons[answered.Count] : null;
                    // The exact-type check leaves out ComboBox subclasses, and a path is typed
                    // only into a box that already shows a .font name.
                    Control target = open.Controls.Cast<Control>().FirstOrDefault(c => c.Enabled && next != null
                        && (c is Button ? c.Text == next : Path.IsPathRooted(next) && c.GetType() == typeof(ComboBox) && c.Text.EndsWith(".font")));
                    if (target == null)
                        return;
                    // msgbox_text is a private field of the message box form, read by name; a
                    // dialog without it yields an entry that ends after the colon.
                    FieldInfo message = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    answered.Add(open.Text + ": " + message?.GetValue(open));
                    // BeginInvoke defers the click or the typing until this Tick handler returns,
                    // so the dialog closes from its own loop and not from inside the timer
                    // callback.
                    open.BeginInvoke(target is Button ? (Action)((Button)target).PerformClick : () => target.Text = next);
                };
                timer.Start();
                start();
            }
            return answered;
        }

        static string Shown(Form form, string name)
        {
            // Searches nested controls too; a name that is not found throws when the empty result
            // is indexed.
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
                // Carriage returns are removed so the check holds whatever line endings the box
                // stores.
                Assert.Equal("' by me\n' 2 glyphs\n", Shown(form, "RichTextBox1").Replace("\r", ""));

                form.Read_file(Write(Colour));
                Assert.Equal("Font is Color with 2 items", Shown(form, "Label1"));
                Assert.Equal("Height 2 bytes. Width 16 pixels. Total 68 bytes long.", Shown(form, "Label4"));
                Assert.Equal("RGB16x16", Shown(form, "TextBox2"));
                Assert.Equal("' colour comment\n", Shown(form, "RichTextBox1").Replace("\r", ""));
            }
        }
    
        [Fact]
        public void Save_writes_the_new_name_on_the_name_line()
        {
            foreach (string font in new[] { Mono, Colour })
            {
                // The mono font is saved over itself, the colour font under a new file name, which gets the loaded font.
                string path = Write(font), saved = font == Mono ? path : Path.ChangeExtension(path, ".new.font");
                using (var form = new Form1())
                {
                    form.Read_file(path);
                    form.Controls.Find("TextBox2", true)[0].Text = "NewName";
                    // For Mono, the dialog's Save keeps the loaded path and OK then answers a
                    // message box; for the colour font, the new path is typed in before Save.
                    Answer(() => Raise(form.Controls.Find("Btn_save", true)[0], "OnClick", EventArgs.Empty), font == Mono ? new[] { "Save", "OK" } : new[] { saved, "Save" });
                }
                // TrimEnd drops the final newline so that Split yields no trailing empty line,
                // which ReadAllLines would not return.
                string[] before = font.TrimEnd('\n').Split('\n');
                // The name line is at index 1 in the colour font because its first line is a
                // comment.
                before[font == Colour ? 1 : 0] = "NewName:";
                Assert.Equal(before, File.ReadAllLines(saved));
                // Saving under a new name must leave the colour font's source file untouched.
                if (saved != path)
                    Assert.Equal(font, File.ReadAllText(path));
            }
        }

        [Fact]
        public void Dropped_file_is_read()
        {
            using (var form = new Form1())
            {
                // The drop carries one path under FileDrop and allows every effect, so the form
                // must pick Copy itself in DragEnter.
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { Write(Mono) }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                Raise(form, "OnDragEnter", drop);
                Assert.Equal(DragDropEffects.Copy, drop.Effect);
                Raise(form, "OnDragDrop", drop);
                Assert.Equal("Font is Mono with 1 items", Shown(form, "Label1"));
                Assert.Equal("Font8x8", Shown(form, "TextBox2"));
            }
        }

        [Fact]
        public void Not_a_font_shows_something_went_wrong()
        {
            using (var form = new Form1())
            {
                string path = Write("hello\nworld\n");
                // Exactly one dialog, titled Sorry, must appear, and Label1 must show no font
                // summary afterwards.
                Assert.Equal(new[] { "Sorry: Something went wrong" }, Answer(() => form.Read_file(path), "OK"));
                Assert.Equal("Color or Mono", Shown(form, "Label1"));
            }
        }
    }
}
