/*
 * Checks the rules other tests lean on: the labels each tool's parameters get in either language,
 * how a solution service judges added steps and their values against the expected ones, how a
 * point on the question text maps to a number in it, and how saved font strings are parsed. The
 * tool test starts the window twice; the others build their controls directly.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InteractiveLearn.Tests
{
    /// <summary>
    /// The rules the jobs rest on: the tools' labels, the step checks and the question text's
    /// numbers.
    /// </summary>
    public class RulesTests : TrainerTest
    {
        [Theory]
        [InlineData(0, "שלב")]
        [InlineData(1, "step")]
        public void EveryToolParameterHasTheLabelTheMenuAndChecksMatch(int language, string stepLabel)
        {
            // The language is saved through the first window's repository and that window is
            // disposed, so the second started window loads its tools in that language.
            Form1 form = StartForm();
            Get<Repository>(form, "m_Repos").SaveStudentLanguageID(language);
            form.Dispose();

            // LoadTool throws at start when a tool's label list is shorter than its parameters.
            form = StartForm();
            foreach (ListViewItem tool in Get<ListView>(form, "tools").Items)
            {
                foreach (StepParam p in ((SolutionStep)tool.Tag).pList)
                {
                    // Parameters whose names start with s take the language's step label, every
                    // other name except "parameter" is its own label, and "parameter" only needs
                    // some label.
                    if (p.name.StartsWith("s"))
                        Assert.Equal(stepLabel, p.label);
                    else if (p.name != "parameter")
                        Assert.Equal(p.name, p.label);
                    else
                        Assert.NotEqual("", p.label);
                }
            }
        }

        [Fact]
        public void AStepIsJudgedAgainstTheExpectedOne()
        {
            SolutionSrv srv = new SolutionSrv(new ListView());
            SolutionStep expected = new SolutionStep();
            srv.AddParamPair(expected, "v", "60", "v", "");
            srv.AddParamPair(expected, "t", "", "t", "");
            // Valid steps are numbered from 1 in the order they are added, so timebyspeed is 1,
            // summing 2 and dv 3; a name never added, like vavg, gives 0.
            srv.AddValidStep("timebyspeed", expected);
            SolutionStep summing = new SolutionStep();
            summing.type = "summing";
            srv.AddValidStep("summing", summing);
            srv.AddValidStep("dv", summing);

            Assert.Equal(1, srv.StepAheadIdOf("timebyspeed"));
            Assert.Equal(3, srv.StepAheadIdOf("dv"));
            Assert.Equal(0, srv.StepAheadIdOf("vavg"));
            // A summing tool is refused as the first step, while the timebyspeed tool below, which
            // matches valid step 1, is accepted.
            Assert.False(srv.AddStep("Sum", "", "summing", summing, "", false, "Waiting"));

            SolutionStep tool = new SolutionStep();
            tool.type = "timebyspeed";
            srv.AddParamPair(tool, "v", "", "v", "");
            srv.AddParamPair(tool, "t", "", "t", "");
            Assert.True(srv.AddStep("Time", "", "timebyspeed", tool, "", false, "Waiting"));
            // Step 1 is the added step: v, expected to be 60, is still empty, so it has no answer,
            // while t has no expected value, so it reports novalidvalue.
            Assert.Equal(CheckStepItemResult.noanswer, srv.CheckStepItem(1, 0));
            Assert.Equal(CheckStepItemResult.novalidvalue, srv.CheckStepItem(1, 1));
            srv.SetStepValue(1, 0, "50");
            // 50 against the expected 60 is an error, and any value for t, like 2, is an error
            // since none is expected.
            Assert.Equal(CheckStepItemResult.error, srv.CheckStepItem(1, 0));
            srv.SetStepValue(1, 1, "2");
            Assert.Equal(CheckStepItemResult.error, srv.CheckStepItem(1, 1));
            // With t cleared and v at 60, the value checks correct and the whole step passes.
            srv.SetStepValue(1, 1, "");
            srv.SetStepValue(1, 0, "60");
            Assert.Equal(CheckStepItemResult.correct, srv.CheckStepItem(1, 0));
            Assert.True(srv.CheckStep(1));
        }

        [Fact]
        public void OnlyAPointOnADigitGivesItsWholeNumber()
        {
            RichTextBox box = new RichTextBox();
            box.Size = new Size(400, 100);
            // The control is given a size and created so that character positions can be asked of
            // it.
            box.CreateControl();
            GUIServices.AddWhileColor(box, "A car drives 2.5 hours at 60 km/h.");
            // In the text, index 13 is the 2 of 2.5, index 14 is its point and index 26 is the 6
            // of 60.
            Point two = box.GetPositionFromCharIndex(13);
            Point six = box.GetPositionFromCharIndex(26);
            Point dot = box.GetPositionFromCharIndex(14);
            Point end = box.GetPositionFromCharIndex(box.TextLength - 1);

            // A point a few pixels inside a digit's glyph gives the whole number around it, 2.5 or
            // 60; on the decimal point itself nothing is returned, and a point far past the text's
            // end is not over a digit.
            Assert.Equal("2.5", GUIServices.GetRTFTextInPosition(box, new Point(two.X + 2, two.Y + 3)));
            Assert.Equal("60", GUIServices.GetRTFTextInPosition(box, new Point(six.X + 2, six.Y + 3)));
            Assert.True(GUIServices.IsCharInPointIsDigit(box, new Point(six.X + 2, six.Y + 3)));
            Assert.Equal("", GUIServices.GetRTFTextInPosition(box, new Point(dot.X + 1, dot.Y + 3)));
            Assert.False(GUIServices.IsMouseOVerDigit(box, new Point(end.X + 60, end.Y + 3)));
            // The digits were colored blue when the text was added.
            box.Select(26, 1);
            Assert.Equal(Color.Blue, box.SelectionColor);
        }

        [Fact]
        public void SavedFontStringsAreReadBack()
        {
            // Font strings hold a name, a size and an optional style; with no style the font is
            // regular, and a comma list such as Bold, Italic sets both flags.
            Font plain = GUIServices.CreateFontFromString("Microsoft Sans Serif,10.8");
            Assert.Equal(10.8f, plain.Size);
            Assert.Equal(FontStyle.Regular, plain.Style);
            Assert.Equal(FontStyle.Italic, GUIServices.CreateFontFromString("Arial,9,Italic").Style);
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, GUIServices.CreateFontFromString("Arial,9,Bold, Italic").Style);
        }
    }
}
