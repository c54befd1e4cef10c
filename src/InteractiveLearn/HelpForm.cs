/*
 * Shows a modal help window whose text, button caption and title all follow the language flag
 * given to ShowDialogEx, Hebrew laid out right to left or English. The texts are held here rather
 * than in labels, and the Close button ends the modal loop.
 */
using System;
using System.Windows.Forms;

namespace InteractiveLearn
{
    public partial class HelpForm : Form
    {
        /// <summary>
        /// Lines are broken with \r\n, because the Label shows the text as it stands and does no
        /// wrapping of numbered points of its own.
        /// </summary>
        private const string HELP_HEBREW =
            "איך עובדים עם התוכנה:\r\n\r\n" +
            "1. בחר שאלה מהרשימה וקרא את פרטי השאלה.\r\n" +
            "2. בנה את הפיתרון שלב אחרי שלב: גרור כלי מרשימת הכלים אל שלבי הפיתרון, או לחץ עליו לחיצה כפולה. כלי שאינו במקומו נצבע באדום ונספר כשגיאה.\r\n" +
            "3. מלא את הנתונים של השלב: הקלד ערך, בחר ערך מהרשימה, גרור מספר מטקסט השאלה, או עמוד עם העכבר על מספר ובחר בתפריט את הגודל שלו. ערך נכון מסומן, וערך שגוי נצבע באדום.\r\n" +
            "4. כפתור הרמז מראה על התמונה רמז לשלב שיש לו רמז.\r\n" +
            "5. בכפתור ההגדרות בוחרים שפה, גופן וקובץ שאלות, ומורידים שאלות מהאתר.\r\n\r\n" +
            "ההתקדמות שלך נשמרת וחוזרת כשבוחרים שוב בשאלה.";

        private const string HELP_ENGLISH =
            "How to work with the program:\r\n\r\n" +
            "1. Choose a question from the list and read it.\r\n" +
            "2. Build the solution step by step: drag a tool from the tools list onto the solution steps, or double-click it. A tool out of place turns red and counts as an error.\r\n" +
            "3. Fill the step's values: type a value, pick one from the list, drag a number from the question's text, or hover over a number and choose its quantity in the menu. A right value is marked, a wrong one turns red.\r\n" +
            "4. The hint button shows the step's hint on the picture, when the step has one.\r\n" +
            "5. The settings button chooses the language, the font and the questions file, and downloads questions from the website.\r\n\r\n" +
            "Your progress is kept and comes back when you choose the question again.";

        public HelpForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Blocks until closed; Hebrew and right to left when RTL is true, else English.
        /// </summary>
        public void ShowDialogEx(bool RTL)
        {
            // Both branches set all four texts and the text direction, so a form shown in one
            // language and then reused in the other keeps nothing from the first call.
            if (RTL)
            {
                helptxt.RightToLeft = RightToLeft.Yes;
                helptxt.Text = HELP_HEBREW;
                okbut.Text = "סגור";
                Text = "iTrainer - עזרה";
            }
            else
            {
                helptxt.RightToLeft = RightToLeft.No;
                helptxt.Text = HELP_ENGLISH;
                okbut.Text = "Close";
                Text = "iTrainer - Help";
            }
            // Centring comes before ShowDialog, because ShowDialog blocks until okbut_Click closes
            // the form.
            CenterToScreen();
            ShowDialog();
        }

        private void okbut_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
