/*
 * Loads an embedded XML table of translations and pushes the text for the current language onto
 * WinForms and DevExpress controls. Each translation row carries an ISID key plus one column per
 * LanguageType member: ENG, CHN_T and CHN_S. GetLanguage builds the table on first use, so callers
 * need no setup step. Each SetLanTo method either reads an ILanguageSupport ISID from an element's
 * Tag and calls GetLanguage with the static current language, or asks the element to refresh
 * itself. LanFieldDefs maps grid field names to ISIDs for the grid overload that does not use
 * column tags.
 */
using System;
using System.Xml;
using System.Data;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;

namespace ixmedex.Language{
	/// <summary>
	/// 语言类型
	/// </summary>
	public enum LanguageType
	{
		/// <summary>
		/// 默认
		/// </summary>
		DEFAULT = -1,
		/// <summary>
		/// 英语
		/// </summary>
		ENG = 0,
		/// <summary>
		/// 繁体中文
		/// </summary>
		CHN_T = 1,
		/// <summary>
		/// 简体中文
		/// </summary>
		CHN_S =2
	}

	/// <summary>
	/// 语言提供器
	/// </summary>
	public class LanguageProvider
	{
		/// <summary>
		/// 当前使用的语言类型
		/// </summary>
		static LanguageType _CurrentLanguageType = LanguageType.ENG;
		/// <summary>
		/// 当前使用的语言类型
		/// </summary>
		public static LanguageType CurrentLanguageType
		{
			// Changing this does not refresh controls by itself; call the SetLanTo methods again
			// afterwards.
			get
			{
				return _CurrentLanguageType;
			}
			set
			{
				_CurrentLanguageType = value;
			}
		}

		/// <summary>
		/// 所有语种列表
		/// </summary>
		static DataTable _Lans = null;
		/// <summary>
		/// 所有语种列表
		/// </summary>
		public static DataTable LanguageData
		{
			get
			{
				return _Lans;
			}
		}

		/// <summary>
		/// 加载语种
		/// </summary>
		public static void LoadLanguage()
		{
			// A fresh table replaces any earlier one, so calling LoadLanguage again reloads
			// without duplicating rows.
			CreateLanguageTable();
			XmlDocument doc = GetLanguageXML();

			XmlNode root = doc.SelectSingleNode("LanguageLibrary");

			if(root == null) return;
			XmlNodeList  nodes = root.ChildNodes;
			// Every element under LanguageLibrary must carry all four attributes; a missing one
			// yields a null attribute, and reading its Value throws. Comment nodes are skipped,
			// but any other non-element node would fail the cast.
			foreach(XmlNode node in nodes)
			{
				if(node is XmlComment) continue;
				XmlElement ele = (XmlElement)node;
				DataRow dr = _Lans.NewRow();
				dr["ISID"] = ele.Attributes["ISID"].Value;
				dr["ENG"] = ele.Attributes["ENG"].Value;
				dr["CHN_T"] = ele.Attributes["CHN_T"].Value;
				dr["CHN_S"] = ele.Attributes["CHN_S"].Value;

				_Lans.Rows.Add(dr);
			}

			// Marks the loaded rows as unchanged, so the table starts with no pending edits.
			_Lans.AcceptChanges();
		}

		private static XmlDocument GetLanguageXML()
		{
			Assembly myAssembly = typeof(LanguageProvider).Assembly;
			// The resource must exist under the assembly's own name plus ".Languages.dat", for
			// example "ixmedex.Language.Languages.dat".
			string resourceName = myAssembly.GetName().Name + ".Languages.dat";

			Stream myStream = myAssembly.GetManifestResourceStream(resourceName);
			StreamReader sr = new StreamReader(myStream);
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(sr);
			sr.Close();
			return doc;
		}


		/// <summary>
		/// 创建语种列表
		/// </summary>
		/// <returns></returns>
		private static DataTable CreateLanguageTable()
		{
			// Column names match the LanguageType member names exactly, because GetLanguage picks
			// the column with type.ToString().
			_Lans = new DataTable();
			_Lans.Columns.Add("ISID",typeof(string));
			_Lans.Columns.Add("ENG",typeof(string));
			_Lans.Columns.Add("CHN_T",typeof(string));
			_Lans.Columns.Add("CHN_S",typeof(string));

			return _Lans;
		}


