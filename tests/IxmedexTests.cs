/*
 * Checks the ixmedex language parts against the tables and the language DLL that sit beside the
 * test assembly. It covers caption lookup by LanguageType and key, and the SetLanTo walks over
 * Windows Forms and DevExpress controls. It also covers messages under LanguageControl's separate
 * string language and the menu name mappings, with and without the DLL. Both languages are static
 * and shared between tests, so each translating test first sets the language it asserts against.
 */
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Controls;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using ixmedex.Language;
using Xunit;

namespace Language.Tests
{
    public class IxmedexTests
    {
        /// <summary>A caller's control that translates itself, as SetLanToPanel expects.</summary>
        class LanLabel : Label, ILanguageSupport
        {
            /// <summary>
            /// Of the four members only SetLanguage() changes anything, so the texts asserted after
            /// SetLanToPanel and SetLanToObject must come from it, read in the language current at
            /// that call.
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
            Assert.Equal("Patients", LanguageProvider.GetLanguage(LanguageType.ENG, "T_PATIENT"));
            Assert.Equal("病人", LanguageProvider.GetLanguage(LanguageType.CHN_S, "T_PATIENT"));
            // DEFAULT yields the same English text as ENG for this table.
            Assert.Equal("Patients", LanguageProvider.GetLanguage(LanguageType.DEFAULT, "T_PATIENT"));
            // A null key and a key missing from the table both give an empty string rather than
            // throwing.
            Assert.Equal("", LanguageProvider.GetLanguage(LanguageType.ENG, null));
            Assert.Equal("", LanguageProvider.GetLanguage(LanguageType.ENG, "NO_SUCH"));
        }

        [Fact]
        public void WindowsFormsControlsAreTranslated()
        {
            LanguageProvider.CurrentLanguageType = LanguageType.CHN_T;
            // A key may sit in AccessibleName or in a LanTag Tag. Both forms are translated, and
            // drop-down items are reached as well as top-level ones.
            var file = new ToolStripMenuItem("File") { AccessibleName = "M_FILE" };
            var save = new ToolStripMenuItem("Save") { Tag = new LanTag("M_SAVE") };
            var exit = new ToolStripMenuItem("Exit") { AccessibleName = "M_EXIT" };
            var close = new ToolStripMenuItem("Close") { AccessibleName = "Close" };
            file.DropDownItems.Add(save);
            file.DropDownItems.Add(exit);
            file.DropDownItems.Add(close);
            // GetLanguage returns empty for NO_SUCH, yet Help keeps its text below, so an empty
            // lookup is not written to the item.
            var help = new ToolStripMenuItem("Help") { Tag = new LanTag("NO_SUCH") };
            var menu = new MenuStrip();
            menu.Items.Add(file);
            menu.Items.Add(help);
            LanguageProvider.SetLanToMenuStrip(menu);
            Assert.Equal(new[] { "檔案", "儲存", "結束", "Close", "Help" }, new[] { file.Text, save.Text, exit.Text, close.Text, help.Text });

            var root = new TreeNode("Patients") { Tag = new LanTag("T_PATIENT") };
            var child = new TreeNode("Records") { Tag = new LanTag("T_RECORD") };
            root.Nodes.Add(child);
            var tree = new TreeView();
            tree.Nodes.Add(root);
            LanguageProvider.SetLanToTreeView(tree);
            // Traditional Chinese gives 病患 where simplified gives 病人, so the asserted text also
            // shows which language was applied.
            Assert.Equal("病患", root.Text);
            Assert.Equal("病歷", child.Text);

            var panel = new Panel();
            var label = new LanLabel { LanguageISID = "C_NAME" };
            panel.Controls.Add(label);
            // The walk reaches child controls that implement ILanguageSupport and has each one
            // translate itself.
            LanguageProvider.SetLanToPanel(panel);
            Assert.Equal("姓名", label.Text);
            var other = new LanLabel { LanguageISID = "C_BIRTH" };
            LanguageProvider.SetLanToObject(other);
            Assert.Equal("生日", other.Text);
        }

