using System.Windows.Forms;
using Xunit;

namespace InteractiveLearn.Tests
{
    public class MainFormTests : TrainerTest
    {
        [Fact]
        public void StartListsTheQuestionsOfTheFile()
        {
            Form1 form = StartForm();
            ListView qslist = Get<ListView>(form, "qslist");
            Assert.Equal(3, qslist.Items.Count);
            Assert.Equal("רכבת: זמן לפי מהירות", qslist.Items[0].Text);
            Assert.Equal(8, Get<ListView>(form, "tools").Items.Count);
        }
    }
}
