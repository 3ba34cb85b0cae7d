/*
 * Checks the PelsaTec language parts in the same way as the ixmedex tests. The difference is that
 * here one LanguageType drives both the captions and the messages read from the language DLL. The
 * assembly attribute below turns off parallel runs for the whole test assembly, because every test
 * sets static language state and then asserts on it.
 */
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using PelsaTec.Language;
using Xunit;

// The providers keep their language in static fields, and Windows Forms wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Language.Tests
{
    public class PelsaTecTests
    {
        /// <summary>A caller's control that translates itself, as SetLanToPanel expects.</summary>
        class LanLabel : Label, ILanguageSupport
        {
            /// <summary>
            /// SetLanguage() is the only member with an effect, and it reads the current language
            /// each time it is called.
            /// </summary>
            public string LanguageISID { get; set; }
            public void SetLanguage(string language) { }
            public void SetLanguage() { Text = LanguageProvider.GetLanguage(LanguageProvider.CurrentLanguageType, LanguageISID); }
            public void SetLanguageTag() { }
        }

        [Fact]
        public void CaptionsComeFromTheEmbeddedTable()
        {
            LanguageProvider.LoadLanguage();
            Assert.True(LanguageProvider.LanguageData.Rows.Count > 0);
            Assert.Equal("File", LanguageProvider.GetLanguage(LanguageType.ENG, "M_FILE"));
            Assert.Equal("文件", LanguageProvider.GetLanguage(LanguageType.CHN_S, "M_FILE"));
            // An empty key gives an empty string, as does a key missing from the table.
            Assert.Equal("", LanguageProvider.GetLanguage(LanguageType.CHN_S, ""));
            Assert.Equal("", LanguageProvider.GetLanguage(LanguageType.CHN_S, "NO_SUCH"));
        }

        [Fact]
        public void WindowsFormsControlsAreTranslated()
        {
            LanguageProvider.CurrentLanguageType = LanguageType.CHN_S;
            var file = new ToolStripMenuItem("File") { Tag = new LanTag("M_FILE") };
            var open = new ToolStripMenuItem("Open") { Tag = new LanTag("M_OPEN") };
            // Open is found through its LanTag and Exit through AccessibleName, both inside the
            // drop-down. Close and Help keep their texts, because Close is no key and NO_SUCH
            // looks up to nothing.
            var exit = new ToolStripMenuItem("Exit") { AccessibleName = "M_EXIT" };
            var close = new ToolStripMenuItem("Close") { AccessibleName = "Close" };
            file.DropDownItems.Add(open);
            file.DropDownItems.Add(exit);
            file.DropDownItems.Add(close);
            var help = new ToolStripMenuItem("Help") { Tag = new LanTag("NO_SUCH") };
            var menu = new MenuStrip();
            menu.Items.Add(file);
            menu.Items.Add(help);
            LanguageProvider.SetLanToMenuStrip(menu);
            Assert.Equal(new[] { "文件", "打开", "退出", "Close", "Help" }, new[] { file.Text, open.Text, exit.Text, close.Text, help.Text });

            var root = new TreeNode("Settings") { Tag = new LanTag("T_SETTINGS") };
            var child = new TreeNode("Language") { Tag = new LanTag("T_LANGUAGE") };
            root.Nodes.Add(child);
            var tree = new TreeView();
            tree.Nodes.Add(root);
            LanguageProvider.SetLanToTreeView(tree);
            // These are simplified Chinese texts; the DevExpress test below uses traditional and
            // expects 設定 for the same key.
            Assert.Equal("设置", root.Text);
            Assert.Equal("语言", child.Text);

            var panel = new Panel();
            var label = new LanLabel { LanguageISID = "C_NAME" };
            panel.Controls.Add(label);
            LanguageProvider.SetLanToPanel(panel);
            // C_NAME reads 名称 in simplified Chinese and 名稱 in traditional, as asserted further
            // down.
            Assert.Equal("名称", label.Text);
            var other = new LanLabel { LanguageISID = "C_DATE" };
            LanguageProvider.SetLanToObject(other);
            Assert.Equal("日期", other.Text);
        }

        [Fact]
        public void DevExpressControlsAreTranslated()
        {
            LanguageProvider.CurrentLanguageType = LanguageType.CHN_T;
            var open = new BarItem { Tag = new LanTag("M_OPEN") };
            var exit = new BarItem { Tag = new LanTag("M_EXIT") };
            var bar = new Bar();
            bar.ItemLinks.Add(new BarItemLink(open));
            var manager = new BarManager();
            manager.Bars.Add(bar);
            // Items are reached through the manager's bars and their links; SetLanToXtraBars takes
            // one Bar directly.
            LanguageProvider.SetLanToBarManager(manager);
            var tools = new Bar();
            tools.ItemLinks.Add(new BarItemLink(exit));
            LanguageProvider.SetLanToXtraBars(tools);
            Assert.Equal("開啟", open.Caption);
            Assert.Equal("結束", exit.Caption);

            var group = new NavBarGroup { Tag = new LanTag("T_SETTINGS") };
            var item = new NavBarItem { Tag = new LanTag("T_LANGUAGE") };
            var nav = new NavBarControl();
            nav.Groups.Add(group);
            nav.Items.Add(item);
            LanguageProvider.SetLanToNavBar(nav);
            Assert.Equal("設定", group.Caption);
            Assert.Equal("語言", item.Caption);

            var name = new GridColumn { FieldName = "name", Caption = "name" };
            // A string Tag is ignored while definitions are passed and is used by the overload
            // without them. After the first call date stays date, and after the second it reads
            // 日期.
            var date = new GridColumn { FieldName = "date", Caption = "date", Tag = "C_DATE" };
            var grid = new GridView();
            grid.Columns.Add(name);
            grid.Columns.Add(date);
            var defs = new LanFieldDefs();
            defs.AddDef("name", "C_NAME");
            LanguageProvider.SetLanToGrid(grid, defs);
            Assert.Equal(new[] { "名稱", "date" }, new[] { name.Caption, date.Caption });
            LanguageProvider.SetLanToGrid(grid);
            Assert.Equal("日期", date.Caption);

            var panel = new PanelBase();
            var label = new LanLabel { LanguageISID = "C_NAME" };
            panel.Controls.Add(label);
            LanguageProvider.SetLanToPanel(panel);
            Assert.Equal("名稱", label.Text);
        }

        [Fact]
        public void MessagesComeFromTheLanguageDll()
        {
            // The language DLL is looked for in the folder passed, here the test assembly's own.
            LanguageProvider.LoadLanguage(Path.GetDirectoryName(typeof(LanguageProvider).Assembly.Location));
            // MSG follows LanguageProvider's LanguageType, so changing it switches the message
            // between English and traditional Chinese.
            LanguageProvider.CurrentLanguageType = LanguageType.ENG;
            Assert.Equal("Saved successfully.", MSG.GetMsg("MSG_SAVED", "Main.xml"));
            LanguageProvider.CurrentLanguageType = LanguageType.CHN_T;
            Assert.Equal("儲存成功。", MSG.GetMsg("MSG_SAVED", "Main.xml"));
            // An unknown key gives No MSG, and an empty file name gives an empty string.
            Assert.Equal("No MSG", MSG.GetMsg("NO_SUCH", "Main.xml"));
            Assert.Equal("", MSG.GetMsg("MSG_SAVED", ""));
        }
    }
}
