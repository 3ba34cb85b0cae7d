/*
 * Builds the same kind of window against ixmedex, which keeps two separate languages. The menu,
 * tree and button captions follow LanguageProvider's LanguageType, taken from the first argument.
 * The message shown by the button follows LanguageControl's plain string, taken from the second.
 * Either argument may be left out, and that language then keeps whatever value it already holds.
 */
using System;
using System.Windows.Forms;
using ixmedex.Language;

namespace ixmedex.Example
{
    /// <summary>
    /// 示例程序：按命令行的标题语言(ENG, CHN_T, CHN_S)和消息语言(CN, EN)显示菜单、树和消息
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            LanguageControl.LoadLanguage(Application.StartupPath);
            if (args.Length > 0)
                LanguageProvider.CurrentLanguageType = (LanguageType)Enum.Parse(typeof(LanguageType), args[0]);
            // The message language is stored as given, without a check; the tests use CN and EN.
            if (args.Length > 1)
                LanguageControl.CurrentLanguageType = args[1];

            var form = new Form { Text = "ixmedex.Language" };
            var file = new ToolStripMenuItem("File") { Tag = new LanTag("M_FILE") };
            file.DropDownItems.Add(new ToolStripMenuItem("Save") { Tag = new LanTag("M_SAVE") });
            file.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, e) => form.Close()) { AccessibleName = "M_EXIT" });
            var menu = new MenuStrip();
            menu.Items.Add(file);
            LanguageProvider.SetLanToMenuStrip(menu);

            var root = new TreeNode("Patients") { Tag = new LanTag("T_PATIENT") };
            root.Nodes.Add(new TreeNode("Records") { Tag = new LanTag("T_RECORD") });
            var tree = new TreeView { Dock = DockStyle.Fill };
            tree.Nodes.Add(root);
            tree.ExpandAll();
            LanguageProvider.SetLanToTreeView(tree);

            var button = new Button { Dock = DockStyle.Bottom, Text = LanguageProvider.GetLanguage(LanguageProvider.CurrentLanguageType, "B_SHOW") };
            // The message is read when the button is clicked, so it follows the message language
            // at that moment.
            button.Click += (s, e) => MSG.ShowInfo("MSG_HELLO", "Msg.xml");
            form.Controls.Add(tree);
            form.Controls.Add(button);
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;
            Application.Run(form);
        }
    }
}