		/// <summary>
		/// 依据语种类型获得相应的文本值
		/// </summary>
		/// <param name="type">语种类型</param>
		/// <param name="languageISID">语种ISID</param>
		/// <returns></returns>
		public static string GetLanguage(LanguageType type,string languageISID)
		{
			//判断语言表是否存在
			if(_Lans == null) LoadLanguage();
			// The table is loaded before this check, so even an empty key triggers the first load.
			if(languageISID == null || languageISID == string.Empty) return string.Empty;

			//根据ISID查询语种信息
			DataRow[] rows = _Lans.Select("ISID='"+ languageISID.Replace("'", "''") + "'");
			//退出条件判断
			if(rows == null || rows.Length <= 0) return string.Empty;

			// DEFAULT has no column of its own and reads the ENG text, the provider's starting
			// language.
			if(type == LanguageType.DEFAULT) type = LanguageType.ENG;
			//返回具体类型
			return rows[0][type.ToString()].ToString();
		}

		/// <summary>
		/// 设置当前语种到BarManager
		/// </summary>
		/// <param name="barManager"></param>
		public static void SetLanToBarManager(BarManager barManager)
		{
			// Captions are overwritten even when no translation is found, which leaves those items
			// with an empty caption.
			foreach(Bar bar in barManager.Bars)
			{
				foreach(BarItemLink link in bar.ItemLinks)
				{
					BarItem item = link.Item;
					if(item.Tag != null && item.Tag is ILanguageSupport)
					{
						string isid = ((ILanguageSupport)item.Tag).LanguageISID;
						string text = LanguageProvider.GetLanguage(_CurrentLanguageType, isid);
						item.Caption = text;
					}
				}
			}
		}

