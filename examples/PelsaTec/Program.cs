/*
 * Builds one window whose menu, tree and button texts are looked up by key in the PelsaTec
 * language tables, in the language named by the first command-line argument. The tables are loaded
 * from the program's folder first and the language is set next. Only then do the SetLanTo calls
 * run, because they translate in whatever language is current when they are called.
 */
using System;
using System.Windows.Forms;
using PelsaTec.Language;

namespace PelsaTec.Example
{
    /// <summary>
    /// 示例程序：按命令行的语言(ENG, CHN_T, CHN_S)显示菜单、树和消息
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            LanguageProvider.LoadLanguage(Application.StartupPath);
            // Enum.Parse is case-sensitive here and throws on a name outside LanguageType, so a
            // wrong argument ends the program before the window opens.
            if (args.Length > 0)
                LanguageProvider.CurrentLanguageType = (LanguageType)Enum.Parse(typeof(LanguageType), args[0]);

            var form = new Form { Text = "PelsaTec.Language" };
            var file = new ToolStripMenuItem("File") { Tag = new LanTag("M_FILE") };
            file.DropDownItems.Add(new ToolStripMenuItem("Open") { Tag = new LanTag("M_OPEN") });
            // This item keeps its key in AccessibleName instead of a LanTag Tag; the menu walk
            // accepts either form.
            file.DropDownItems.Add(new ToolStripMenuItem("Exit", null, (s, e) => form.Close()) { AccessibleName = "M_EXIT" });
            var menu = new MenuStrip();
            menu.Items.Add(file);
            LanguageProvider.SetLanToMenuStrip(menu);

            var root = new TreeNode("Settings") { Tag = new LanTag("T_SETTINGS") };
            root.Nodes.Add(new TreeNode("Language") { Tag = new LanTag("T_LANGUAGE") });
            var tree = new TreeView { Dock = DockStyle.Fill };
            tree.Nodes.Add(root);
            tree.ExpandAll();
            LanguageProvider.SetLanToTreeView(tree);

            // The button's text is fetched once, here, in the language chosen above.
            var button = new Button { Dock = DockStyle.Bottom, Text = LanguageProvider.GetLanguage(LanguageProvider.CurrentLanguageType, "B_SHOW") };
            button.Click += (s, e) => MSG.ShowInfo("MSG_HELLO", "Main.xml");
            form.Controls.Add(tree);
            form.Controls.Add(button);
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;
            Application.Run(form);
        }
    }
}