        [Fact]
        public void DevExpressControlsAreTranslated()
        {
            LanguageProvider.CurrentLanguageType = LanguageType.CHN_S;
            var save = new BarItem { Tag = new LanTag("M_SAVE") };
            var exit = new BarItem { Tag = new LanTag("M_EXIT") };
            var bar = new Bar();
            bar.ItemLinks.Add(new BarItemLink(save));
            var manager = new BarManager();
            manager.Bars.Add(bar);
            // The manager form reaches items through each Bar's item links; SetLanToXtraBars below
            // does the same for a single Bar.
            LanguageProvider.SetLanToBarManager(manager);
            var tools = new Bar();
            tools.ItemLinks.Add(new BarItemLink(exit));
            LanguageProvider.SetLanToXtraBars(tools);
            Assert.Equal("保存", save.Caption);
            Assert.Equal("退出", exit.Caption);

            var group = new NavBarGroup { Tag = new LanTag("T_PATIENT") };
            var item = new NavBarItem { Tag = new LanTag("T_RECORD") };
            var nav = new NavBarControl();
            nav.Groups.Add(group);
            nav.Items.Add(item);
            LanguageProvider.SetLanToNavBar(nav);
            Assert.Equal("病人", group.Caption);
            Assert.Equal("病历", item.Caption);

            var name = new GridColumn { FieldName = "name", Caption = "name" };
            var birth = new GridColumn { FieldName = "birth", Caption = "birth", Tag = "C_BIRTH" };
            var grid = new GridView();
            grid.Columns.Add(name);
            grid.Columns.Add(birth);
            var defs = new LanFieldDefs();
            defs.AddDef("name", "C_NAME");
            // With definitions, only the mapped FieldName counts. The name column gets C_NAME's
            // text, while birth keeps its caption even though its Tag holds a plain string key.
            LanguageProvider.SetLanToGrid(grid, defs);
            Assert.Equal(new[] { "姓名", "birth" }, new[] { name.Caption, birth.Caption });
            // Without definitions the string Tag is used, which turns birth into 生日.
            LanguageProvider.SetLanToGrid(grid);
            Assert.Equal("生日", birth.Caption);

            var panel = new PanelBase();
            var label = new LanLabel { LanguageISID = "C_NAME" };
            panel.Controls.Add(label);
            LanguageProvider.SetLanToPanel(panel);
            Assert.Equal("姓名", label.Text);
        }

        [Fact]
        public void MessagesComeFromTheLanguageDllInTheCurrentLanguage()
        {
            LanguageControl.LoadLanguage(Path.GetDirectoryName(typeof(LanguageControl).Assembly.Location));
            LanguageControl.CurrentLanguageType = "CN";
            Assert.Equal("保存成功。", MSG.GetMsg("MSG_SAVED", "Msg.xml"));
            LanguageControl.CurrentLanguageType = "EN";
            Assert.Equal("Saved successfully.", MSG.GetMsg("MSG_SAVED", "Msg.xml"));
            // An unknown key yields the text No MSG, while an empty file name yields an empty
            // string.
            Assert.Equal("No MSG", MSG.GetMsg("NO_SUCH", "Msg.xml"));
            Assert.Equal("", MSG.GetMsg("MSG_SAVED", ""));
        }

        [Fact]
        public void MenuEnglishNamesComeFromTheLanguageDll()
        {
            LanguageControl.LoadLanguage(Path.GetDirectoryName(typeof(LanguageControl).Assembly.Location));
            // A Chinese menu caption maps to its English name; a caption not in Menu.xml comes
            // back unchanged, as 帮助 does.
            Assert.Equal("Save", LanguageControl.GetMenuEnglishNameByCHN("保存", "Menu.xml"));
            Assert.Equal("帮助", LanguageControl.GetMenuEnglishNameByCHN("帮助", "Menu.xml"));
            // The menu table can also be fetched as a DataSet and searched by menu name, where an
            // unknown name gives None Name.
            DataSet ds = new LanguageControl().GetMenuLanguageData("Menu.xml");
            Assert.Equal("Exit", LanguageControl.GetMenuEnglishName(ds, "mnuExit"));
            Assert.Equal("None Name", LanguageControl.GetMenuEnglishName(ds, "mnuHelp"));
        }

        [Fact]
        public void MenuNamesFallBackWhenTheLanguageDllIsMissing()
        {
            // The assembly loads once per process, so the loaded one is cleared here to start as a
            // program whose folder has no language DLL, and put back afterwards.
            FieldInfo field = typeof(LanguageControl).GetField("_LanguageAssembly", BindingFlags.NonPublic | BindingFlags.Static);
            // The field is found by its private name. If it is renamed, GetField returns null and
            // this GetValue call throws.
            object loaded = field.GetValue(null);
            field.SetValue(null, null);
            try
            {
                // A random name under the temp folder points to a folder that does not exist, so
                // no language DLL is found and the Chinese caption comes back as given.
                LanguageControl.LoadLanguage(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
                Assert.Equal("保存", LanguageControl.GetMenuEnglishNameByCHN("保存", "Menu.xml"));
            }
            finally
            {
                // Restoring in finally keeps the loaded assembly for later tests, even when the
                // assertion fails.
                field.SetValue(null, loaded);
            }
        }
    }
}
