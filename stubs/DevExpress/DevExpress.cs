// Stand-in for the DevExpress WinForms controls, which no registry here serves. It holds only the
// types and members that the two LanguageProvider.cs files call (and the tests need to fill them),
// written from those calls: plain classes and lists, no drawing and no behaviour of the real suite.
using System.Collections.Generic;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class BarManager
    {
        public List<Bar> Bars { get; } = new List<Bar>();
    }

    public class Bar
    {
        public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();
    }

    public class BarItemLink
    {
        public BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class BarItem
    {
        public object Tag { get; set; }
        public string Caption { get; set; }
    }
}

namespace DevExpress.XtraNavBar
{
    public class NavBarControl
    {
        public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
        public List<NavBarItem> Items { get; } = new List<NavBarItem>();
    }

    public class NavElement
    {
        public object Tag { get; set; }
        public string Caption { get; set; }
    }

    public class NavBarGroup : NavElement { }

    public class NavBarItem : NavElement { }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string FieldName { get; set; }
        public object Tag { get; set; }
        public string Caption { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView
    {
        public List<DevExpress.XtraGrid.Columns.GridColumn> Columns { get; } = new List<DevExpress.XtraGrid.Columns.GridColumn>();
    }
}

namespace DevExpress.Utils.Controls
{
    /// <summary>A container control; the callers only walk its Controls.</summary>
    public class PanelBase : Control { }
}
