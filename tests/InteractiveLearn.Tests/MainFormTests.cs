/*
 * Starts the main form on a fresh copy of the questions file and drives it through the handlers it
 * wires, then checks what the learner would see and what gets written to the student file. Every
 * test uses the helpers of TrainerTest. WhenShown registers a callback that closes the next dialog
 * of the given type, and it must be set before the call that opens that dialog. Get and Call reach
 * members by name, so renaming a handler or control in the form breaks these tests.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InteractiveLearn.Tests
{
    /// <summary>
    /// The jobs of the main window, driven through its own handlers on the shipped questions file:
    /// train (one time-by-speed step), cartrip (two steps summed) and ball (a picture and a hint).
    /// </summary>
    public class MainFormTests : TrainerTest
    {
        [Fact]
        public void StartListsTheQuestionsOfTheFile()
        {
            Form1 form = StartForm();
            ListView qslist = Get<ListView>(form, "qslist");
            // The questions file holds three questions, and eight tools are listed whatever
            // question is chosen.
            Assert.Equal(3, qslist.Items.Count);
            Assert.Equal("רכבת: זמן לפי מהירות", qslist.Items[0].Text);
            Assert.Equal(8, Get<ListView>(form, "tools").Items.Count);
        }

        [Fact]
        public void EveryStartWithoutTheQuestionsFileWarnsAndOpensEmpty()
        {
            File.Delete(QFile);
            // Two starts are run because the second one reads the state the first one saved. The
            // second start must warn again and come up empty, not fail on the state saved without
            // a file.
            for (int start = 0; start < 2; start++)
            {
                string warned = null;
                WhenShown<Form>(box =>
                {
                    warned = Get<string>(box, "msgbox_text");
                    box.DialogResult = DialogResult.OK;
                    return true;
                });
                Form1 form = StartForm();
                // The warning starts with the Hebrew text of MSG_NO_Q_FILE, even though other
                // tests see the rest of the window in English.
                Assert.StartsWith("לא נמצא קובץ שאלות", warned);
                Assert.Empty(Get<ListView>(form, "qslist").Items);
                // The learner's state is written 2 s after start; the next start reads it.
                Call(form, "SaveRectTimer_Tick", null, null);
                form.Dispose();
            }
        }

        [Fact]
        public void ChoosingAQuestionShowsItsTextPictureAndStepsTitle()
        {
            // The first question's key no longer fits its text.
            File.WriteAllText(QFile, File.ReadAllText(QFile).Replace("key=\"0056", "key=\"1156"));
            Form1 form = StartForm();
            RichTextBox questiontxt = Get<RichTextBox>(form, "questiontxt");

            // The ball question is chosen first so that its picture is visible. Choosing the
            // spoiled question afterwards must hide the picture again.
            SelectQuestion(form, 2);
            Assert.StartsWith("כדור מתחיל להתגלגל", questiontxt.Text);
            Assert.True(Get<PictureBox>(form, "qpic").Visible);
            // The ball question has one step and none is built yet, so the title gets " (0/1)"
            // from BuildStringStepFromTotal(0, 1).
            Assert.Equal("Solution steps (0/1)", Get<Label>(form, "stepstitle").Text);

            SelectQuestion(form, 0);
            Assert.Equal("Invalid Question Text!!!", questiontxt.Text);
            Assert.False(Get<PictureBox>(form, "qpic").Visible);
        }

        [Fact]
        public void TheRightToolBecomesTheNextStepAndAWrongOneCountsAnError()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 1);
            // The question shown keeps the error when the list's selection is cleared.
            Get<ListView>(form, "qslist").SelectedItems.Clear();
            string message = null;
            WhenShown<Form2>(dialog =>
            {
                message = Get<Label>(dialog, "msglbl").Text;
                Get<Button>(dialog, "okbut").PerformClick();
                return true;
            });
            // The double-clicked tool counts, not the one selected before.
            Get<ListView>(form, "tools").Items["timebyspeed"].Selected = true;
            DoubleClickTool(form, "summing");
            // The second question needs summing only after its earlier steps, so the message given
            // is the "later" one rather than the "not part of the solution" one.
            Assert.Equal("This tool is needed later in the solution, but not now.", message);
            Assert.Equal(Color.Red, Get<ListView>(form, "tools").Items["summing"].ForeColor);
            // The error is counted three ways: in the errors column of the question's row, in the
            // tool's red colour, and as errnum in the student file.
            Assert.Equal("1", Get<ListView>(form, "qslist").Items[1].SubItems[1].Text);
            Assert.Contains("errnum=\"1\"", File.ReadAllText(StudentFile));

            DoubleClickTool(form, "timebyspeed");
            ListView steps = Get<ListView>(form, "solution_steps");
            Assert.Single(steps.Items);
            // SubItems[1] is the Step column, and the first built step is named A.
            Assert.Equal("A", steps.Items[0].SubItems[1].Text);
        }

        [Fact]
        public void FilledValuesAreCheckedAndAFinishedQuestionIsMarked()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 0);
            AddTool(form, "timebyspeed");
            DataGridView grid = Get<DataGridView>(form, "paramlist");
            // A click on the list's empty area clears its selection; the question shown still counts.
            Get<ListView>(form, "qslist").SelectedItems.Clear();

            // Typing 100 into row 1, the x row, is wrong because the question's distance is 120.
            // The row turns red and the question's error count goes to 1.
            TypeValue(form, 0, "60");
            TypeValue(form, 1, "100");
            Assert.Equal(Color.Red, grid.Rows[1].DefaultCellStyle.ForeColor);
            Assert.Equal("1", Get<ListView>(form, "qslist").Items[0].SubItems[1].Text);

            TypeValue(form, 1, "120");
            // With v = 60 and x = 120, entering "t" as the unknown solves the step. The product is
            // 120 / 60 = 2, shown with the Hebrew unit as "t = 2".
            TypeValue(form, 3, "t");
            Assert.Equal(Color.Black, grid.Rows[1].DefaultCellStyle.ForeColor);
            Assert.NotNull(grid.Rows[1].Cells[2].Value);
            ListViewItem step = Get<ListView>(form, "solution_steps").Items[0];
            Assert.Equal("בוצע", step.SubItems[2].Text);
            Assert.Equal("t = 2 שעות", step.SubItems[3].Text);
            Assert.True(Get<PictureBox>(form, "ok_pic").Visible);
            // Image index 0 on the question's row marks the question as finished, and ok_pic shows
            // the same thing on the form.
            Assert.Equal(0, Get<ListView>(form, "qslist").Items[0].ImageIndex);
        }

        [Fact]
        public void ANumberDraggedOrPickedFromTheTextFillsItsRow()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 0);
            AddTool(form, "timebyspeed");
            DataGridView grid = Get<DataGridView>(form, "paramlist");
            RichTextBox questiontxt = Get<RichTextBox>(form, "questiontxt");

            Rectangle cell = grid.GetCellDisplayRectangle(1, 1, false);
            Point drop = grid.PointToScreen(new Point(cell.X + 5, cell.Y + 5));
            // The dropped text "120 " has a trailing space, and the row stores "120", so the drop
            // trims what it receives. The drop point is given in screen coordinates, 5 pixels
            // inside the x row's value cell.
            Call(form, "paramlist_DragDrop", grid, new DragEventArgs(new DataObject("120 "), 0, drop.X, drop.Y, DragDropEffects.Copy, DragDropEffects.Copy));
            Assert.Equal("120", grid.Rows[1].Cells[1].Value);
            Assert.Equal(Color.Black, grid.Rows[1].DefaultCellStyle.ForeColor);

            Point sixty = questiontxt.GetPositionFromCharIndex(questiontxt.Text.IndexOf("60"));
            // The point is set 2 and 3 pixels into the cell of the first digit of "60".
            // GetCharIndexInPoint accepts only a point inside a character's own cell, so this
            // point counts as over a digit.
            Call(form, "questiontxt_MouseMove", questiontxt, new MouseEventArgs(MouseButtons.None, 0, sixty.X + 2, sixty.Y + 3, 0));
            ContextMenuStrip cmenu = Get<ContextMenuStrip>(form, "cmenu");
            // Picking the menu item tagged "v" fills the row whose label is exactly "v", which is
            // row 0.
            ToolStripItem v = cmenu.Items.Cast<ToolStripItem>().First(i => (string)i.Tag == "v");
            Call(form, "cmenu_ItemClicked", cmenu, new ToolStripItemClickedEventArgs(v));
            // The mouse move opened the menu, so the test hides it to leave nothing open.
            cmenu.Hide();
            Assert.Equal("60", grid.Rows[0].Cells[1].Value);
        }

        [Fact]
        public void ProgressComesBackAfterARestart()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 0);
            AddTool(form, "timebyspeed");
            TypeValue(form, 0, "60");
            TypeValue(form, 1, "120");
            TypeValue(form, 3, "t");
            // A wrong tool on a solved question keeps it solved.
            WhenShown<Form2>(dialog =>
            {
                Get<Button>(dialog, "okbut").PerformClick();
                return true;
            });
            // The wrong tool is added after the question is solved. This adds the question's
            // single error but does not take away its finished mark, as the asserts after the
            // restart show.
            AddTool(form, "distancecalc");
            SelectQuestion(form, 1);
            AddTool(form, "timebyspeed");
            // In the second question, 70 is wrong before 60 is right, which gives that question
            // one error as well.
            TypeValue(form, 0, "70");
            TypeValue(form, 0, "60");
            AddTool(form, "timebyspeed");
            form.Dispose();

            form = StartForm();
            ListView qslist = Get<ListView>(form, "qslist");
            // After the restart, the question that was selected last is chosen again, and its two
            // steps and its row 0 value come back with it.
            Assert.True(qslist.Items[1].Selected);
            Assert.Equal(0, qslist.Items[0].ImageIndex);
            Assert.Equal("1", qslist.Items[0].SubItems[1].Text);
            Assert.Equal("1", qslist.Items[1].SubItems[1].Text);
            Assert.Equal(2, Get<ListView>(form, "solution_steps").Items.Count);
            Assert.Equal("60", Get<DataGridView>(form, "paramlist").Rows[0].Cells[1].Value);
        }

        [Fact]
        public void TheListsFollowTheWindowSizeAndTheSplitter()
        {
            Form1 form = StartForm();
            ListView qslist = Get<ListView>(form, "qslist");
            ListView tools = Get<ListView>(form, "tools");
            ListView steps = Get<ListView>(form, "solution_steps");
            Size q = qslist.Size, t = tools.Size, s = steps.Size;

            form.Size = new Size(form.Width + 300, form.Height + 200);
            // DoEvents lets the resize events run before the sizes are read.
            Application.DoEvents();
            Assert.True(qslist.Height > q.Height + 100 && qslist.Width > q.Width);
            Assert.True(tools.Width > t.Width + 100 && steps.Height > s.Height + 50);
            // Each list's label is placed just above it by initialsizes.ResizeControl, so the
            // label's bottom edge equals the list's top edge.
            Assert.Equal(qslist.Top, Get<Label>(form, "qlbl").Bottom);
            Assert.Equal(tools.Top, Get<Label>(form, "toolslbl").Bottom);
            Assert.True(tools.Right <= Get<RichTextBox>(form, "questiontxt").Left);

            Panel toolspanel = Get<Panel>(form, "toolspanel");
            toolspanel.Height -= 80;
            // Calling the splitter handler makes the form record the panel's new height, so the
            // next resize scales from the moved splitter rather than the first layout.
            Call(form, "hsplit_SplitterMoved", Get<Splitter>(form, "hsplit"), new SplitterEventArgs(0, 0, 0, 0));
            int split = toolspanel.Height;
            form.Size = new Size(form.Width - 100, form.Height - 100);
            Application.DoEvents();
            // After the window shrinks, the panel is smaller than the recorded split, and each
            // list still ends inside its panel.
            Assert.True(toolspanel.Height < split && tools.Bottom < toolspanel.Height);
            Assert.True(steps.Bottom < Get<Panel>(form, "stepspanel").Height);
        }

        [Fact]
        public void TheHintShowsOnThePictureAndHides()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 2);
            // On the ball question, the speedbyacc step has a hint, so adding it enables the hint
            // button.
            AddTool(form, "speedbyacc");
            Assert.True(Get<Button>(form, "hintbut").Enabled);
            HintService.Hint hint = Get<HintService.Hint>(form, "m_hint");

            Call(form, "hintbut_Click", null, null);
            Assert.True(hint.IsHintShown());
            // The cursor is put in the screen's corner before the timer tick, and the hint is
            // hidden on that tick.
            Cursor.Position = new Point(0, 0);
            Call(form, "hinttimer_Tick", null, null);
            Assert.False(hint.IsHintShown());
        }

        [Fact]
        public void ChangingTheLanguageRebuildsTheTextsAndIsKept()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 0);
            AddTool(form, "timebyspeed");
            // Changing the language asks for confirmation first, and the dialog is answered OK.
            WhenShown<Form>(box =>
            {
                box.DialogResult = DialogResult.OK;
                return true;
            });
            // Index 0 is Hebrew, as in LBL_LANGUAGE.
            Get<ComboBox>(form, "langlist").SelectedIndex = 0;
            Application.DoEvents();

            Assert.Equal("כלים", Get<Label>(form, "toolslbl").Text);
            Assert.Equal("זמן לפי מהירות", Get<ListView>(form, "tools").Items["timebyspeed"].Text);
            Assert.Equal("תיאור", Get<ListView>(form, "solution_steps").Columns[0].Text);
            // The first menu item combines the quantity's symbol with LBL_MENU_v in parentheses.
            Assert.Equal("v (מהירות)", Get<ContextMenuStrip>(form, "cmenu").Items[0].Text);
            Assert.Equal(RightToLeft.Yes, Get<ListView>(form, "qslist").RightToLeft);
            // The question on screen is shown again in the new language.
            Assert.Equal("שלבי הפיתרון (0/1)", Get<Label>(form, "stepstitle").Text);
            Assert.Equal("ממתין", Get<ListView>(form, "solution_steps").Items[0].SubItems[2].Text);
            // Row 3 of the time-by-speed step is the unknown, the last label of
            // TOOL_TIMEBYSPEED2_PARAMLBLS.
            Assert.Equal("נעלם", Get<DataGridView>(form, "paramlist").Rows[3].Cells[0].Value);
            form.Dispose();

            form = StartForm();
            // The language is restored after a restart, so the choice was saved.
            Assert.Equal("כלים", Get<Label>(form, "toolslbl").Text);
        }

        [Fact]
        public void TheSavedFontIsReadBackAtStart()
        {
            Form1 form = StartForm();
            // The third part, "Bold, Italic", holds a comma of its own. CreateFontFromString
            // splits into at most three parts, so the whole style reaches Enum.Parse and gives
            // Bold | Italic at size 12.
            Get<Repository>(form, "m_Repos").SaveStudentFontState("DejaVu Sans,12,Bold, Italic");
            form.Dispose();

            form = StartForm();
            Font font = Get<RichTextBox>(form, "questiontxt").Font;
            Assert.Equal(12f, font.Size);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.Style);
            // The question list uses the same Font object as the question text, not a copy of it.
            Assert.Same(font, Get<ListView>(form, "qslist").Font);
        }

        [Fact]
        public void AnotherQuestionsFileReplacesTheList()
        {
            string other = Path.Combine(WorkDir, "MotionEnglish.xml");
            File.Copy(Path.Combine(SiteFolder, "MotionEnglish.xml"), other);
            Form1 form = StartForm();
            SelectQuestion(form, 0);
            // The new file's two questions replace the list, and the full path of the file is
            // saved as qfilename in the student file.
            form.UpdateQFileHandler(other);

            Assert.Equal(2, Get<ListView>(form, "qslist").Items.Count);
            Assert.StartsWith("A train travels at 60 km/h", Get<RichTextBox>(form, "questiontxt").Text);
            Assert.Contains("qfilename=\"" + other + "\"", File.ReadAllText(StudentFile));
        }

        [Fact]
        public void AQuestionRenamedThroughItsPictureLinkIsSavedAndAFailedSaveIsReported()
        {
            Form1 form = StartForm();
            iTrainerPics.QPictures pics = Get<iTrainerPics.QPictures>(form, "m_QPIC");
            // The rename rewrites the question's name in the questions file itself.
            Assert.True(pics.RenamePicInXml("train", "express"));
            Assert.Contains("<question name=\"express\"", File.ReadAllText(QFile));

            File.Delete(QFile);
            // A directory now stands at the file's path, so the write fails and DeletePicInXml
            // reports false instead of throwing.
            Directory.CreateDirectory(QFile);
            Assert.False(pics.DeletePicInXml("ball"));
        }

        [Fact]
        public void HelpOpensInTheCurrentLanguage()
        {
            Form1 form = StartForm();
            HelpForm shown = null;
            WhenShown<HelpForm>(help =>
            {
                shown = help;
                Get<Button>(help, "okbut").PerformClick();
                return true;
            });
            Call(form, "helpbut_Click", null, null);
            // The default language in these tests is English, so the help is shown left to right,
            // and the form is hidden once its button closes it.
            Assert.Equal(RightToLeft.No, Get<Label>(shown, "helptxt").RightToLeft);
            Assert.StartsWith("How to work with the program", Get<Label>(shown, "helptxt").Text);
            Assert.False(shown.Visible);
        }

        [Fact]
        public void InEditModeTheBuiltStepsAreSavedAsANewQuestion()
        {
            Form1 form = StartForm();
            SelectQuestion(form, 0);
            AddTool(form, "timebyspeed");
            Get<ListView>(form, "qslist").SelectedItems.Clear();
            // Typing the edit key into the first row turns on edit mode. DoEvents lets the Save
            // button appear before the assert.
            TypeValue(form, 0, "<edit-mode-key>");
            Application.DoEvents();
            Assert.True(Get<Button>(form, "SaveQ").Visible);

            Get<TextBox>(form, "edittxt").Text = "train3";
            Get<TextBox>(form, "editqlbltxt").Text = "Train 3";
            AddTool(form, "timebyspeed");
            AddTool(form, "summing");
            // "A" names step A as the first term of the sum.
            TypeValue(form, 0, "A");
            // A questions file that can't be written is reported, and a later save still works.
            File.Move(QFile, QFile + ".bak");
            // With a directory at the file's path, the first save fails and warns with a message
            // naming EQuestions.xml. The second save, made after the file is restored, must still
            // succeed.
            Directory.CreateDirectory(QFile);
            string warned = null;
            WhenShown<Form>(box =>
            {
                warned = Get<string>(box, "msgbox_text");
                box.DialogResult = DialogResult.OK;
                return true;
            });
            Call(form, "SaveQ_Click", null, null);
            Assert.Contains("EQuestions.xml", warned);
            Directory.Delete(QFile);
            File.Move(QFile + ".bak", QFile);
            Call(form, "SaveQ_Click", null, null);

            string saved = File.ReadAllText(QFile);
            Assert.Contains("<question name=\"train3\" label=\"Train 3\">", saved);
            Assert.Contains("<step type=\"summing\" name=\"B\">", saved);
            // The saved question holds the summing step as step B, whose first parameter s1 has A
            // as its right value.
            Assert.Contains("<param name=\"s1\" correctv=\"A\" />", saved);
        }
    }
}