		/// <summary>
		/// 设置当前语种到XtraBars
		/// </summary>
		/// <param name="bar"></param>
		public static void SetLanToXtraBars(Bar bar)
		{
			foreach(BarItemLink link in bar.ItemLinks)
			{
				if(link.Item.Tag != null && link.Item.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)link.Item.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,isid);
					link.Item.Caption = text;
				}
			}
		}


		/// <summary>
		/// 设置当前语种到对象
		/// </summary>
		/// <param name="obj"></param>
		public static void SetLanToObject(object obj)
		{
			// Delegates the refresh to the object's own SetLanguage; LanTag's version does
			// nothing.
			if(obj == null || !(obj is ILanguageSupport)) return;
			((ILanguageSupport)obj).SetLanguage();
		}


		/// <summary>
		/// 设置MenuStrip递归到次级菜单方法
		/// </summary>
		/// <param name="menu"></param>
		private static void SetLanToMenuStripSubItem(ToolStripMenuItem menu)
		{
			// Walks submenus recursively. An item whose Tag is not ILanguageSupport can still be
			// translated by using its AccessibleName as the ISID, and that fallback keeps the old
			// text when the lookup is empty.
			foreach(ToolStripItem item in menu.DropDownItems)
			{
				if(item.Tag != null && item.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)item.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,isid);
					item.Text = text;
				}
				else if(item.AccessibleName != null )
				{
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,item.AccessibleName);
					if(text != string.Empty) item.Text = text;
				}
				if(item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0)
					SetLanToMenuStripSubItem(item as ToolStripMenuItem);
			}
		}

		/// <summary>
		/// 设置当前语种到MenuStrip
		/// </summary>
		/// <param name="menu"></param>
		public static void SetLanToMenuStrip(MenuStrip menu)
		{
			foreach(ToolStripItem item in menu.Items)
			{
				if(item.Tag != null && item.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)item.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,isid);
					// Top-level items keep their design-time text when no translation is found;
					// tagged submenu items are overwritten even with an empty string.
					if(text != string.Empty) item.Text = text;
				}
				else if(item.AccessibleName != null )
				{
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,item.AccessibleName);
					if(text != string.Empty) item.Text = text;
				}
				if(item is ToolStripMenuItem && ((ToolStripMenuItem)item).DropDownItems.Count > 0)
					SetLanToMenuStripSubItem(item as ToolStripMenuItem);
			}
		}
		/// <summary>
		/// 设置当前语种到TreeView
		/// </summary>
		/// <param name="treeView"></param>
		public static void SetLanToTreeView(TreeView treeView)
		{
			// Only tagged nodes are renamed, and only when a translation exists; the walk still
			// descends into untagged nodes.
			foreach(TreeNode node in treeView.Nodes)
			{
				if(node.Tag != null && node.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)node.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,isid);
					if(text != string.Empty) node.Text = text;
				}
				if(node.Nodes.Count > 0) SetLanToTreeViewSubNode(node);
			}
		}

		private static void SetLanToTreeViewSubNode(TreeNode node)
		{
			foreach(TreeNode subNode in node.Nodes)
			{
				if(subNode.Tag != null && subNode.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)subNode.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType,isid);
					if(text != string.Empty) subNode.Text = text;
				}
				if(subNode.Nodes.Count > 0) SetLanToTreeViewSubNode(subNode);
			}
		}

		/// <summary>
		/// 设置当前语种到NavBar
		/// </summary>
		/// <param name="navbar"></param>
		public static void SetLanToNavBar(NavBarControl navbar)
		{
			// Groups and items are separate collections, so each needs its own pass; both
			// overwrite captions even with an empty result.
			foreach(NavBarGroup item in navbar.Groups)
			{
				if(item.Tag != null && item.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)item.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType, isid);
					item.Caption = text;
				}
			}

			foreach(NavBarItem item in navbar.Items)
			{
				if(item.Tag != null && item.Tag is ILanguageSupport)
				{
					string isid = ((ILanguageSupport)item.Tag).LanguageISID;
					string text = LanguageProvider.GetLanguage(_CurrentLanguageType, isid);
					item.Caption = text;
				}
			}
		}

		/// <summary>
		/// 设置当前语种到Panel
		/// </summary>
		/// <param name="panel"></param>
		public static void SetLanToPanel(DevExpress.Utils.Controls.PanelBase panel)
		{
			// Only direct children are visited; controls nested inside child containers are not
			// refreshed here.
			foreach(Control ctrl in panel.Controls)
			{
				if(ctrl is ILanguageSupport)
					((ILanguageSupport)ctrl).SetLanguage();
			}
		}

		/// <summary>
		/// 设置当前语种到Panel
		/// </summary>
		/// <param name="panel"></param>
		public static void SetLanToPanel(Panel panel)
		{
			foreach(Control ctrl in panel.Controls)
			{
				if(ctrl is ILanguageSupport)
					((ILanguageSupport)ctrl).SetLanguage();
			}
		}

		/// <summary>
		/// 设定当前语种到Grid
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="defs"></param>
		public static void SetLanToGrid(GridView grid,LanFieldDefs defs)
		{
			foreach(DevExpress.XtraGrid.Columns.GridColumn col in grid.Columns)
			{
				// A field missing from defs gives an empty ISID, which GetLanguage turns into an
				// empty string, so that column keeps its caption.
				string isid = defs.GetLanISID(col.FieldName);
				string text = GetLanguage(LanguageProvider.CurrentLanguageType,isid);
				if(text != string.Empty) col.Caption = text;
			}
		}

		/// <summary>
		/// 设定当前语种到Grid
		/// </summary>
		/// <param name="grid"></param>
		public static void SetLanToGrid(GridView grid)
		{
			foreach(DevExpress.XtraGrid.Columns.GridColumn col in grid.Columns)
			{
				// Convert.ToString turns a null Tag into an empty string, so untagged columns keep
				// their captions.
				string isid = Convert.ToString(col.Tag);
				string text = GetLanguage(LanguageProvider.CurrentLanguageType,isid);
				if(text != string.Empty) col.Caption = text;
			}
		}
	}


	/// <summary>
	/// 字段语言描述项
	/// </summary>
	public class LanFieldDefs
	{
		/// <summary>
		/// 定义数据缓冲区
		/// </summary>
		Hashtable _data = new Hashtable();

		/// <summary>
		/// 添加项目
		/// </summary>
		/// <param name="fieldName"></param>
		/// <param name="lanISID"></param>
		public void AddDef(string fieldName,string lanISID)
		{
			// Hashtable.Add throws on a duplicate field name, so each field can be mapped only
			// once.
			_data.Add(fieldName,lanISID);
		}

		/// <summary>
		/// 获得字段的显示ISID
		/// </summary>
		/// <param name="fieldName">字段名</param>
		/// <returns>返回对应字段的显示ISID</returns>
		public string GetLanISID(string fieldName)
		{
			if(_data.ContainsKey(fieldName)) return _data[fieldName].ToString();
			return string.Empty;
		}
	}
}
