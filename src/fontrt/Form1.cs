/*
 * Loads a text font file, finds the block between the "$asm" and "$end asm" lines, and shows the
 * item count, the size figures from the line after "$asm", and the trailing lines as comments. A
 * file can come from command-line arguments at load, the Open dialog, or a drag onto the form, and
 * every route goes through Read_file. Read_file records the path and whether the first line marks
 * a color font. Save needs both values, so it only works after a successful load: it rereads that
 * path, replaces the name line that the flag selects, and writes all lines to the chosen target.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Font_Info
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public class Form1 : System.Windows.Forms.Form
    {
        internal System.ComponentModel.IContainer components;
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Only managed disposal releases the designer container, and the finally block
                // runs base disposal even if that call throws.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }

        }
        #region Designer

        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            Button1 = new Button();
            TextBox1 = new TextBox();
            OpenFileDialog1 = new OpenFileDialog();
            Label1 = new Label();
            GroupBox1 = new GroupBox();
            TextBox2 = new TextBox();
            Label2 = new Label();
            RichTextBox1 = new RichTextBox();
            GroupBox2 = new GroupBox();
            Label3 = new Label();
            Btn_save = new Button();
            Label4 = new Label();
            SaveFileDialog1 = new SaveFileDialog();
            LinkLabel1 = new LinkLabel();
            Button1.Click += Button1_Click;
            OpenFileDialog1.FileOk += OpenFileDialog1_FileOk;
            TextBox2.TextChanged += TextBox2_TextChanged;
            Btn_save.Click += Btn_save_Click;
            LinkLabel1.LinkClicked += LinkLabel1_LinkClicked;
            GroupBox1.SuspendLayout();
            GroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Button1
            // 
            Button1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Button1.ForeColor = Color.FromArgb(0, 192, 0);
            Button1.Location = new Point(288, 51);
            Button1.Name = "Button1";
            Button1.Size = new Size(116, 36);
            Button1.TabIndex = 0;
            Button1.Text = "Open";
            Button1.UseVisualStyleBackColor = true;
            // 
            // TextBox1
            // 
            TextBox1.Location = new Point(4, 15);
            TextBox1.Name = "TextBox1";
            TextBox1.Size = new Size(382, 20);
            TextBox1.TabIndex = 1;
            // 
            // OpenFileDialog1
            // 
            OpenFileDialog1.FileName = "Select font file";
            OpenFileDialog1.Filter = "Font files|*.font";
            // 
            // Label1
            // 
            Label1.AutoSize = true;
            Label1.Font = new Font("Microsoft Sans Serif", 11f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Label1.Location = new Point(12, 51);
            Label1.Name = "Label1";
            Label1.Size = new Size(119, 18);
            Label1.TabIndex = 3;
            Label1.Text = "Color or Mono";
            // 
            // GroupBox1
            // 
            GroupBox1.Controls.Add(TextBox1);
            GroupBox1.Location = new Point(12, 3);
            GroupBox1.Name = "GroupBox1";
            GroupBox1.Size = new Size(392, 45);
            GroupBox1.TabIndex = 4;
            GroupBox1.TabStop = false;
            GroupBox1.Text = "File path and name";
            // 
            // TextBox2
            // 
            TextBox2.Font = new Font("Microsoft Sans Serif", 10f, FontStyle.Regular, GraphicsUnit.Point, 238);
            TextBox2.Location = new Point(106, 100);
            TextBox2.Name = "TextBox2";
            TextBox2.Size = new Size(94, 23);
            TextBox2.TabIndex = 5;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.Location = new Point(12, 105);
            Label2.Name = "Label2";
            Label2.Size = new Size(88, 13);
            Label2.TabIndex = 6;
            Label2.Text = "Font/Label name";
            // 
            // RichTextBox1
            // 
            RichTextBox1.Location = new Point(6, 19);
            RichTextBox1.Name = "RichTextBox1";
            RichTextBox1.ReadOnly = true;
            RichTextBox1.Size = new Size(370, 44);
            RichTextBox1.TabIndex = 7;
            RichTextBox1.Text = "";
            // 
            // GroupBox2
            // 
            GroupBox2.Controls.Add(RichTextBox1);
            GroupBox2.Location = new Point(16, 134);
            GroupBox2.Name = "GroupBox2";
            GroupBox2.Size = new Size(382, 73);
            GroupBox2.TabIndex = 9;
            GroupBox2.TabStop = false;
            GroupBox2.Text = "Comments";
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.Location = new Point(206, 105);
            Label3.Name = "Label3";
            Label3.Size = new Size(67, 13);
            Label3.TabIndex = 11;
            Label3.Text = "<- Quick edit";
            // 
            // Btn_save
            // 
            Btn_save.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 238);
            Btn_save.ForeColor = Color.FromArgb(0, 192, 0);
            Btn_save.Location = new Point(288, 94);
            Btn_save.Name = "Btn_save";
            Btn_save.Size = new Size(115, 34);
            Btn_save.TabIndex = 12;
            Btn_save.Text = "Save";
            Btn_save.UseVisualStyleBackColor = true;
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.ForeColor = Color.Blue;
            Label4.Location = new Point(9, 74);
            Label4.Name = "Label4";
            Label4.Size = new Size(32, 13);
            Label4.TabIndex = 13;
            Label4.Text = "Sizes";
            // 
            // SaveFileDialog1
            // 
            SaveFileDialog1.Filter = "Font files|*.font";
            // 
            // LinkLabel1
            // 
            LinkLabel1.AutoSize = true;
            LinkLabel1.Location = new Point(360, 210);
            LinkLabel1.Name = "LinkLabel1";
            LinkLabel1.Size = new Size(32, 13);
            LinkLabel1.TabIndex = 14;
            LinkLabel1.TabStop = true;
            LinkLabel1.Text = "INFO";
            // 
            // Form1
            //             
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(415, 226);
            Controls.Add(LinkLabel1);
            Controls.Add(Label4);
            Controls.Add(Btn_save);
            Controls.Add(Label3);
            Controls.Add(GroupBox2);
            Controls.Add(Label2);
            Controls.Add(TextBox2);
            Controls.Add(GroupBox1);
            Controls.Add(Label1);
            Controls.Add(Button1);
            Name = "Form1";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Font Info for Bascom by SOLRAZO";
            GroupBox1.ResumeLayout(false);
            GroupBox1.PerformLayout();
            GroupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        internal Button Button1;
        internal TextBox TextBox1;
        internal OpenFileDialog OpenFileDialog1;
        internal Label Label1;
        internal GroupBox GroupBox1;
        internal TextBox TextBox2;
        internal Label Label2;
        internal RichTextBox RichTextBox1;
        internal GroupBox GroupBox2;
        internal Label Label3;
        internal Button Btn_save;
        internal Label Label4;
        internal SaveFileDialog SaveFileDialog1;
        internal LinkLabel LinkLabel1;
        #endregion

        public Form1()
        {
            // The drag handlers are wired here, but drops are only accepted once Form1_Load sets
            // AllowDrop.
            DragDrop += Form1_DragDrop;
            DragEnter += Form1_DragEnter;
            Load += Form1_Load;
            InitializeComponent();
        }
        private bool color_flag = false;

        private int items;
        private string font_name;
        private string line;
        private int _start;
        private int _end;
        List<string> allLines;
        private void Form1_Load(object sender, System.EventArgs e)
        {
            AllowDrop = true;
            // Save stays disabled until TextBox2's text changes, which a load that shows a new
            // name also triggers.
            Btn_save.Enabled = false;

            // Skip(1) drops the executable path, and each remaining argument is loaded in turn, so
            // the last readable file is the one shown.
            foreach (var arg in Environment.GetCommandLineArgs().Skip(1))
            {
                Read_file(arg);
            }
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog1.ShowDialog();
        }
        private void OpenFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Read_file(OpenFileDialog1.FileName);
        }
        private string file_name_s;
        public void Read_file(string file_name)
        {
            // The path is stored before the try so that the catch can clear it when a load fails.
            file_name_s = file_name;
            try
            {
                RichTextBox1.Clear();
                TextBox1.Text = file_name;

                // read file with all lines
                using (var reader = new System.IO.StreamReader(file_name))
                {
                    allLines = new List<string>();
                    while (!reader.EndOfStream)
                        allLines.Add(reader.ReadLine());
                }

                // get the data from file
                _start = 0;
                _end = 0;
                // If a marker appears more than once, its last occurrence wins, and a missing
                // marker leaves its index at 0.
                for (int line_index = 0; line_index < allLines.Count; line_index++)
                {
                    line = allLines[line_index];
                    if (line == "$asm")
                    {
                        _start = line_index;
                    }
                    else if (line == "$end asm")
                    {
                        _end = line_index;
                    }
                }

                // For example, "$asm" at index 10 and "$end asm" at 110 give 110 - 10 - 3 = 97
                // items.
                this.items = _end - _start - 3;
                // The first four characters are removed, and the rest is split on commas into
                // height, width and a per-item byte count.
                line = allLines[_start + 1].Remove(0, 4);
                string[] parts = line.Split(',');

                // Conversion.Val reads leading numeric text and yields 0 when there is none. For
                // the total, parts "16,8,32" with 97 items give 32 * 97 + 4 = 3108.
                int height = (int)Math.Round(Conversion.Val(parts[0]));
                int width = (int)Math.Round(Conversion.Val(parts[1]));
                int total = (int)Math.Round(Conversion.Val(parts[2]) * this.items + 4d);
                Label4.Text = "Height " + height + " bytes. Width " + width + " pixels. Total " + total + " bytes long.";

                // Every line after "$end asm" is shown as a comment, each followed by CRLF.
                for (int line_index = _end + 1; line_index < allLines.Count; line_index++)
                    RichTextBox1.AppendText(allLines[line_index] + "\r\n");

                // In a color file the name is on the second line, and otherwise it is on the
                // first. Its last character is dropped, and Save appends a colon back.
                if (allLines[0] == "'Color")
                {
                    Label1.ForeColor = Color.Red;
                    Label1.Text = "Font is Color with " + this.items.ToString() + " items";
                    color_flag = true;
                    font_name = allLines[1];
                    TextBox2.Text = font_name.Remove(font_name.Length - 1);
                }
                else
                {
                    Label1.ForeColor = Color.Black;
                    Label1.Text = "Font is Mono with " + this.items.ToString() + " items";
                    color_flag = false;
                    font_name = allLines[0];
                    font_name = font_name.Remove(font_name.Length - 1);
                    TextBox2.Text = font_name;
                }
            }
            catch (Exception)
            {
                // Clearing the path keeps Save from reusing the previous file's path after a
                // failed load.
                file_name_s = null;
                Interaction.MsgBox("Something went wrong", MsgBoxStyle.OkOnly, "Sorry");
            }
        }
        #region drag and drop
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first dropped file is loaded.
            string[] filelist = (string[])e.Data.GetData(DataFormats.FileDrop);
            Read_file(filelist[0]);
        }
        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            // Other data leaves the effect at None, so the drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }
        #endregion
        private void Btn_save_Click(object sender, EventArgs e)
        {
            SaveFileDialog1.FileName = file_name_s;
            try
            {
                if (SaveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The lines are reread from disk instead of using allLines, so only the name
                    // line differs from the file's current content.
                    string[] lines = System.IO.File.ReadAllLines(file_name_s);

                    if (!color_flag)
                        lines[0] = TextBox2.Text + ":";
                    else
                        lines[1] = TextBox2.Text + ":";

                    System.IO.File.WriteAllLines(SaveFileDialog1.FileName, lines);
                }
            }
            catch (Exception)
            {
                Interaction.MsgBox("Something went wrong", MsgBoxStyle.OkOnly, "Sorry");
            }
        }

        private void TextBox2_TextChanged(object sender, EventArgs e)
        {
            Btn_save.Enabled = true;
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the info page with the system's default handler.
            Process.Start("http://font-tools.example/font.html");
        }
    }
}
