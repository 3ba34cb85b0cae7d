/*
 * Shows modal message boxes whose text is looked up through LanguageControl.GetMessage, keyed by a
 * message tag and the embedded XML file named by module. The language comes from
 * LanguageControl.CurrentLanguageType, a string that is separate from LanguageProvider's enum.
 * LanguageControl.LoadLanguage must have loaded the language assembly first; otherwise every
 * lookup returns "No MSG".
 */
using System.Windows.Forms;



namespace ixmedex.Language
{
    /// <summary>
    ///系统运行时弹出的对话框所用的(信息文字).
    ///Messages that showed in jump-out dialog which use in system running.
    /// </summary>
    public class MSG
    {

        /// <summary>
        /// An empty module returns an empty string, and an unknown tag returns "No MSG".
        /// </summary>
        public static string GetMsg(string tag, string module)
        {
            return LanguageControl.GetMessage(LanguageControl.CurrentLanguageType, tag, module);

        }

        public static bool AskQuestion(string tag, string module)
        {
            // Button2 makes No the default, so pressing Enter declines; the method returns true
            // only for Yes.
            System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show(GetMsg(tag, module), "确认",
                 System.Windows.Forms.MessageBoxButtons.YesNo,
                 System.Windows.Forms.MessageBoxIcon.Question,
                 System.Windows.Forms.MessageBoxDefaultButton.Button2);
            return result == System.Windows.Forms.DialogResult.Yes;
        }
        /// <summary>
        /// The dialog captions are fixed strings and are not translated through the language
        /// lookup.
        /// </summary>
        public static void Warning(string tag, string module)
        {
            System.Windows.Forms.MessageBox.Show(GetMsg(tag, module), "Warning",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Exclamation,
                 System.Windows.Forms.MessageBoxDefaultButton.Button1);
        }
        public static void ShowError(string tag, string module)
        {
            System.Windows.Forms.MessageBox.Show(GetMsg(tag, module), "Error",
                 System.Windows.Forms.MessageBoxButtons.OK,
                 System.Windows.Forms.MessageBoxIcon.Hand,
                 System.Windows.Forms.MessageBoxDefaultButton.Button1);

        }
        public static void ShowInfo(string tag, string module)
        {
            System.Windows.Forms.MessageBox.Show(GetMsg(tag, module), "Informatrion",
             System.Windows.Forms.MessageBoxButtons.OK,
             System.Windows.Forms.MessageBoxIcon.Asterisk,
             System.Windows.Forms.MessageBoxDefaultButton.Button1);
        }
    }
}
