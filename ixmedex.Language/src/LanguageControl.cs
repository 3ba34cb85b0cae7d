using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Data;

namespace ixmedex.Language
{
    /// <summary>
    /// 语言设定
    /// </summary>
    public class LanguageControl
    {
        //本次启动的总控语言类别,设定成可以改变，以在使用程序时可以进行变更(变更完成后需要重启程序)
        public static string CurrentLanguageType = "CN";

        public static System.Reflection.Assembly LanguageAssembly
        {
            get { return _LanguageAssembly; }
        }
        //程序集   
        static Assembly _LanguageAssembly = null;

        /// <summary>
        /// 加载语言资源
        /// </summary>
        /// <param name="appPath">当前应用路径</param>
        public static void LoadLanguage(string appPath)
        {
            // Loads at most once per process; later calls keep the first assembly even if a
            // different appPath is passed.
            if (null != _LanguageAssembly) return;
            string fileName = appPath + @"\ixmedex.Language.dll";
            // A missing file leaves the assembly null, and every lookup then falls back to "No
            // MSG" or the caller's own text instead of throwing.
            if (!File.Exists(fileName)) return;
            _LanguageAssembly = System.Reflection.Assembly.LoadFrom(fileName);  //把文件读成程序集

        }

        /// <summary>
        /// 依据语言种类，模块名，模块里的具体元素取提示信息
        /// </summary>
        /// <param name="LanguageType">语言种类</param>
        /// <param name="ISID">模块里的具体元素</param>
        /// <param name="FileName">Xml文件名</param>
        /// <returns></returns>
        public static string GetMessage(string LanguageType, string ISID, string FileName)
        {
            //从XML文件里取出语种信息
            string message = "No MSG";

            XmlDocument m_XmlDocument = null;
            // Checked before the assembly, so an empty file name gives an empty string rather than
            // "No MSG".
            if (FileName.Equals(string.Empty)) return string.Empty;
            StreamReader sr = null;


            Assembly assembly = _LanguageAssembly;
            if (null == assembly) return message;

            // Manifest resource names are the assembly name plus the file name, e.g.
            // "ixmedex.Language" and "Msg.xml" give "ixmedex.Language.Msg.xml"; the case must
            // match exactly.
            string resourceName = assembly.GetName().Name + "." + FileName;
            Stream stm = assembly.GetManifestResourceStream(resourceName);

            if (null == stm) return message;

            sr = new StreamReader(stm);
            m_XmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities are never fetched while the resource is
            // parsed.
            m_XmlDocument.XmlResolver = null;
            m_XmlDocument.Load(sr);
            sr.Close();
            // Assumes a "Languages" root whose children are all elements carrying an ISID
            // attribute; a comment node or a missing attribute throws here.
            XmlNodeList msglist = m_XmlDocument.SelectSingleNode("Languages").ChildNodes;
            foreach (XmlNode nodelan in msglist)
            {
                XmlElement e_nodelan = (XmlElement)nodelan;
                // The outer ISID picks the message, then the child whose InfoName equals
                // LanguageType gives its text; the first such child wins.
                if (e_nodelan.Attributes["ISID"].Value == ISID)
                {
                    XmlNodeList lanlist = nodelan.ChildNodes;
                    foreach (XmlNode lannode in lanlist)
                    {
                        XmlElement e_lannode = (XmlElement)lannode;

                        if (e_lannode.Attributes["InfoName"].Value == LanguageType)
                        {
                            message = e_lannode.InnerText;
                            return message;
                        }
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// 取菜单的英文名
        /// </summary>
        /// <param name="CHNDescription"></param>
        /// <param name="xmlFile"></param>
        /// <returns></returns>
        public static string GetMenuEnglishNameByCHN(string CHNDescription, string xmlFile)
        {
            LanguageControl en = new LanguageControl();
            DataSet ds = en.GetMenuLanguageData(_LanguageAssembly, xmlFile);
            // On a missing resource or empty data the Chinese text is returned unchanged, so
            // callers always get something to display.
            if (ds == null || ds.Tables.Count == 0) return CHNDescription;
            DataTable tbl = ds.Tables[0];
            // Quotes are doubled so a name like "O'Brien" stays one DataTable filter literal and
            // does not break the expression.
            string filter = string.Format("CommandName='{0}'", (CHNDescription ?? string.Empty).Replace("'", "''"));
            DataRow[] rows = tbl.Select(filter);
            if (rows != null && rows.Length > 0) return rows[0]["EnglishName"].ToString();
            return CHNDescription;
        }

        /// <summary>
        /// 获得菜单的英文名
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="menuName">菜单名</param>
        /// <returns></returns>
        public static string GetMenuEnglishName(DataSet ds, string menuName)
        {
            // "None Name" is the fixed fallback, unlike GetMenuEnglishNameByCHN which echoes its
            // input.
            if (ds == null || ds.Tables.Count == 0) return "None Name";
            DataTable tbl = ds.Tables[0];
            string filter = string.Format("MenuName='{0}'", (menuName ?? string.Empty).Replace("'", "''"));
            DataRow[] rows = tbl.Select(filter);
            if (rows != null && rows.Length > 0) return rows[0]["EnglishName"].ToString();
            return "None Name";
        }

        /// <summary>
        /// 获得多语言菜单名称
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <returns></returns>
        public DataSet GetMenuLanguageData(string xmlFile)
        {
            return GetMenuLanguageData(_LanguageAssembly, xmlFile);
        }

        /// <summary>
        /// 获得多语言菜单名称
        /// </summary>
        /// <param name="xmlFile"></param>
        /// <param name="asm"></param>
        /// <returns></returns>
        public DataSet GetMenuLanguageData(Assembly asm, string xmlFile)
        {
            Stream stream = null;
            DataSet ds = new DataSet();
            if (null == asm) return null;
            string[] rNames = asm.GetManifestResourceNames();
            foreach (string resourceName in rNames)
            {
                // Matches by suffix and ignores case, so the first resource whose name ends with
                // xmlFile is read, whatever namespace prefix it has.
                if (!resourceName.ToLower().EndsWith(xmlFile.ToLower())) continue;
                stream = asm.GetManifestResourceStream(resourceName);
                if (null != stream)
                {
                    XmlTextReader reader = new XmlTextReader(stream);
                    reader.XmlResolver = null;
                    ds.ReadXml(reader);
                    stream.Close();
                    stream = null;
                    return ds;
                }
            }
            // Null means no language assembly was loaded or no resource matched; callers check for
            // null as well as for an empty table set.
            return null;
        }
    }
}
