/*
 * Holds every text the program shows in a table with one row per LBL_IDS value and one column per
 * language. The constructor fills the whole table through InitTexts. SetCurrentLang then picks the
 * column that each later GetLabel call reads. Several entries pack a list into one comma-separated
 * string, such as the four column headers of the steps list or a tool's parameter labels. The
 * tests read these back one part at a time.
 */
using System;

namespace InteractiveLearn
{
    /// <summary>
    /// Every text the program shows, one per language: Hebrew (0, right to left) and English (1).
    /// </summary>
    public class labels
    {
        /// <summary>
        /// The values double as column indexes into m_texts, so Hebrew is always column 0 and
        /// English column 1.
        /// </summary>
        public enum LBL_LANGUAGE
        {
            HEBREW = 0,
            ENGLISH
        }

        /// <summary>
        /// The ids run from 0 with no gaps, so each id's int value is its row index. An id added
        /// here with no Set call in InitTexts reads back as null.
        /// </summary>
        public enum LBL_IDS
        {
            LBL_NULL = 0,
            LBL_TOOLS,
            LBL_QLIST,
            LBL_QTXT,
            LBL_DESC_COL,
            LBL_ERRORS_COL,
            LBL_STEPSTITLE,
            LBL_STEPS_HEADERS,
            LBL_STEPWAITING,
            LBL_PARAMSTITLE,
            LBL_PARAMCOLH_PARAM,
            LBL_PARAMCOLH_VALUE,
            LBL_PARAMCOLH_STATE,
            LBL_MENU_v,
            LBL_MENU_t,
            LBL_MENU_x,
            LBL_MENU_a,
            LBL_MENU_dX,
            LBL_MENU_x1,
            LBL_MENU_x2,
            LBL_MENU_v1,
            LBL_MENU_v2,
            LBL_MENU_dT,
            LBL_FILES_TABLE_FILENAME,
            LBL_FILES_TABLE_SUBJECT,
            LBL_FILES_TABLE_LANGUAGE,
            TOOL_DISTANCXX,
            TOOL_DV,
            TOOL_TIMEBYSPEED_ACCEL,
            TOOL_TIMEBYSPEED_PARAMLBLS,
            TOOL_EQUATION,
            TOOL_EQUATION_PARAMSLBL,
            TOOL_TIMEBYSPEED,
            TOOL_TIMEBYSPEED2_PARAMLBLS,
            TOOL_SPEED_BY_ACC,
            TOOL_SPEED_BY_ACC_PARAMSLBL,
            TOOL_SUMMNIG,
            TOOL_SUMMIN_PARAMLBLS,
            TOOL_VAVG,
            TIP_TOOL_DISTANCXX,
            TIP_TOOL_DV,
            TIP_TOOL_xspeedcalc,
            TIP_TOOL_equation,
            TIP_TOOL_SUMMING,
            TIP_TOOL_VAVG,
            TIP_HELPBUT,
            TIP_SETTINGS,
            TIP_PARAMGIRD_PRM_NEEDED,
            TIP_PARAMGIRD_SELECTSTEP,
            MSG_NO_Q_FILE,
            MSG_CHANGELANG,
            MSG_WRONG_TOOL,
            MSG_WRONG_TOOL_BUT_NEAR,
            MSG_WRONG_TOOL_BUT_LATER,
            MSG_WRONG_TOOL_NOMORESTEPS,
            MSG_WAITING_FOR_WEBSITE,
            MSG_ERROR_IN_WEBACCESS,
            MSG_NUMBER_OF_FILES_FOUND,
            MSG_QFILE_EXISTS
        }

        // [id, language]
        string[,] m_texts;
        /// <summary>
        /// Hebrew is the default until SetCurrentLang is called.
        /// </summary>
        int m_currentlang = 0;

        /// <summary>
        /// langsnum is the number of languages the texts are kept for, counted from Hebrew.
        /// </summary>
        public labels(int langsnum)
        {
            // The row count comes from the enum itself, so adding an id grows the table without
            // other changes.
            m_texts = new string[Enum.GetValues(typeof(LBL_IDS)).Length, langsnum];
            InitTexts();
        }

        /// <summary>
        /// No range check is made here. A language index of langsnum or more makes the next
        /// GetLabel throw IndexOutOfRangeException, and so does a negative index.
        /// </summary>
        public void SetCurrentLang(int lang)
        {
            m_currentlang = lang;
        }

        public int GetCurrentLang()
        {
            return m_currentlang;
        }

        public string GetLabel(LBL_IDS id)
        {
            // This returns null for an id that InitTexts never set.
            return m_texts[(int)id, m_currentlang];
        }

