/*
 * Shows message boxes whose text comes from LanguageProvider.GetMessage, looking up the tag as an
 * ISID in the named module resource for the current language; a failed lookup shows the default
 * text.
 */
#region
using System.Windows.Forms;
#endregion

namespace PelsaTec.Language
{
    /// <summary>
    /// 消息类型
    /// </summary>
    public class MSG
	{
        /// <summary>
        /// tag is the ISID, and module is the resource name appended to the language assembly's
        /// name.
        /// </summary>
        public static string GetMsg(string tag,string module)
        {
            return LanguageProvider.GetMessage(LanguageProvider.CurrentLanguageType.ToString(),tag,module);
        }

        public static bool AskQuestion(string tag, string module)
        {
            // Defaults to No, so pressing Enter returns false; only an explicit Yes returns true.
            DialogResult res = MessageBox.Show(MSG.GetMsg(tag, module), "确认"
                      , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            return res == DialogResult.Yes;
        }

        public static void Warning(string tag, string module)
        {
            MessageBox.Show(MSG.GetMsg(tag, module), "Warning"
                      , MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
        }

        public static void ShowError(string tag, string module)
        {
            MessageBox.Show(MSG.GetMsg(tag, module), "Error"
                      , MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }

        public static void ShowInfo(string tag, string module)
        {
            MessageBox.Show(MSG.GetMsg(tag, module), "Informatrion"
                      , MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }
    }
}
