/*
 * Translates user-interface text by looking up string IDs (ISIDs) in two XML sources: a table
 * built from this assembly's embedded Languages.dat, used by GetLanguage, and XML resources inside
 * a separately loaded PelsaTec.Languages.dll, read by GetMessage. GetLanguage builds the table
 * lazily on first use and returns the column named after the requested LanguageType. The SetLanTo*
 * methods walk bars, menus, trees, nav bars, panels and grid columns. They read each element's
 * ISID from its Tag, its AccessibleName or a field map, and write back the text for the static
 * CurrentLanguageType. LanTag and ILanguageSupport carry the ISID attached to those elements.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Resources;
using System.Data;
using DevExpress.XtraBars;
using DevExpress.Utils.Controls;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Grid;

namespace PelsaTec.Language
{
    /// <summary>
    /// Member names double as DataTable column names and XML attribute names: GetLanguage indexes
    /// rows by type.ToString(), and MSG passes CurrentLanguageType.ToString() as the attribute name
    /// to GetMessage, so renaming a member breaks both lookups.
    /// </summary>
    public enum LanguageType { ENG=0,CHN_T=1,CHN_S=2 }

    /// <summary>
    /// 语言加载使用类
    /// </summary>
    public class LanguageProvider
    {
        /// <summary>
        /// Shared by every SetLanTo* method; changing it does not update existing captions until
        /// those methods are run again.
        /// </summary>
        private static LanguageType _CurrentLanguageType=LanguageType.ENG;
        public static LanguageType CurrentLanguageType
        {
          get { return _CurrentLanguageType; }
          set { _CurrentLanguageType=value; }
        }

        /// <summary>
        /// Stays null until the parameterless LoadLanguage runs, which GetLanguage triggers on its
        /// first call; each reload replaces the table.
        /// </summary>
        private static DataTable _Lans = null;
        public static DataTable LanguageData
        {
            get { return _Lans; }
        }

        /// <summary>
        /// Set at most once by LoadLanguage(appPath); while it is null, GetMessage returns its
        /// default text.
        /// </summary>
        private static Assembly _LanguageAssembly = null;//语言动态链接库文件
        public static Assembly LanguageAssembly 
        {
            get { return _LanguageAssembly; }
        }

        /// <summary>
        /// 对外接口
        /// 加载语言字典
        /// </summary>
        /// <param name="appPath">当前程序路径</param>
        public static void LoadLanguage(string appPath)
        {
            // Once an assembly is loaded, later calls return here, so a different appPath is
            // ignored.
            if (null != _LanguageAssembly)
            {
                return;
            }

            string languageDLLFilePath = appPath + @"\PelsaTec.Languages.dll";
            if (!File.Exists(languageDLLFilePath))
            {
                // A missing file leaves the assembly null rather than throwing.
                return;
            }
            _LanguageAssembly = Assembly.LoadFrom(languageDLLFilePath);
        }

        /// <summary>
        /// 提供给系统使用或界面语言转换时使用
        /// 通过语言标识来获取语言
        /// </summary>
        /// <param name="LanguageType">语言类型不同电脑语言对应不同类型，0：English  1：繁体   2：简体</param>
        /// <param name="ISID">语言编号</param>
        /// <param name="FileName">语言文件所在的资源，程序集的名字空间路径中去掉程序集的名称</param>
        /// <returns>返回查询语言字符串</returns>
        public static string GetMessage(string LanguageType, string ISID, string FileName)
        {
            // Returned when the language assembly, the resource or a matching ISID is missing; an
            // empty FileName returns an empty string instead.
            string strTemp = "No MSG";//没有查到文字返回的默认值
            XmlDocument xdoc=null;
            StreamReader sr=null;
            if (FileName.Equals(string.Empty))
                return string.Empty;
            Assembly a = _LanguageAssembly;
            if (null == a)
            {
                return strTemp;
            }
            // The resource name is the assembly's simple name plus FileName, e.g.
            // "PelsaTec.Languages" + "." + "Main.xml".
            string languageResourcePath = a.GetName().Name + "." + FileName;
            // Null when no resource has exactly this name; resource names are compared
            // case-sensitively.
            Stream resourceStream = a.GetManifestResourceStream(languageResourcePath);
            if (null == resourceStream)
            {
                return strTemp;
            }
            // The resource is parsed again on every call; nothing is cached between lookups.
            sr = new StreamReader(resourceStream);
            xdoc = new System.Xml.XmlDocument();
            // Stops the parser from fetching any external DTD or entity the document references.
            xdoc.XmlResolver = null;
            xdoc.Load(sr);
            sr.Close();
            // Expects a LanguageLibrary root whose children are entries with an ISID attribute and
            // one attribute per language name.
            XmlNodeList xnl = xdoc.SelectSingleNode("LanguageLibrary").ChildNodes;
            foreach (XmlNode xn in xnl)
            {
                // Non-element nodes such as comments have a null Attributes collection and are
                // skipped.
                if (xn.Attributes == null)
                {
                    continue;
                }
                else
                {
                    // The first entry whose ISID matches wins; for example ISID "M001" with
                    // LanguageType "CHN_S" returns that entry's CHN_S attribute.
                    if (xn.Attributes["ISID"].Value == ISID)
                    {
                        return xn.Attributes[LanguageType].Value;
                    }
                }
            }
            return strTemp;
        }

        /// <summary>
        /// 加载语言表
        /// </summary>
        public static void LoadLanguage()
        {
            // Starts from a new empty table, so calling this again reloads rather than appends.
            CreateLanguageTable();

            XmlDocument xdoc = GetLanguageXML();
            XmlNode node = xdoc.SelectSingleNode("LanguageLibrary");
            // Without the root element the table stays empty and every GetLanguage call returns an
            // empty string.
            if (node == null)
            {
                return;
            }

            XmlNodeList xnl = node.ChildNodes;
            foreach (XmlNode xn in xnl)
            {
                // Comments are skipped; every other child is cast to XmlElement and must carry all
                // four attributes.
                if (xn is XmlComment)
                {
                    continue;
                }
                else
                {
                    XmlElement xe = (XmlElement)xn;
                    DataRow row = _Lans.NewRow();

                    row["ISID"] = xe.Attributes["ISID"].Value;
                    row["ENG"] = xe.Attributes["ENG"].Value;
                    row["CHN_T"] = xe.Attributes["CHN_T"].Value;
                    row["CHN_S"] = xe.Attributes["CHN_S"].Value;

                    _Lans.Rows.Add(row);
                }
            }
            // Marks the loaded rows as unchanged, leaving the table with no pending edits.
            _Lans.AcceptChanges();
        }

        /// <summary>
        /// 加载语言xml文档
        /// </summary>
        /// <returns></returns>
        private static XmlDocument GetLanguageXML()
        {
            // Reads from this library's own assembly, not from the assembly loaded by
            // LoadLanguage(appPath).
            Assembly a = typeof(LanguageProvider).Assembly;
            // The .dat resource is parsed as XML despite its extension.
            string resourcePath = a.GetName().Name + ".Languages.dat";
            Stream resourceStream = a.GetManifestResourceStream(resourcePath);
            StreamReader sr = new StreamReader(resourceStream);

            XmlDocument xdoc = new System.Xml.XmlDocument();
            xdoc.XmlResolver = null;
            xdoc.Load(sr);
            sr.Close();
            return xdoc;
        }

        /// <summary>
        /// 建立DataTable支持语言
        /// </summary>
        /// <returns></returns>
        private static DataTable CreateLanguageTable()
        {
            // Column names match the LanguageType member names so GetLanguage can select a column
            // by type.ToString().
            _Lans = new DataTable();
            _Lans.Columns.Add("ISID", typeof(string));
            _Lans.Columns.Add("ENG", typeof(string));
            _Lans.Columns.Add("CHN_T", typeof(string));
            _Lans.Columns.Add("CHN_S", typeof(string));
            return _Lans;
        }

        /// <summary>
        /// 取得多语言
        /// </summary>
        /// <param name="type"></param>
        /// <param name="languageISID"></param>
        /// <returns></returns>
        public static string GetLanguage(LanguageType type,string languageISID)
        {
            // Lazy load: the first lookup builds the table from the embedded resource.
            if (_Lans == null)
                LoadLanguage();

            // Null or empty ISIDs return an empty string; the menu, tree and grid callers treat an
            // empty result as keeping the current text.
            if (languageISID == null || languageISID == string.Empty)
                return string.Empty;

            // Single quotes are doubled for the DataTable filter syntax, e.g. ISID a'b becomes the
            // filter ISID='a''b'.
            DataRow[] rows = _Lans.Select("ISID='" + languageISID.Replace("'", "''") + "'");
            // With duplicate ISIDs the first row is used; for type CHN_T the CHN_T column is
            // returned.
            if (rows != null && rows.Length > 0)
                return rows[0][type.ToString()].ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// 将BarManager管理的BarItem的语言切换成目标语言
        /// </summary>
        /// <param name="barManager"></param>
        public static void SetLanToBarManager(DevExpress.XtraBars.BarManager barManager)
        {
            // Only the links placed directly on each bar are visited; each linked item's caption
            // is replaced even when the lookup returns an empty string.
            foreach (Bar bar in barManager.Bars)
            {
                foreach (BarItemLink link in bar.ItemLinks)
                {
                    BarItem item = link.Item;
                    // Items whose Tag does not implement ILanguageSupport keep their caption.
                    if (item.Tag != null && item.Tag is ILanguageSupport)
                    {
                        string languageISID = (item.Tag as ILanguageSupport).LanguageISID;
                        string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                        item.Caption = lanName;
                    }
                }
            }
        }

        /// <summary>
        /// 将BarManager某个bar中的link转成目标语言
        /// </summary>
        /// <param name="bar">BarManager管理的某个bar</param>
        public static void SetLanToXtraBars(Bar bar)
        {
            // Same per-link logic as SetLanToBarManager, limited to one bar.
            foreach (BarItemLink link in bar.ItemLinks)
            {
                if (link.Item.Tag != null && link.Item.Tag is ILanguageSupport)
                {
                    string languageISID = (link.Item.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    link.Item.Caption = lanName;
                }
            }
        }

        /// <summary>
        /// 目标接口设置语言
        /// </summary>
        /// <param name="obj"></param>
        public static void SetLanToObject(object obj)
        {
            // Delegates to the object's own SetLanguage; LanTag implements it as a no-op, so
            // passing a LanTag has no effect.
            if (obj == null || !(obj is ILanguageSupport))
                return;

            (obj as ILanguageSupport).SetLanguage();
        }

        /// <summary>
        /// 将MeunStrip中的子MenuItem语言转成目标语言
        /// </summary>
        /// <param name="menu"></param>
        private static void SetLanToMenuStripSubItem(ToolStripMenuItem menu)
        {
            // Recursive helper for SetLanToMenuStrip; unlike the top level, a tagged sub-item
            // takes the looked-up text even when it is empty.
            foreach (ToolStripItem item in menu.DropDownItems)
            {
                if (item.Tag != null && item.Tag is ILanguageSupport)
                {
                    string languageISID = (item.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    item.Text = lanName;
                }
                else
                {
                    // Without a LanguageISID tag, AccessibleName serves as the ISID; as at the top
                    // level, an empty result keeps the existing text.
                    if (item.AccessibleName != null)
                    {
                        string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, item.AccessibleName);
                        if (lanName != string.Empty) item.Text = lanName;
                    }
                }
                // Recurses into nested drop-downs to any depth.
                if (item is ToolStripMenuItem && (item as ToolStripMenuItem).DropDownItems.Count > 0)
                    SetLanToMenuStripSubItem(item as ToolStripMenuItem);
            }
        }

        /// <summary>
        /// 将MenuStrip的Item的语言转成目标语言
        /// </summary>
        /// <param name="menu"></param>
        public static void SetLanToMenuStrip(System.Windows.Forms.MenuStrip menu)
        {
            // Each top-level item is translated from its Tag ISID or, failing that, its
            // AccessibleName; its drop-down items are then handled by SetLanToMenuStripSubItem.
            foreach (ToolStripItem item in menu.Items)
            {
                if (item.Tag != null && item.Tag is ILanguageSupport)
                {
                    string languageISID = (item.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    if (lanName != string.Empty) item.Text = lanName;
                }
                else if (item.AccessibleName != null)
                {
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, item.AccessibleName);
                    if (lanName != string.Empty) item.Text = lanName;
                }
                if (item is ToolStripMenuItem && (item as ToolStripMenuItem).DropDownItems.Count > 0)
                    SetLanToMenuStripSubItem(item as ToolStripMenuItem);
            }
        }

        /// <summary>
        /// 将TreeView的子节点语言转成目标语言
        /// </summary>
        /// <param name="treeView"></param>
        public static void SetLanToTreeView(System.Windows.Forms.TreeView treeView)
        {
            // Only root nodes are handled here; SetLanToTreeViewSubNode walks each subtree.
            // Untagged nodes keep their text, but their children are still visited.
            foreach (TreeNode node in treeView.Nodes)
            {
                if (node.Tag != null && node.Tag is ILanguageSupport)
                {
                    string languageISID = (node.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    if (lanName != string.Empty) node.Text = lanName;
                }
                if (node.Nodes.Count > 0)
                    SetLanToTreeViewSubNode(node);
            }
        }

        /// <summary>
        /// 将TreeView的子节点语言转成目标语言
        /// </summary>
        /// <param name="node"></param>
        private static void SetLanToTreeViewSubNode(TreeNode node)
        {
            // Depth-first walk of the subtree with the same keep-text-on-empty rule as the root
            // level.
            foreach (TreeNode nod in node.Nodes)
            {
                if (nod.Tag != null && nod.Tag is ILanguageSupport)
                {
                    string languageISID = (nod.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    if (lanName != string.Empty) nod.Text = lanName;
                }
                if (nod.Nodes.Count > 0)
                    SetLanToTreeViewSubNode(nod);
            }
        }

        /// <summary>
        /// 将NavBar的语言转成目标语言
        /// </summary>
        /// <param name="navbar"></param>
        public static void SetLanToNavBar(NavBarControl navbar)
        {
            // Groups and items are translated in two passes; captions are replaced even when the
            // lookup is empty.
            foreach (NavBarGroup group in navbar.Groups)
            {
                if (group.Tag != null && group.Tag is ILanguageSupport)
                {
                    string languageISID = (group.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    group.Caption = lanName;
                }
            }

            foreach (NavBarItem item in navbar.Items)
            {
                if (item.Tag != null && item.Tag is ILanguageSupport)
                {
                    string languageISID = (item.Tag as ILanguageSupport).LanguageISID;
                    string lanName = LanguageProvider.GetLanguage(_CurrentLanguageType, languageISID);
                    item.Caption = lanName;
                }
            }
        }

        /// <summary>
        /// PanelBase界面语言转换 
        /// </summary>
        /// <param name="panel">需要转换语言的容器</param>
        public static void SetLanToPanel(PanelBase panel)
        {
            // Only direct children implementing ILanguageSupport are translated; nested controls
            // are reached only if a child's own SetLanguage handles them.
            foreach (System.Windows.Forms.Control ctrl in panel.Controls)
            {
                if (ctrl is ILanguageSupport)
                    (ctrl as ILanguageSupport).SetLanguage();
            }
        }

        /// <summary>
        /// Panel界面语言转换 
        /// </summary>
        /// <param name="panel">需要转换语言的容器</param>
        public static void SetLanToPanel(System.Windows.Forms.Panel panel)
        {
            // Same as the PanelBase overload, for a plain Panel.
            foreach (System.Windows.Forms.Control ctrl in panel.Controls)
            {
                if (ctrl is ILanguageSupport)
                    (ctrl as ILanguageSupport).SetLanguage();
            }
        }

        /// <summary>
        /// 将表头转成目标语言
        /// </summary>
        /// <param name="grid"></param>
        public static void SetLanToGrid(GridView grid, LanFieldDefs defs)
        {
            // A column whose FieldName has no entry in defs gets an empty ISID, so its caption is
            // left as is.
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in grid.Columns)
            {
                string languageISID = defs.GetLanISID(column.FieldName);
                string lanName = LanguageProvider.GetLanguage(CurrentLanguageType, languageISID);
                if (lanName != string.Empty)
                    column.Caption = lanName;
            }
        }

        /// <summary>
        /// 将表头转成目标语言
        /// 从GridCulumn的Tag中取得多语言ISID
        /// </summary>
        /// <param name="grid"></param>
        public static void SetLanToGrid(GridView grid)
        {
            foreach (DevExpress.XtraGrid.Columns.GridColumn column in grid.Columns)
            {
                // The Tag must hold the ISID string itself; a null Tag becomes an empty string and
                // leaves the caption unchanged.
                string languageISID = Convert.ToString(column.Tag);
                string lanName = LanguageProvider.GetLanguage(CurrentLanguageType, languageISID);
                if (lanName != string.Empty)
                    column.Caption = lanName;
            }
        }
    }

    /// <summary>
    /// grid字段对应语言标识
    /// </summary>
    public class LanFieldDefs
    {
        /// <summary>
        /// Maps grid column FieldName to ISID; string keys are matched case-sensitively.
        /// </summary>
        private System.Collections.Hashtable _data = new System.Collections.Hashtable();

        public void AddDef(string fieldName, string lanISID)
        {
            // Hashtable.Add throws ArgumentException if the field name is already mapped.
            _data.Add(fieldName, lanISID);
        }

        /// <summary>
        /// 获取前端语言标识
        /// </summary>
        /// <param name="fieldName">字段名</param>
        public string GetLanISID(string fieldName)
        {
            // Unknown field names return an empty string, which SetLanToGrid treats as no
            // translation.
            if (_data.ContainsKey(fieldName))
                return _data[fieldName].ToString();
            else
                return string.Empty;
        }
    }

    /// <summary>
    /// Holds an ISID for use as a control or item Tag; its SetLanguage members do nothing, so it
    /// only feeds the Tag-based lookups.
    /// </summary>
    public class LanTag : ILanguageSupport
    {
        private string _LanguageISID = string.Empty;

        public LanTag(string lanID)
        {
            _LanguageISID = lanID;
        }

        #region ILanguageSupport 成员
        public string LanguageISID
        {
            get { return _LanguageISID; }
            set { _LanguageISID = value; }
        }

        /// <summary>
        /// 转换当前控件的语言，用于不具有标准接口的控件
        /// </summary>
        public void SetLanguage(string language) { }

        /// <summary>
        /// 转换当前控件的语言(具有标准接口语言形式：Myform.SetLanguage（））
        /// </summary>
        public void SetLanguage() { }

        public void SetLanguageTag() { }
        #endregion
    }

    /// <summary>
    /// Used two ways: as a Tag value, where only LanguageISID is read, and as a control, where
    /// SetLanToObject and SetLanToPanel call SetLanguage().
    /// </summary>
    public interface ILanguageSupport
    {
        string LanguageISID { get; set; }
        void SetLanguage(string language);
        void SetLanguage();
        void SetLanguageTag();
    }
}