        private void Set(LBL_IDS id, string hebrew, string english)
        {
            m_texts[(int)id, (int)LBL_LANGUAGE.HEBREW] = hebrew;
            // With langsnum 1 only the Hebrew column exists, so the English text is dropped. With
            // langsnum 0, the Hebrew write above would already throw.
            if (m_texts.GetLength(1) > (int)LBL_LANGUAGE.ENGLISH)
                m_texts[(int)id, (int)LBL_LANGUAGE.ENGLISH] = english;
        }

        /// <summary>
        /// A tool's parameter-label list has one label for each parameter LoadTool gives it, in
        /// the same order. Rows of a quantity carry its bare name (cmenu_ItemClicked matches them
        /// with the menu tags), and rows of an earlier step carry exactly "שלב" or "step"
        /// (cmenu_Opening compares them).
        /// </summary>
        private void InitTexts()
        {
            Set(LBL_IDS.LBL_NULL, "", "");
            Set(LBL_IDS.LBL_TOOLS, "כלים", "Tools");
            Set(LBL_IDS.LBL_QLIST, "בחר שאלה:", "Choose a question:");
            Set(LBL_IDS.LBL_QTXT, "פרטי השאלה", "The question");
            Set(LBL_IDS.LBL_DESC_COL, "שאלה", "Question");
            Set(LBL_IDS.LBL_ERRORS_COL, "שגיאות", "Errors");
            Set(LBL_IDS.LBL_STEPSTITLE, "שלבי הפיתרון", "Solution steps");
            // The four headers are in the steps list's column order: description, step, state and
            // product. The test that changes the language reads Columns[0] as the first part.
            Set(LBL_IDS.LBL_STEPS_HEADERS, "תיאור,שלב,מצב,תוצר", "Description,Step,State,Product");
            Set(LBL_IDS.LBL_STEPWAITING, "ממתין", "Waiting");
            // The trailing space is kept because the step's name is appended right after this
            // title.
            Set(LBL_IDS.LBL_PARAMSTITLE, "נתונים של שלב: ", "Data of step: ");
            Set(LBL_IDS.LBL_PARAMCOLH_PARAM, "נתון", "Quantity");
            Set(LBL_IDS.LBL_PARAMCOLH_VALUE, "ערך", "Value");
            Set(LBL_IDS.LBL_PARAMCOLH_STATE, "מצב", "State");
            // These are the quantity names for the number menu. The tests find the first menu item
            // shown as "v (" plus this text plus ")".
            Set(LBL_IDS.LBL_MENU_v, "מהירות", "speed");
            Set(LBL_IDS.LBL_MENU_t, "זמן", "time");
            Set(LBL_IDS.LBL_MENU_x, "מקום", "position");
            Set(LBL_IDS.LBL_MENU_a, "תאוצה", "acceleration");
            Set(LBL_IDS.LBL_MENU_dX, "העתק", "displacement");
            Set(LBL_IDS.LBL_MENU_x1, "מקום התחלתי", "start position");
            Set(LBL_IDS.LBL_MENU_x2, "מקום סופי", "end position");
            Set(LBL_IDS.LBL_MENU_v1, "מהירות התחלתית", "start speed");
            Set(LBL_IDS.LBL_MENU_v2, "מהירות סופית", "end speed");
            Set(LBL_IDS.LBL_MENU_dT, "פרק זמן", "time interval");
            Set(LBL_IDS.LBL_FILES_TABLE_FILENAME, "שם הקובץ", "File name");
            Set(LBL_IDS.LBL_FILES_TABLE_SUBJECT, "נושא", "Subject");
            Set(LBL_IDS.LBL_FILES_TABLE_LANGUAGE, "שפה", "Language");
            Set(LBL_IDS.TOOL_DISTANCXX, "מרחק בין מקומות", "Distance");
            Set(LBL_IDS.TOOL_DV, "שינוי מהירות", "Speed change");
            Set(LBL_IDS.TOOL_TIMEBYSPEED_ACCEL, "מקום בתנועה מואצת", "Accelerated position");
            // There are five labels, x, t, v, a and the unknown, one per parameter row, in the
            // order the tool's parameters are given.
            Set(LBL_IDS.TOOL_TIMEBYSPEED_PARAMLBLS, "x,t,v,a,נעלם", "x,t,v,a,unknown");
            Set(LBL_IDS.TOOL_EQUATION, "משוואה", "Equation");
            // Each "step" or "שלב" must match exactly, because cmenu_Opening compares it with a
            // row's label to tell an earlier-step row from a quantity row.
            Set(LBL_IDS.TOOL_EQUATION_PARAMSLBL, "שלב,שלב,נעלם", "step,step,unknown");
            Set(LBL_IDS.TOOL_TIMEBYSPEED, "זמן לפי מהירות", "Time by speed");
            // Traced through the rows, this gives row 0 = v, row 1 = x, row 2 = t and row 3 = the
            // unknown. The tests type 60 into row 0, 120 into row 1 and "t" into row 3.
            Set(LBL_IDS.TOOL_TIMEBYSPEED2_PARAMLBLS, "v,x,t,נעלם", "v,x,t,unknown");
            Set(LBL_IDS.TOOL_SPEED_BY_ACC, "מהירות לפי תאוצה", "Speed by acceleration");
            Set(LBL_IDS.TOOL_SPEED_BY_ACC_PARAMSLBL, "a,t,v,נעלם", "a,t,v,unknown");
            Set(LBL_IDS.TOOL_SUMMNIG, "סכום", "Sum");
            Set(LBL_IDS.TOOL_SUMMIN_PARAMLBLS, "שלב,שלב,שלב,נעלם", "step,step,step,unknown");
            Set(LBL_IDS.TOOL_VAVG, "מהירות ממוצעת", "Average speed");
            Set(LBL_IDS.TIP_TOOL_DISTANCXX, "המרחק בין שני מקומות: x2-x1", "The distance between two positions: x2-x1");
            Set(LBL_IDS.TIP_TOOL_DV, "שינוי המהירות: v2-v1", "The change of speed: v2-v1");
            // The middle dot and the superscript two are literal characters, so the tooltip shows
            // the formula without any markup.
            Set(LBL_IDS.TIP_TOOL_xspeedcalc, "x = v·t + a·t²/2 ,v = a·t", "x = v·t + a·t²/2, v = a·t");
            Set(LBL_IDS.TIP_TOOL_equation, "השוואה בין התוצאות של שני שלבים", "Sets the results of two steps equal");
            Set(LBL_IDS.TIP_TOOL_SUMMING, "סכום התוצאות של שלבים קודמים", "Adds the results of earlier steps");
            Set(LBL_IDS.TIP_TOOL_VAVG, "מהירות ממוצעת בין שתי מהירויות", "The average of two speeds");
            Set(LBL_IDS.TIP_HELPBUT, "עזרה", "Help");
            Set(LBL_IDS.TIP_SETTINGS, "הגדרות", "Settings");
            Set(LBL_IDS.TIP_PARAMGIRD_PRM_NEEDED, "בחר את הגודל שהשלב מחשב", "Choose the quantity this step finds");
            Set(LBL_IDS.TIP_PARAMGIRD_SELECTSTEP, "בחר שלב קודם", "Choose an earlier step");
            // The file name EQuestions.xml is written into both texts, so a test can look for it
            // in the warning in either language.
            Set(LBL_IDS.MSG_NO_Q_FILE, "לא נמצא קובץ שאלות (EQuestions.xml). בחר קובץ שאלות בהגדרות.", "No questions file (EQuestions.xml) was found. Choose a questions file in the settings.");
            Set(LBL_IDS.MSG_CHANGELANG, "להחליף את שפת התוכנה?", "Change the program's language?");
            Set(LBL_IDS.MSG_WRONG_TOOL, "הכלי הזה אינו חלק מהפיתרון של השאלה.", "This tool is not part of this question's solution.");
            Set(LBL_IDS.MSG_WRONG_TOOL_BUT_NEAR, "כמעט! הכלי הזה דרוש בשלב שאחרי השלב הבא.", "Almost! This tool is needed in the step after the next one.");
            Set(LBL_IDS.MSG_WRONG_TOOL_BUT_LATER, "הכלי הזה דרוש בהמשך הפיתרון, אבל לא עכשיו.", "This tool is needed later in the solution, but not now.");
            Set(LBL_IDS.MSG_WRONG_TOOL_NOMORESTEPS, "כל שלבי הפיתרון כבר נבנו.", "All the steps of the solution are already built.");
            Set(LBL_IDS.MSG_WAITING_FOR_WEBSITE, "פונה לאתר, נא להמתין...", "Contacting the website, please wait...");
            Set(LBL_IDS.MSG_ERROR_IN_WEBACCESS, "בעיה בגישה לאתר.", "Could not reach the website.");
            Set(LBL_IDS.MSG_NUMBER_OF_FILES_FOUND, "מספר הקבצים שנמצאו:", "Number of files found:");
            // This text is shown instead of downloading when a file of the same name already
            // exists, so local files are never overwritten.
            Set(LBL_IDS.MSG_QFILE_EXISTS, "קובץ בשם הזה כבר קיים בתיקייה, ולא יורד שוב.", "A file of this name is already in the folder; it is not downloaded again.");
        }
    }
}
