/*
 * Provides a skinned, owner-drawn tree view that builds its nodes from a group DataTable and an
 * item DataTable and paints only the rows scrolled into view. The nested NodeData owns the node
 * tree, a string-keyed dictionary from row key values to nodes, and the selection state. Its own
 * nested ViewNodeData keeps a sorted list of the currently visible nodes, and a node's position in
 * that list is the view index used by painting, hit testing, keyboard and mouse handling. SetData
 * must run before DataBind, which selects the top group rows, recursively adds child groups and
 * items, then seeds the visible list from the root nodes. Expanding or collapsing a group rewrites
 * the visible list and raises a data-changed notification that recomputes the vertical scroll bar
 * and repaints. NodeMemory holds a snapshot of the tree, dictionary and visible list that
 * NodeCopyTo fills and NodeAddRange reinserts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.VisualStyles;
using Dorverix.Windows.Forms;
using Dorverix.Windows.Forms.Skin;
using ContentAlignment = System.Drawing.ContentAlignment;
namespace Dorverix.Windows.Forms
{
    /// <summary>
    /// 사용자가 Drawing형태를 설정할 수 있는 TreeView 컨트롤
    /// </summary>
    /// <remarks>
    /// <para>너무 많은 Data를 지원할 경우, 실행 속도가 느려질 수 있다.</para>
    /// <para>Paint 이벤트를 활용하지 않고 Drawing에 사용된 이벤트를 활용할 것</para>
    /// </remarks>
    [ToolboxBitmap(typeof(System.Windows.Forms.TreeView))]
    [ToolboxItem(true)]
    public class SmartTreeView : SkinControlBase
    {
        #region Constant
        /// <summary>
        /// Horizontal inset in pixels between the border and a node row on each side; GetNodeBounds
        /// and painting subtract it twice from the width, so a 200-pixel canvas with 1-pixel
        /// borders leaves a 196-pixel row.
        /// </summary>
        private const int ITEM_MARGIN = 1;
        /// <summary>
        /// Side of the square checkbox glyph; together with CHECKBOX_MARGIN it reserves a 20-pixel
        /// slot before the image and text whenever CheckBoxes is true.
        /// </summary>
        private const int CHECKBOX_WIDTH = 16;
        private const int CHECKBOX_MARGIN = 4;
        /// <summary>
        /// Gap added after the ImageList image width when reserving the image slot; with 16-pixel
        /// images the text starts 20 pixels after the checkbox slot.
        /// </summary>
        private const int IMAGE_MARGIN = 4;
        /// <summary>
        /// Rows moved by one mouse wheel notification; OnMouseWheel uses only the sign of Delta, so
        /// a larger delta still moves three rows.
        /// </summary>
        private const int WHEEL_STEP = 3;

        /// <summary>
        /// Reported by ScrollBarWidth and ScrollBarHeight only while the matching scroll bar is
        /// visible; used to keep right- and bottom-aligned background images clear of the bars.
        /// </summary>
        private const int SCROLL_WIDTH = 16;
        private const int SCROLL_HEIGHT = 16;
        #endregion

        #region Event & Delegate definition
        /// <summary>
        /// Treenode 카운트 변경시 발생(내부 사용)
        /// </summary>
        public event EventHandler ViewNodeCountChanged;

        /// <summary>
        /// Raises the TreeView.NodeExpanding event.
        /// </summary>
        [Description("트리 노드가 확장될 때 이벤트가 발생합니다.")]
        public event EventHandler<TreeNodeEventArgs> NodeExpanding;

        /// <summary>
        /// Raises the TreeView.NodeExpanded event.
        /// </summary>
        [Description("트리 노드가 확장되면 이벤트가 발생합니다.")]
        public event EventHandler<TreeNodeEventArgs> NodeExpanded;

        /// <summary>
        /// Raises the TreeView.NodeCollapsing event.
        /// </summary>
        [Description("트리 노드가 축소될 때 이벤트가 발생합니다.")]
        public event EventHandler<TreeNodeEventArgs> NodeCollapsing;

        /// <summary>
        /// Raises the TreeView.NodeCollapsed event.
        /// </summary>
        [Description("트리 노드가 축소되면 이벤트가 발생합니다.")]
        public event EventHandler<TreeNodeEventArgs> NodeCollapsed;

        /// <summary>
        /// 사용자 정의 정렬 키를 요청할 때 발생한다.
        /// </summary>
        [Description("사용자 정의 정렬 키 값을 요청할 때 이벤트가 발생합니다.")]
        public event EventHandler<TreeNodeCustomSortEventArgs> GetCustomSortKey;

        /// <summary>
        /// SelectedNode의 Index가 변경되면 이벤트가 발생한다.
        /// </summary>
        [Description("선택된 TreeNode의 Index가 변경되면 이벤트가 발생합니다.")]
        public event EventHandler SelectedIndexChanged;

        /// <summary>
        /// PreSelectedNode(마우스가 가르키고 있는 노드)의 Index가 변경되면 이벤트가 발생한다.
        /// </summary>
        [Description("마우스가 가르키고 있는 TreeNode의 Index가 변경되면 이벤트가 발생합니다.")]
        public event EventHandler PreSelectedIndexChanged;

        /// <summary>
        /// 트리 노드의 문자열의 너비를 계산이 필요할 때 이벤트가 발생한다.
        /// </summary>
        [Description("트리 노드의 문자열의 너비를 계산이 필요할 때 이벤트가 발생한다.")]
        public event MeasureNodeEventHandler MeasureNode;

        /// <summary>
        /// OwnerDrawImage가 True일 때 이미지를 그려야 할 때 발생한다.
        /// </summary>
        [Description("OwnerDrawImage = True이고 TreeNode Image를 그를 때 이벤트가 발생한다.")]
        public event SmartDrawNodeImageEventHandler DrawImage;

        /// <summary>
        /// OwnerDrawText가 True일 때 Text를 그려야 할 때 발생한다.
        /// </summary>
        [Description("OwnerDrawText = True이면 텍스트를 그릴 때 이벤트가 발생한다.")]
        public event SmartDrawNodeEventHandler DrawText;

        /// <summary>
        /// OwnerDrawBorder가 True일 때 Border를 그려야 할 때 발생한다.
        /// </summary>
        [Description("OwnerDrawBorder = True이면 테두리를 그릴 때 이벤트가 발생합니다.")]
        public event PaintEventHandler DrawBorder;
        #endregion

        #region Property define
        /// <summary>
        /// Gets TreeView의 자식 노드 목록.
        /// </summary>
        public TreeNodeCollection Nodes => _node.Nodes;

        /// <summary>
        /// 그룹 Key를 가져오거나 설정합니다. 고유한 값.
        /// </summary>
        [DefaultValue(null)]
        public string GroupKey
        {
            // Column in the group table whose value identifies a group; GroupAdd selects child
            // groups whose GroupReferenceKey value equals this column's value in the parent row.
            get { return _groupKey; }
            set { _groupKey = value; }
        }

        /// <summary>
        /// 그룹 참조 Key를 가져오거나 설정합니다. GroupKey의 상위 아이템을 찾기 위한 연결 수단으로 사용되는 값.
        /// </summary>
        [DefaultValue(null)]
        public string GroupReferenceKey
        {
            // Column in the group table that holds the parent group's key value; Add selects the
            // rows whose value here equals GroupTopValue, and GetDictionaryRefKey uses it to look
            // up the parent node.
            get { return _groupRefKey; }
            set { _groupRefKey = value; }
        }

        /// <summary>
        /// 그룹 정렬 순서 컬렉션을 가져옵니다.
        /// </summary>
        [TypeConverter(typeof(CollectionConverter))]
        [Description("그룹 정렬 순서 컬렉션을 가져옵니다.")]
        [Browsable(false)]
        public TreeNodeSortCollection GroupSortOrders
        {
            // Its ToString result is passed as the sort expression to DataTable.Select for every
            // group query, so it decides the order in which sibling groups are added.
            get { return _groupSortOrders; }
        }

        /// <summary>
        /// 노드가 속한 그룹의 Key명을 가져오거나 설정한다.
        /// </summary>
        [DefaultValue(null)]
        public string GroupValueMember
        {
            // A null backing value is reported as an empty string, so readers never receive null.
            get
            {
                string value = _groupValueMember;
                return value == null ? string.Empty : value;
            }
            set
            {
                _groupValueMember = value;
            }
        }

        /// <summary>
        /// Gets 그룹에 포함된 표시 멤버를 TreeListFormat에서 Key~Field 순으로 나열하여 TreeNode의 텍스트 표시 여부 설정하는 값을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// <para>If GroupValueMember is "Name" : </para>
        /// <para>Example:
        /// <code>
        /// DataTable table;
        /// this.treeView.GroupDisplaysMembers.Format = "{0}명";
        /// this.treeView.GroupDisplaysMembers.Fields.Add("Name");
        /// 
        /// table.PrimaryKey = new DataColumn[]{table.Columns["Name"]};
        /// this.treeView.DataBind("Name", table);
        /// 
        /// Result :
        /// 홍길동명
        /// 김길동명
        /// 나길동명
        /// </code>
        /// </para>
        /// <para>If GroupValueMember is "Code" :</para>
        /// <para>Example:
        /// <code>
        /// DataTable table = this.GetDataTable();
        /// this.treeView.GroupDisplayMembers.Format = "{1}({0}명)";
        /// this.treeView.GroupDisplayMembers.Fields.Add("Code");
        /// this.treeView.GroupDisplayMembers.Fields.Add("CodeName");
        /// 
        /// table.PrimaryKey = new DataColumn[]{table.Columns["Code"]};
        /// this.treeView.DataBind("Code", table);
        /// 
        /// Result :
        /// (A)대표팀(30명)
        /// (B)총무팀(20명)
        /// (C)우선팀(10명)
        /// </code>
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeNodeTextFormat GroupDisplayMembers
        {
            // Read by CreateGroupNodeName: each field name in order becomes placeholder {0}, {1}
            // and so on in the Format string.
            get { return _groupDisplayMembers; }
            set { _groupDisplayMembers = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeNodeTextFormat GroupDisplayMembersForSort
        {
            // Falls back to GroupDisplayMembers when no separate format has been assigned or when
            // the assigned one has no fields.
            get
            {
                if (_groupDisplayMembersForSort == null) return _groupDisplayMembers;
                if (_groupDisplayMembersForSort.Count == 0) return _groupDisplayMembers;
                return _groupDisplayMembersForSort;
            }
            set { _groupDisplayMembersForSort = value; }
        }

        /// <summary>
        /// 트리의 최상위 Root 그룹 Value를 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// 특정 그룹을 기준으로 함을 할 때, 해당 그룹 Value를 설정한다.
        /// </remarks>
        [Browsable(false)]
        [DefaultValue(null)]
        public object GroupTopValue
        {
            // GroupReferenceKey value whose rows become the top-level groups in Add, and the item
            // group value used by the root-level item pass; while it is null DataBind adds no
            // nodes.
            get { return _groupTopValue; }
            set { _groupTopValue = value; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public object GroupRootValue
        {
            // Compared with GroupTopValue in Add to decide whether top rows attach straight to the
            // root collection, and with an item row's GroupKey value in ItemAdd to place items at
            // the root.
            get { return _groupRootValue; }
            set { _groupRootValue = value; }
        }

        /// <summary>
        /// 그룹 Data 필터 문자열
        /// </summary>
        [Browsable(false)]
        public string GroupFilter
        {
            // Null reads as empty; when not empty, the query builders AND it with the key
            // equality, for example "(Ref=5) AND (Use=1)".
            get { return _groupFilter ?? string.Empty; }
            set { _groupFilter = value; }
        }

        /// <summary>
        /// 아이템 Key를 가져오거나 설정합니다. 고유한 값.
        /// </summary>
        [DefaultValue(null)]
        public string ItemKey
        {
            // Column in the item table; SetItemData records its data type when the table contains
            // it.
            get { return _itemKey; }
            set { _itemKey = value; }
        }

        /// <summary>
        /// 아이템 Key를 가져오거나 설정합니다.  고유한 값.
        /// </summary>
        [DefaultValue(null)]
        public string ItemReferenceKey
        {
            get { return _itemRegKey; }
            set { _itemRegKey = value; }
        }

        /// <summary>
        /// 아이템 정렬 순서 컬렉션을 가져옵니다.
        /// </summary>
        [TypeConverter(typeof(CollectionConverter))]
        [Description("아이템 정렬 순서 컬렉션을 가져옵니다.")]
        [Browsable(false)]
        public TreeNodeSortCollection ItemSortOrders
        {
            // Its ToString result is the sort expression for every item query in ItemAdd, so it
            // fixes the order in which sibling items are inserted.
            get { return _itemSortOrders; }
        }

        /// <summary>
        /// 아이템의 Key명을 가져오거나 설정한다.(해당 ItemColumn은 숨김처럼 설정된다.)
        /// </summary>
        [DefaultValue(null)]
        public string ItemValueMember
        {
            // A null backing value is reported as an empty string.
            get
            {
                string value = _itemValueMember;
                return value == null ? string.Empty : value;
            }
            set
            {
                _itemValueMember = value;
            }
        }

        /// <summary>
        /// Gets TreeListFormat에서 Key~Field 순으로 나열하여 TreeNode의 텍스트 표시 여부 설정하는 값을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// <para>If GroupValueMember is "Name" : </para>
        /// <para>Example:
        /// <code>
        /// DataTable table;
        /// this.treeView.ItemDisplaysMembers.Format = "{0}명";
        /// this.treeView.ItemDisplaysMembers.Add("Name");
        /// 
        /// table.PrimaryKey = new DataColumn[]{table.Columns["Name"]};
        /// this.treeView.DataBind("Name", table);
        /// 
        /// Result :
        /// 홍길동명
        /// 김길동명
        /// 나길동명
        /// </code>
        /// </para>
        /// <para>If GroupValueMember is "Code" :</para>
        /// <para>Example:
        /// <code>
        /// DataTable table = this.GetDataTable();
        /// this.treeView.ItemDisplayMembers.Format = "{1}({0}명)";
        /// this.treeView.ItemDisplayMembers.Fields.Add("Code");
        /// this.treeView.ItemDisplayMembers.Fields.Add("Name");
        /// 
        /// table.PrimaryKey = new DataColumn[]{table.Columns["Code"]};
        /// this.treeView.DataBind("Code", table);
        /// 
        /// Result :
        /// (A)대표이사명
        /// (B)총무이사(10명)
        /// (C)김길동(20명)
        /// </code>
        /// </para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeNodeTextFormat ItemDisplayMembers
        {
            // Read by CreateItemNodeName in the same way as GroupDisplayMembers: field i fills
            // placeholder {i} of Format.
            get { return _itemDisplayMembers; }
            set { _itemDisplayMembers = value; }
        }

        /// <summary>
        /// 아이템의 그룹 Key를 가져오거나 설정합니다. 그룹의 소속 Item을 찾기 위한 연결 수단으로 사용되는 값.
        /// </summary>
        [Description("아이템의 그룹 Key를 가져오거나 설정합니다. 그룹의 소속 Item을 찾기 위한 연결 수단으로 사용되는 값.")]
        public string[] ItemGroupKey
        {
            // ItemAdd reads only the first element as the item-table column matched against a
            // group's key value, so the array must hold at least one column name before DataBind.
            get { return _itemGroupKeys; }
            set { _itemGroupKeys = value; }
        }

        /// <summary>
        /// 아이템 Data 필터 문자열
        /// </summary>
        [Browsable(false)]
        public string ItemFilter
        {
            // Null reads as empty; a non-empty value is ANDed to every item query by
            // GetItemQueryString.
            get { return _itemFilter ?? string.Empty; }
            set { _itemFilter = value; }
        }

        /// <summary>
        /// FullName 구분자를 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>TreeNode에서 사용된다.</remarks>
        [DefaultValue(@"\")]
        [Description("FullName 구분자를 가져오거나 설정합니다. TreeNode에서 사용된다.")]
        public string Separator
        {
            // Initialised to a backslash in the constructor; the matching DefaultValue attribute
            // keeps the designer from serialising it.
            get { return _seperator; }
            set { _seperator = value; }
        }

        /// <summary>
        /// 트리 노드가 완성형 모델을 그리는 것인지부분 모델로 그리는 것인지 여부를 나타내는 값을 가져오거나 설정합니다.
        /// </summary>
        [Description("트리 노드가 완성형 모델을 그리는 것인지부분 모델로 그리는 것인지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        [DefaultValue(false)]
        public bool IsFullMode
        {
            // When true, GroupAdd loads items under nested groups on every bind rather than only
            // on the first, and Add skips its separate root-level item pass.
            get { return _isFullMode; }
            set { _isFullMode = value; }
        }
        [Browsable(false)]
        public bool UseOrderByName
        {
            // Switches ViewNodeData.GetSortKey from each node's IndexSortString to
            // GetCustomSortKey, which changes the order of the visible list and therefore every
            // view index.
            get { return _useOrderByName; }
            set { _useOrderByName = value; }
        }

        /// <summary>
        /// Set to true for the duration of DataBind.
        /// </summary>
        internal bool IsChanging { get; private set; }

        /// <summary>
        /// IdealViewCount를 가져온다. 내부적으로 Height 계산을 하여 딱 맞는 개수이다.
        /// </summary>
        protected int IdealViewCount
        {
            // Written by SetVScrollBarValue as canvas height divided by ItemHeight, rounded down;
            // a 205-pixel canvas with 20-pixel rows gives 10.
            get { return _idealViewCount; }
            private set { _idealViewCount = value; }
        }

        /// <summary>
        /// TreeNode의 IsExpanded가 true인 모든 트리의 노드 개수를 가져옵니다.
        /// </summary>
        public int Count => _node.Count;

        /// <summary>
        /// 그릴 것(그리고 있는) Node의 개수를 가져온다.
        /// </summary>
        protected int DrawCount
        {
            get
            {
                // Zero when the tree has no visible nodes.
                int drawCount = 0;
                if (Count > 0)
                {
                    // Rows to paint from the scroll offset: with Count 25, scroll value 20 and
                    // IdealViewCount 10 this is min(10, 5) = 5, so a short last page paints only
                    // the remaining rows.
                    drawCount = Math.Min(IdealViewCount, Math.Max(Count - _vs.Value, 0));
                }
                return drawCount;
            }
        }

        /// <summary>
        /// 그리고 있는 StartIndex를 가져온다.
        /// </summary>
        protected int DisplayStartIndex => _vs.Value;

        /// <summary>
        /// 그리고 있는 EndIndex를 가져온다.
        /// </summary>
        protected int DisplayEndIndex
        {
            get
            {
                // Exclusive end of the painted range: start 20 plus DrawCount 5 gives 25, and the
                // paint loop stops before it.
                int endIndex = DisplayStartIndex;
                endIndex += DrawCount;
                return endIndex;
            }
        }
        /// <summary>
        /// 선택한 노드 항목의 인덱스를 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// <para>-1이 반환된 경우 선택된 Index이(가) 없을 수 있습니다.</para>
        /// <para>가장 마지막에 클릭한 노드의 인덱스입니다.</para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int SelectedIndex
        {
            // NodeData resolves the index from the selected node's current position in the visible
            // list, so it follows the node when rows above it expand or collapse; the setter
            // raises SelectedIndexChanged.
            get { return _node.SelectedIndex; }
            set { _node.SelectedIndex = value; }
        }
        /// <summary>
        /// 선택된 TreeNode 목록을 가져옵니다.
        /// </summary>
        [Browsable(false)]
        public List<int> SelectedIndexs => _node.SelectedIndexs;

        /// <summary>
        /// SaveSelectedNodes()에서 저장된 선택 Index 목록을 가져옵니다.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<int> MemorySelectedIndexs => _node.MemorySelectedIndexs;

        /// <summary>
        /// 선택된 TreeNode를 가져옵니다.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TreeNode SelectedNode => _node.SelectedNode;

        /// <summary>
        /// 선택된 TreeNode 컬렉션을 가져옵니다.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public List<TreeNode> SelectedNodes => _node.SelectedNodes;

        /// <summary>
        /// 마우스가 해당 노드에 Over()된 Node의 인덱스를 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// -1을 반환한 경우 TreeNode에 Over 되지 않은 상태를 반환한다.
        /// Over 될 때만 설정할 수 있다. 불안정.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int PreSelectedIndex
        {
            get { return _node.PreSelectedIndex; }
            protected set
            {
                // Writes and invalidates only when the value changes, so repeated mouse moves
                // within the same row do not repaint.
                if (_node.PreSelectedIndex != value)
                {
                    _node.PreSelectedIndex = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Last drop-position result from ChangingInfoCheck; OnPaintCanvas reads its DisplayIndex,
        /// DisplayLevel and IsPutInMode to draw the insertion marker while IsMoveMode is on.
        /// </summary>
        private SmartTreeViewChangingInfo _changingInfo;
        public SmartTreeViewChangingInfo ChangingInfo => _changingInfo;

        /// <summary>
        /// Recomputes the drop position for a hit test and repaints only when the marker would
        /// move.
        /// </summary>
        public void ChangingInfoCheck(SmartTreeViewHitTestInfo hit)
        {
            // On the first call the result is stored and the control invalidated even if it is
            // null; after that a null result returns early and keeps the previous info.
            SmartTreeViewChangingInfo newInfo = SmartTreeViewChangingInfo.Check(this, hit);
            if (_changingInfo == null)
            {
                _changingInfo = newInfo;
                this.Invalidate();
            }
            if (newInfo == null) return;
            // Repaint only when the bottom flag, put-in mode, group flag or index differs;
            // otherwise the new object replaces the old without invalidating.
            if (_changingInfo.IsBottom != newInfo.IsBottom || _changingInfo.IsPutInMode != newInfo.IsPutInMode || _changingInfo.IsGroupNode != newInfo.IsGroupNode || _changingInfo.Index != newInfo.Index)
            {
                _changingInfo = newInfo;
                this.Invalidate();
            }
            else
            {
                _changingInfo = newInfo;
            }
        }

        /// <summary>
        /// 마우스가 해당 노드에 Over()된 노드 목록을 가져옵니다.
        /// </summary>
        /// <remarks>
        /// MultiSelect가 True이면 다중으로 TreeNode를 설정할 수 있다.
        /// PreSelectedIndex 설정을 Over될 때만 설정할 수 있다. 불안정.
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public TreeNode PreSelectedNode => _node.PreSelectedNode;
        #endregion

        #region Public Property Method 

        /// <summary>
        /// TreeNode의 Index별 정렬을 사용할지 여부를 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// <para>IsFullMode가 False일 때 가능한 기능이다.</para>
        /// </remarks>
        [DefaultValue(false)]
        [Description("TreeNode의 Index별 정렬을 사용할지 여부를 가져오거나 설정합니다.")]
        public bool UseIndexSort { get; set; }

        /// <summary>
        /// 현재 선택되어 있는 TreeNode의 Index를 변경시 Selected 상태를 바꿀지 여부를 가져오거나 설정합니다.
        /// </summary>
        [DefaultValue(false)]
        protected bool IsMoveMode { get; set; }
        #endregion

        #region Private Variables 
        /// <summary>
        /// Owns the node tree, dictionary, visible list and selection; most public members of the
        /// control forward to it.
        /// </summary>
        private NodeData _node;
        private string _groupKey;
        private string _groupRefKey;
        private TreeNodeSortCollection _groupSortOrders;
        private TreeNodeTextFormat _groupDisplayMembers;
        private TreeNodeTextFormat _groupDisplayMembersForSort;
        private string _groupValueMember;
        private object _groupTopValue;
        private object _groupRootValue;
        private string _groupFilter;
        private string _itemKey;
        private string _itemRegKey;
        private TreeNodeSortCollection _itemSortOrders;
        private TreeNodeTextFormat _itemDisplayMembers;
        private string _itemValueMember;
        private string[] _itemGroupKeys;
        private string _itemFilter;
        private string _seperator;
        private bool _isFullMode;
        private int _idealViewCount;
        private bool _useOrderByName;
        private SkinBorder _border;
        /// <summary>
        /// Scrollable node area written by ScrollBarBounding; it stays empty until the first size
        /// change, and the mouse handlers return early while it is empty.
        /// </summary>
        private Rectangle _canvasClientRect;
        private bool _checkBoxes;
        private TreeViewDrawMode _drawMode;
        private bool _fullRowSelect;
        private ImageList _imgList;
        private int _imgIndex;
        private Padding _itemPadding;
        private bool _ownerDrawImage;
        private bool _ownerDrawText;
        private bool _ownerDrawBorder;
        private int _selectedImageIndex;
        private bool _semiRowSelect;
        private ContentAlignment _imageAlign;
        private bool _multiSelect;
        /// <summary>
        /// Modifier state recorded in OnKeyDown and cleared in OnKeyUp, OnLostFocus and WndProc;
        /// the mouse handlers read these flags instead of Control.ModifierKeys.
        /// </summary>
        private bool _altKey;
        private bool _controlKey;
        private bool _shiftKey;
        /// <summary>
        /// Armed by a left press on a node and cleared on mouse up; OnMouseMove starts a drag only
        /// while it is set.
        /// </summary>
        private bool _isNodeMove;
        /// <summary>
        /// Set on mouse down in multi-select mode when the clicked node was already in the saved
        /// selection and no modifier applied; OnMouseClick then reduces the selection to that node.
        /// </summary>
        private bool _isAlreadySelected;
        private SkinHScrollBar _hs;
        private SkinVScrollBar _vs;

        private bool _hideSelection = true;
        private int _indent = 16;
        private int _itemHeight = 20;
        private Color _lineColor = Color.Black;
        private bool _showLines = true;
        private DrawItemDesign _selectedDesign = new DrawItemDesign();
        private DrawItemDesign _lostFocusDesign = new DrawItemDesign();
        private DrawItemDesign _mouseOnDesign = new DrawItemDesign();
        private DrawItemDesign _normalDesign = new DrawItemDesign();
        /// <summary>
        /// Anchor view index for Shift range selection: Ctrl sets it to SelectedIndex, and the
        /// first Shift press sets it to the first saved selected index or SelectedIndex.
        /// </summary>
        private int _tempShiftMemIndex = -1;
        /// <summary>
        /// Press position that OnMouseMove measures against before starting a drag.
        /// </summary>
        private Point _mouseDownPoint = Point.Empty;
        #endregion

        #region Constructor & Destructor 
        public SmartTreeView()
        {
            // Enables click and double-click handling, focus and user mouse processing, which the
            // keyboard and mouse overrides below rely on.
            SetStyle(
                ControlStyles.StandardClick |
                ControlStyles.Selectable |
                ControlStyles.UserMouse |
                ControlStyles.StandardDoubleClick, true);
            // Creates both scroll bars first, because scroll recalculation and painting read _vs
            // and _hs unconditionally.
            this.InitializeScrollBar();
            this.UseAsyncPaintCanvas = false;

            this.BackColor = Color.White;
            _seperator = @"\";
            // NodeData keeps this control as owner for property lookups and for raising the
            // selection and expansion events.
            _node = new NodeData(this);
            _groupSortOrders = new TreeNodeSortCollection();
            _itemSortOrders = new TreeNodeSortCollection();
            _groupDisplayMembers = new TreeNodeTextFormat();
            _groupDisplayMembersForSort = new TreeNodeTextFormat();
            _itemDisplayMembers = new TreeNodeTextFormat();
        }

        protected override void Dispose(bool disposing)
        {
            // Guarded so repeated Dispose calls do nothing; the ImageList is disposed only on an
            // explicit Dispose, while the four DrawItemDesign objects are disposed on both paths.
            if (!this.IsDisposed)
            {
                if (disposing)
                {
                    if (_imgList != null) _imgList.Dispose();
                }
                if (_selectedDesign != null)
                    _selectedDesign.Dispose();
                if (_lostFocusDesign != null)
                    _lostFocusDesign.Dispose();
                if (_mouseOnDesign != null)
                    _mouseOnDesign.Dispose();
                if (_normalDesign != null)
                    _normalDesign.Dispose();
                _imgList = null;
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Public Method Area
        /// <summary>
        /// EnsureVisible을 사용하여 TreeNode의 지정된 인덱스가 표시되는지 확인합니다.
        /// </summary>
        /// <param name="index">의 노드 인덱스</param>
        /// <returns>이동하면 True, 이동하지 않으면 False</returns>
        public bool EnsureVisible(int index)
        {
            // Returns true when the scroll value was asked to change; callers repaint themselves
            // only on false, because a scroll change repaints through ScrollValueChanged.
            bool move = false;
            int extraItem = 1;

            // Above the first visible row: scroll so the index becomes the top row, for example
            // index 5 with scroll value 10 scrolls to 5.
            if (index < _vs.Value)
            {
                SetScrollValue(index, MoveMode.Up);
                move = true;
            }
            else if (index > _vs.Value + (IdealViewCount - extraItem))
            {
                // Below the last visible slot: with value 10, IdealViewCount 10, Count 40 and
                // index 25, DrawCount is 10 and the new value is 25 - 9 = 16, which puts 25 on the
                // last row.
                SetScrollValue(index - (DrawCount - extraItem), MoveMode.Down);
                move = true;
            }
            return move;
        }
        #endregion

        /// <summary>
        /// 데이타셋 설정
        /// </summary>
        /// <param name="group">그룹 DataTable</param>
        /// <param name="item">아이템 DataTable</param>
        public void SetData(object group, object item)
        {
            // Must precede DataBind; arguments that are not DataTable instances leave the matching
            // table unset.
            _node.SetData(group, item);
        }

        /// <summary>
        /// SetData()를 통해 설정된 DataTable로 TreeNode 항목을 생성합니다.
        /// </summary>
        public void DataBind()
        {
            // IsChanging brackets the whole rebuild so internal code can tell a bind is in
            // progress.
            IsChanging = true;
            _node.DataBind();
            IsChanging = false;
        }

        #region TreeNode 항목 데이타 관련 메서드 
        #region Public Method

        /// <summary>
        /// TreeNode 컬렉션을 비웁니다.
        /// </summary>
        public void Clear()
        {
            // Disposes every node in the dictionary and empties the tree, visible list and
            // selection; IsFirst returns to true, so the next DataBind behaves as an initial bind.
            _node.Clear();
        }

        /// <summary>
        /// SmartTreeView에서 선택된 TreeNode 컬렉션을 저장(초기화)합니다.
        /// </summary>
        public void SaveSelectedNodes()
        {
            // Snapshots SelectedNodes and their current view indexes; multi-select painting and
            // mouse handling read this snapshot rather than the live list.
            _node.SaveSelectedNodes();
        }
        #endregion

        #region 노드 찾기 관련
        /// <summary>
        /// Index에 있는 TreeNode를 가져옵니다.
        /// </summary>
        /// <param name="index">찾을 Row의 Index 배열</param>
        /// <example> 값이 {1, 0, 3}인 경우
        /// 1번째 Root 그룹의 0번째 그룹의 3번째 노드
        /// </example>
        public TreeNode GetNode(short[] index)
        {
            // Walks child collections level by level from the root; any exception during the walk
            // is caught and the node reached so far is returned.
            return _node.GetNode(index);
        }

        /// <summary>
        /// Index에 있는 TreeNode를 가져옵니다.
        /// </summary>
        /// <param name="index">찾을 Row의 Index 배열</param>
        /// <example> 값이 "1.0.3"인 경우
        /// 1번째 Root 그룹의 0번째 그룹의 3번째 노드
        /// </example>
        public TreeNode GetNode(string index)
        {
            // Splits on dots and parses each part with short.Parse, so a non-numeric part raises
            // FormatException before any lookup.
            return _node.GetNode(index);
        }

        /// <summary>
        /// View Index에 해당하는 TreeNode를 가져온다.
        /// </summary>
        /// <param name="index">DisplayStartIndex부터 IdealViewCount가 합쳐진 index</param>
        /// <returns>찾지 못하면 NULL</returns>
        internal TreeNode GetViewNode(int index)
        {
            // Maps a visible-list position to its node through the node's path string; positions
            // outside the list return null.
            return _node.GetViewNode(index);
        }

        public TreeNode GetGroupNode(DataRow row)
        {
            // Looks the node up by the key built from the row's group primary-key values; a row
            // with no registered node returns null.
            if (row == null) return null;
            return _node.GetNodeFromKey(TreeNodeType.Group, row);
        }

        public TreeNode GetItemNode(DataRow row)
        {
            // NodeData returns null for a null row.
            return _node.GetNodeFromKey(TreeNodeType.Item, row);
        }

        /// <summary>
        /// Treenode의 DictionaryKeyString을 가져온다.
        /// </summary>
        /// <param name="type">TreeNode Type</param>
        /// <param name="row">DataRow</param>
        /// <returns>DictionaryKey를 만들기 위한 문자열</returns>
        public string GetNodeKeyString(TreeNodeType type, DataRow row)
        {
            // The key is the numeric TreeNodeType followed by the row's primary-key values, all
            // joined by commas.
            return _node.GetDictionaryKey(type, row);
        }

        /// <summary>
        /// Node의 Index을 가져옵니다.
        /// </summary>
        /// <param name="node">찾을 Node</param>
        /// <returns>찾지 못하면 -1 혹은 펴진게 아님</returns>
        public int GetDataIndex(TreeNode node)
        {
            // Position in the visible list, or -1 for a null node or one that is not listed, such
            // as a child of a collapsed group.
            return _node.GetDataIndex(node);
        }
        #endregion

        #region 펴기/접기 메서드 
        /// <summary>
        /// 트리의 루트 그룹 TreeNode를 모두 펼칩니다.
        /// </summary>
        public void ExpandAll()
        {
            // Sets IsExpanded on every group registered in NodeData, at any depth; each change
            // flows through NodeExpandedChanged, which updates the visible list.
            _node.ExpandAll();
        }

        /// <summary>
        /// 트리의 루트 그룹 TreeNode를 모두 접습니다.
        /// </summary>
        public void CollapseAll()
        {
            // Counterpart of ExpandAll: every registered group is collapsed and its listed
            // descendants leave the visible list.
            _node.CollapseAll();
        }
        #endregion

        /// <summary>
        /// Row에 해당하는 Group Node를 제거합니다.
        /// </summary>
        public void GroupRemove(DataRow row)
        {
            // Removes the group from the dictionary, group list, visible list and its parent
            // collection, then disposes it.
            _node.GroupRemove(row);
        }

        /// <summary>
        /// Row에 해당하는 Item Node를 제거합니다.
        /// </summary>
        public void ItemRemove(DataRow row)
        {
            // Removes the item from the dictionary, visible list and parent collection; unlike
            // GroupRemove it does not dispose the node.
            _node.ItemRemove(row);
        }

        #region Redraw method

        /// <summary>
        /// Treenode가 설정된 컬럼명의 데이타가 변경시 Tree를 다시 만든다.
        /// </summary>
        private void DataChangeApply(object sender, EventArgs e)
        {
            // ViewNodeData may raise its events on another thread, so the call is re-sent through
            // Invoke; it returns silently when the control is disposed or has no handle, since
            // Invoke needs one.
            if (this.InvokeRequired)
            {
                if (this.IsDisposed) return;
                if (!this.IsHandleCreated) return;
                this.Invoke(new EventHandler(DataChangeApply), new object[]{
                    this, e});
                return;
            }
            // Recomputes IdealViewCount and the vertical scroll range from the new visible count
            // before the repaint is requested.
            this.SetScrollBarValue();
            this.BeginOnPaintCanvas();
        }

        /// <summary>
        /// Treenode 그룹 정렬값이 설정되어 있으면 Treenode 내부 항목을 다시 정렬한다.
        /// </summary>
        public void ReSort()
        {
            // Rebuilds the visible list's sort keys, which reorders it when UseOrderByName or the
            // custom sort key changed.
            _node.ViewNodeReSort();
        }

        /// <summary>
        /// 변경된 Row의 정보로 Treenode 정보를 Refresh 합니다.
        /// </summary>
        /// <param name="row">변경된 Row</param>
        public void Refresh(DataRow row)
        {
            // Looks the row up as a group only, so an item row finds no node and nothing happens.
            if (row == null) return;
            TreeNode node = _node.GetNodeFromKey(TreeNodeType.Group, row);

            if (node != null)
            {
                // Collapses and re-expands the node's listed descendants, rebuilding their visible
                // entries from the current child collections.
                _node.ViewNodeRefresh(node);
            }
        }

        /// <summary>
        /// Tree Node의 정렬을 다시 수행한다.
        /// </summary>
        public void Refresh()
        {
            // Same rebuild as ReSort.
            _node.ViewNodeReSort();
        }
        #endregion

        #region NodeMemory 관련 메서드 

        public void NodeCopyTo(NodeMemory memory)
        {
            // Copies references to the tree, dictionary and visible list into the caller's
            // NodeMemory; pass an instance to receive the snapshot.
            _node.NodeCopyTo(memory);
        }

        public void NodeAddRange(NodeMemory memory)
        {
            // Ignored when there is no snapshot or the snapshot holds no node list.
            if (memory == null || memory.Nodes == null) return;
            _node.NodeAddRange(memory);
        }
        #endregion

        public void CustomItemAdd(DataRow groupRow, DataRow row)
        {
            // Adds an item under an already registered group when no node exists yet for that item
            // row; it is not inserted into the visible list here.
            _node.CustomItemAdd(groupRow, row);
        }
        #endregion

        #region Method Event Area
        /// <summary>
        /// Raises the ViewNodeCountChanged event.
        /// </summary>
        private void OnViewNodeCountChanged()
        {
            // Raised only for subscribers; nothing else in the control depends on it.
            if (ViewNodeCountChanged != null)
            {
                ViewNodeCountChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the NodeExpanding event.
        /// </summary>
        /// <param name="e">A TreeNodeEventArgs that contains the event data.</param>
        private void OnNodeExpanding(TreeNodeEventArgs e)
        {
            // Raised from NodeData.NodeExpandedChanged before the visible list is extended.
            if (this.NodeExpanding != null)
            {
                NodeExpanding(this, e);
            }
        }

        /// <summary>
        /// Raises the NodeExpanding event.
        /// </summary>
        /// <param name="node">A TreeNodeEventArgs에 사용하기 위한 TreeNode</param>
        private void OnNodeExpanding(TreeNode node)
        {
            OnNodeExpanding(new TreeNodeEventArgs(node));
        }

        /// <summary>
        /// Raises the NodeExpanded event.
        /// </summary>
        /// <param name="e">A TreeNodeEventArgs that contains the event data.</param>
        private void OnNodeExpanded(TreeNodeEventArgs e)
        {
            // Raised after the expanded node's descendants are in the visible list, so handlers
            // can read their view indexes.
            if (this.NodeExpanded != null)
            {
                NodeExpanded(this, e);
            }
        }

        /// <summary>
        /// Raises the NodeExpanded event.
        /// </summary>
        /// <param name="node">A TreeNodeEventArgs에 사용하기 위한 TreeNode</param>
        private void OnNodeExpanded(TreeNode node)
        {
            OnNodeExpanded(new TreeNodeEventArgs(node));
        }

        /// <summary>
        /// Raises the NodeCollapsing event.
        /// </summary>
        /// <param name="e">A TreeNodeEventArgs that contains the event data.</param>
        private void OnNodeCollapsing(TreeNodeEventArgs e)
        {
            // Raised before the collapsed node's descendants leave the visible list.
            if (this.NodeCollapsing != null)
            {
                NodeCollapsing(this, e);
            }
        }

        /// <summary>
        /// Raises the NodeCollpsing event.
        /// </summary>
        /// <param name="node">A TreeNodeEventArgs에 사용하기 위한 TreeNode</param>
        private void OnNodeCollapsing(TreeNode node)
        {
            OnNodeCollapsing(new TreeNodeEventArgs(node));
        }

        /// <summary>
        /// Raises the NodeCollapsed event.
        /// </summary>
        /// <param name="e">A TreeNodeEventArgs that contains the event data.</param>
        private void OnNodeCollapsed(TreeNodeEventArgs e)
        {
            // Raised after the descendants are removed from the visible list.
            if (this.NodeCollapsed != null)
            {
                NodeCollapsed(this, e);
            }
        }

        /// <summary>
        /// Raises the NodeCollapsed event.
        /// </summary>
        /// <param name="node">A TreeNodeEventArgs에 사용하기 위한 TreeNode</param>
        private void OnNodeCollapsed(TreeNode node)
        {
            OnNodeCollapsed(new TreeNodeEventArgs(node));
        }

        /// <summary>
        /// Raises the GetCustomSortKey event.
        /// </summary>
        /// <param name="e">A TreeNodeCustomSortEventArgs that contains the event data.</param>
        private void OnGetCustomSortKey(TreeNodeCustomSortEventArgs e)
        {
            // Handlers fill the args' SortKey; an empty result makes ViewNodeData fall back to
            // IndexNameSortString.
            if (this.GetCustomSortKey != null)
            {
                GetCustomSortKey(this, e);
            }
        }

        /// <summary>
        /// Raises the SelectedIndexChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void OnSelectedIndexChanged(EventArgs e)
        {
            // Raised on every SelectedIndex assignment, including one that repeats the current
            // value.
            if (SelectedIndexChanged != null)
            {
                SelectedIndexChanged(this, e);
            }
        }

        /// <summary>
        /// Raises the PreSelectedIndexChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        private void OnPreSelectedIndexChanged(EventArgs e)
        {
            // Raised only when the node under the pointer actually changes.
            if (PreSelectedIndexChanged != null)
            {
                PreSelectedIndexChanged(this, e);
            }
        }

        [Description("트리에 노드가 추가된 후 이벤트가 발생합니다.")]
        public event EventHandler<TreeNodeEventArgs> NodeAdded;

        /// <summary>
        /// Raises the NodeAdded event.
        /// </summary>
        /// <param name="node">Addeed 된 TreeNode.</param>
        private void OnNodeAdded(TreeNode node)
        {
            // Posted with BeginInvoke, so handlers run after the current build returns to the
            // message loop; BeginInvoke needs the control's handle to exist.
            if (NodeAdded != null)
            {
                this.BeginInvoke(new EventHandler<TreeNodeEventArgs>(NodeAdded), new object[] { this, new TreeNodeEventArgs(node) });
            }
        }

        #endregion

        #region Method Area 

        #region Public Property Method 
        /// <summary>
        /// Gets or sets the background color for the control.
        /// </summary>
        /// <value>The background color. This property sets the default value to
        /// White.</value>
        /// <returns>A <see cref="T:System.Drawing.Color"></see> that represents the background
        /// color of the control.</returns>
        [DefaultValue(typeof(System.Drawing.Color), "White")]
        public new Color BackColor
        {
            // The default of White matches the value the constructor assigns.
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the BackgroundImageAlign property.
        /// </summary>
        /// <value>The BackgroundImageAlign value.</value>
        /// <returns>A <see cref="T:System.Drawing.ContentAlignment"></see> that represents the
        /// BackgroundImageAlign.</returns>
        [Browsable(true)]
        [DefaultValue(typeof(ContentAlignment), "TopLeft")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("BackgroundImageLayout.None일 경우에 이미지를 화면에 위치를 가져오거나 설정한다.")]
        public ContentAlignment BackgroundImageAlign
        {
            // Read only by OnPaintBackgroundImage, and only for ImageLayout.None.
            get { return _imageAlign; }
            set
            {
                if (_imageAlign != value)
                {
                    _imageAlign = value;
                }
            }
        }

        /// <summary>
        /// Border Border.
        /// </summary>
        /// <value>The border.</value>
        /// <returns>스킨 Border</returns>
        [Category("스킨"), Description("테두리를 정보를 가져오거나 설정합니다.")]
        public SkinBorder Border
        {
            // SetColorThemeVer5 replaces this border on every theme change, and many layout and
            // hit-test calculations read _border.Left, Top and Right widths without null checks.
            get { return _border; }
            set
            {
                if (_border != value)
                {
                    _border = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether check boxes are displayed next
        /// to the tree nodes in the tree view control.
        /// </summary>
        /// <value>true if check boxes are to be displayed next to the tree nodes in
        /// the tree view control; otherwise, false. The default is false.</value>
        /// <returns>true if check boxes are displayed next to the tree nodes in the tree
        /// view control; otherwise, false.</returns>
        [DefaultValue(false)]
        [Browsable(true)]
        [Description("SmartTreeView 컨트롤의 트리 노드 옆에 확인란이 표시되는지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        public bool CheckBoxes
        {
            get
            {
                return _checkBoxes;
            }
            set
            {
                // Turning check boxes on also forces MultiSelect on, since a checked row is a
                // member of the multi-selection; turning them off leaves MultiSelect unchanged.
                if (_checkBoxes != value)
                {
                    _checkBoxes = value;
                    if (value) MultiSelect = true;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value controlling the drawing mode of the control.
        /// </summary>
        /// <value>The drawing mode of the control. The default is Normal.</value>
        /// <returns>One of the TreeViewDrawMode values.</returns>
        [DefaultValue(typeof(TreeViewDrawMode), "Normal")]
        [Description("컨트롤을 그리는 모드를 가져오거나 설정합니다.")]
        public TreeViewDrawMode DrawMode
        {
            // Stored here; the painting code in this class does not branch on it.
            get { return _drawMode; }
            set
            {
                if (_drawMode != value)
                {
                    _drawMode = value;
                }
            }
        }

        /// <summary>
        /// 강조 표시 선택 영역이 SmartTreeView 컨트롤의 너비로 확장되는지 여부를 나타내는 값을 가져오거나 설정합니다.
        /// </summary>
        /// <value>
        /// SmartTreeView 컨트롤의 트리 노드에 대한 레이블이 TreeView 컨트롤의 전체 너비로 확장된 경우 true이고, 그렇지 않으면 false입니다. 
        /// <see cref="SmartTreeView.ShowLines"/> 부울 값이 true인 경우 기본값은 false이고, 그렇지 않은 경우 기본값은 true입니다.
        /// </value>
        /// <returns>
        /// SmartTreeView 컨트롤의 트리 노드에 대한 레이블이 TreeView 컨트롤의 전체 너비로 확장된 경우 true이고, 그렇지 않으면 false입니다.
        /// </returns>
        [Description("강조 표시 선택 영역이 SmartTreeView 컨트롤의 너비로 확장되는지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        [DefaultValue(false)]
        public bool FullRowSelect
        {
            get
            {
                // Whenever ShowLines is true this reports false regardless of the stored value, so
                // connecting lines and full-row highlight never apply together.
                if (_showLines) return false;
                return _fullRowSelect;
            }
            set
            {
                if (_fullRowSelect != value)
                {
                    _fullRowSelect = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the selected tree node remains highlighted 
        /// when the focus moves to another control.
        /// </summary>
        /// <value>true if the selected tree node is not highlighted when the focus moves to another control; otherwise, false. 
        /// The default is true.</value>
        /// <returns>true if the selected tree node remains highlighted even when the focus moves to another control; otherwise, false.
        /// </returns>
        [Description("SmartTreeView에서 포커스가 사라질 때에도 선택된 트리 노드에서 강조 표시된 상태를 유지할지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        [DefaultValue(true)]
        public bool HideSelection
        {
            get
            {
                return _hideSelection;
            }
            set
            {
                if (_hideSelection != value)
                {
                    _hideSelection = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the distance to indent each child tree node level.
        /// </summary>
        /// <value>The distance, in the number of pixels, to indent each child tree node level. 
        /// The default is 16 pixels.</value>
        /// <returns>The distance to indent each child tree node level.</returns>
        [Description("각 자식 트리 노드 수준을 들여 쓸 간격을 가져오거나 설정합니다.5과 100 사이의 값을 사용할 수 있습니다.")]
        [DefaultValue(16)]
        public int Indent
        {
            // Pixels per tree level; painting and hit testing multiply it by node.Level.
            get { return _indent; }
            set
            {
                if (_indent != value)
                {
                    // Clamped to 5..100: assigning 3 stores 5 and 150 stores 100.
                    int newvalue = Math.Min(Math.Max(value, 5), 100);
                    _indent = newvalue;
                }
            }
        }

        /// <summary>
        /// Gets or sets the image-list index value of the default image that is displayed on tree nodes.
        /// </summary>
        /// <value>The index value of the <see cref="P:System.Windows.Forms.TreeView.ImageList"></see> accessible through the ImageList property.</value>
        /// <returns>The index value of the image in the ImageList that is displayed on tree nodes.</returns>
        [DefaultValue(0)]
        [Description("트리 노드에 표시되는 기본 이미지의 이미지 목록 인덱스 값을 가져오거나 설정합니다.")]
        public int ImageIndex
        {
            // Stored here; painting takes each node's own ImageIndex instead.
            get { return _imgIndex; }
            set { _imgIndex = value; }
        }

        /// <summary>
        /// 트리 노드에서 사용하는 Image 개체가 들어 있는 ImageList를 가져오거나 설정합니다.
        /// </summary>
        /// <value>트리 노드에 표시되는 이미지가 들어 있는 <see cref="T:System.Windows.Forms.ImageList"></see>. 기본값은 이미지가 할당되지 않는 null입니다.</value>
        [DefaultValue(null)]
        [Description("트리 노드에서 사용하는 Image 개체가 들어 있는 ImageList를 가져오거나 설정합니다.")]
        public ImageList ImageList
        {
            // Assigning an ImageList reserves its image width plus IMAGE_MARGIN before every
            // node's text, even when the list holds no images.
            get { return _imgList; }
            set { _imgList = value; }
        }

        /// <summary>
        /// Gets or sets the height of each node in the SmartTreeView control.
        /// </summary>
        /// <value>The item height, in pixels. Values are limited to the range 10 ~ 100.</value>
        [DefaultValue(20)]
        [Description("SmartTreeView 컨트롤에서 각 트리 노드의 높이를 가져오거나 설정합니다. 10 ~ 100 사이의 값을 사용할 수 있습니다.")]
        public int ItemHeight
        {
            get
            {
                // Row height used for scroll metrics, painting and hit testing.
                return _itemHeight;
            }
            set
            {
                if (_itemHeight != value)
                {
                    // Clamped to 10..100, so 200 stores 100, then scroll metrics are recomputed
                    // because IdealViewCount is height divided by row height.
                    int newvalue = Math.Min(Math.Max(value, 10), 100);
                    _itemHeight = newvalue;
                    SetScrollBarValue();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the color of the line that connects nodes in the SmartTreeView control.
        /// </summary>
        /// <value>The <see cref="T:System.Drawing.Color"></see> of the line that connects 
        ///  nodes in the TreeView control. 
        /// The default is <see cref="Color.Black"/>.</value>
        [DefaultValue(typeof(Color), "Black")]
        [Description("SmartTreeView 컨트롤의 노드를 연결하는 선의 색을 가져오거나 설정합니다.")]
        public Color LineColor
        {
            get { return _lineColor; }
            set
            {
                if (_lineColor != value)
                {
                    // Pen colour for OnPaintLine; SetColorThemeVer5 overwrites it for the themes
                    // it handles.
                    _lineColor = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tree node images is drawn.
        /// </summary>
        [Description("사용자가 트리 노드의 이미지를 그릴지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        [DefaultValue(false)]
        public bool OwnerDrawImage
        {
            // When true and DrawImage has a handler, the handler runs first and can set Handled to
            // stop the default image draw.
            get { return _ownerDrawImage; }
            set { _ownerDrawImage = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tree Text is drawn.
        /// </summary>
        [DefaultValue(false)]
        [Description("사용자가 트리 텍스트를 그릴 지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        public bool OwnerDrawText
        {
            // Also routes text width measurement to MeasureNode, so owner-drawn text and its
            // hit-test width stay consistent.
            get { return _ownerDrawText; }
            set { _ownerDrawText = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the tree Border is drawn.
        /// </summary>
        [Description("사용자가 테두리를 그릴 지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        [DefaultValue(false)]
        public bool OwnerDrawBorder
        {
            // When true and DrawBorder has a handler, the handler replaces the default border
            // lines entirely.
            get { return _ownerDrawBorder; }
            set { _ownerDrawBorder = value; }
        }

        /// <summary>
        /// Gets or sets the image list index value of the image that is displayed when a tree node is selected.
        /// </summary>
        [Description("트리 노드가 선택될 때 표시되는 이미지의 이미지 목록 인덱스 값을 가져오거나 설정합니다.")]
        public int SelectedImageIndex
        {
            get { return _selectedImageIndex; }
            // Stored here; the painting code shown does not read it.
            set { _selectedImageIndex = value; }
        }

        /// <summary>
        /// Semi row select.
        /// </summary>
        /// <value>The semi row select.</value>
        [Description("FullRowSelect의 중간 개념")]
        [DefaultValue(false)]
        public bool SemiRowSelect
        {
            get
            {
                // When FullRowSelect is off, the highlight width becomes the larger of the
                // measured text width and the available text width instead of the text width
                // alone.
                return _semiRowSelect;
            }
            set
            {
                _semiRowSelect = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether lines are drawn between tree nodes in the TreeView control.
        /// </summary>
        [DefaultValue(true)]
        [Description("SmartTreeView 컨트롤의 트리 노드 사이에 선이 그려졌는지 여부를 나타내는 값을 가져오거나 설정합니다.")]
        public bool ShowLines
        {
            // Enables OnPaintLine for every painted row and forces FullRowSelect to read false.
            get { return _showLines; }
            set { _showLines = value; }
        }

        /// <summary>
        /// 선택되어 있는 상태의 항목 디자인을 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// 해당 항목이 선택되어져 있을 때 해당 디자인을 그린다.
        /// </remarks>
        [Description("선택되어 있는 상태의 항목 디자인을 가져오거나 설정합니다.")]
        [Category("스킨")]
        public DrawItemDesign SelectedDesign
        {
            // Used for the selected row while focused, for the current SelectedIndex row, and for
            // the hovered row.
            get { return _selectedDesign; }
            set { _selectedDesign = value; }
        }

        /// <summary>
        /// 포커스가 없는 상태의 항목 디자인을 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// 해당 항목이 선택되어져 있을 때 해당 디자인을 그린다.
        /// </remarks>
        [Category("스킨"), Description("포커스가 없는 상태의 항목 디자인을 가져오거나 설정합니다.")]
        public DrawItemDesign LostFocusDesign
        {
            // Used for rows in the selection while the control does not have focus.
            get { return _lostFocusDesign; }
            set { _lostFocusDesign = value; }
        }

        /// <summary>
        /// 마우스가 올라와 있는 상태의 항목 디자인을 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// 해당 항목이 선택되어져 있지 않을 때 항목에 마우스가 있을 시 해당 디자인을 그린다.
        /// </remarks>
        [Category("스킨")]
        [Description("마우스가 올라와 있는 상태의 항목 디자인을 가져오거나 설정합니다.")]
        public DrawItemDesign MouseOnDesign
        {
            // Themed by SetColorThemeVer5; the paint loop picks SelectedDesign for the hovered
            // row.
            get { return _mouseOnDesign; }
            set { _mouseOnDesign = value; }
        }

        /// <summary>
        /// 일반 상태의 항목 디자인을 가져오거나 설정합니다.
        /// </summary>
        /// <remarks>
        /// 해당 항목이 선택되어져 있지 않고, 마우스가 해당 항목에 있지 않을 때의 디자인이다.
        /// </remarks>
        [Description("일반 상태의 항목 디자인을 가져오거나 설정합니다.")]
        [Category("스킨")]
        public DrawItemDesign NormalDesign
        {
            // Design for rows that are neither selected nor hovered.
            get { return _normalDesign; }
            set { _normalDesign = value; }
        }

        /// <summary>
        /// Tree에서 Node를 다중 선택할 수 있는지 여부를 가져오거나 설정합니다.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Tree에서 Node를 다중 선택할 수 있는지 여부를 가져오거나 설정합니다.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public bool MultiSelect
        {
            get { return _multiSelect; }
            set
            {
                // Decides whether painting and mouse handling use the saved multi-selection or the
                // single SelectedIndex.
                _multiSelect = value;
            }
        }
        #endregion

        #region Private Property Method 

        private Rectangle CanvasClientRectangle
        {
            // Only ScrollBarBounding writes it; it is empty before the first size change.
            get { return _canvasClientRect; }
            set
            {
                if (_canvasClientRect != value)
                {
                    _canvasClientRect = value;
                }
            }
        }

        /// <summary>
        /// Zero when no ImageList is assigned, so no image slot is reserved.
        /// </summary>
        private int ImageWidth => _imgList?.ImageSize.Width ?? 0;

        private int ImageHeight => _imgList?.ImageSize.Height ?? 0;

        /// <summary>
        /// True whenever an ImageList is assigned, even an empty one.
        /// </summary>
        private bool VisibleImage => !(_imgList == null);
        #endregion

        protected override void InitializeDesign()
        {
            // Applies the theme colours, fonts and border once the base skin control initialises
            // its design.
            SetColorThemeVer5();
        }

        #region Private Method
        /// <summary>
        /// 해당 인덱스의 Bound(Scroll 그려지고 있는 노드)를 가져옵니다.
        /// </summary>
        /// <param name="index">View Index</param>
        /// <returns></returns>
        private Rectangle GetNodeBounds(int index)
        {
            // Converts a view index to a row rectangle relative to the first visible row: with
            // scroll value 10, index 13 and 20-pixel rows, the top is canvas.Top + 60.
            int nodeIndex = index - _vs.Value;
            Rectangle canvas = CanvasClientRectangle;
            Rectangle Bound = new Rectangle(
                    canvas.Left + _border.Left.Width + ITEM_MARGIN,
                    canvas.Top + (ItemHeight * nodeIndex),
                    canvas.Width - (_border.Left.Width + _border.Right.Width + ITEM_MARGIN * 2),
                    ItemHeight);
            return Bound;
        }
        #endregion

        #region Protected Method Area
        protected override void OnPaintCanvas(PaintEventArgs e)
        {
            // In the designer no data exists, so a framed placeholder label is drawn instead of
            // nodes.
            if (this.DesignMode)
            {
                e.Graphics.Clear(BackColor);
                Rectangle clipRect = e.ClipRectangle;
                clipRect.Width = clipRect.Width - 1;
                clipRect.Height = clipRect.Height - 1;
                e.Graphics.DrawRectangle(new Pen(Color.FromArgb(160, 160, 160)), clipRect);
                e.Graphics.DrawString("SmartTreeView\r\nDevelopment -> tools.example", SystemFonts.MenuFont, new SolidBrush(SystemColors.WindowText), new PointF(10, Height / 2));
                base.OnPaintCanvas(e);
                return;
            }
            Graphics gc = e.Graphics;
            // Clips to the display rectangle so nodes do not paint under anything outside it.
            gc.SetClip(this.DisplayRectangle, System.Drawing.Drawing2D.CombineMode.Replace);

            gc.Clear(this.BackColor);

            #region Drawing Part

            #region Base Drawing 
            // Border and background image are painted before any node so that node backgrounds
            // cover them.
            PaintEventArgs bpe = new PaintEventArgs(gc, this.DisplayRectangle);
            OnPaintBorder(bpe);
            OnPaintBackgroundImage(bpe);
            #endregion


            #region Initialize section
            // Node Bound Check Related 
            Rectangle node = CanvasClientRectangle; // Scrollable Node 전체 그리기 가능한 영역  

            // nodeState and design are reassigned for each row; source is the full row rectangle,
            // dest the highlight area and itemDest the text area.
            TreeNodeStates nodeState = TreeNodeStates.Default;
            DrawItemDesign design = null;
            int startIndex = this.DisplayStartIndex;
            int endIndex = this.DisplayEndIndex;
            SmartDrawNodeEventArgs drawArgs = null;
            // First row rectangle inset by the left/right/top borders and ITEM_MARGIN; each loop
            // pass moves it down by ItemHeight.
            Rectangle source = new Rectangle(
                    node.Left + _border.Left.Width + ITEM_MARGIN,
                    node.Top + _border.Top.Width + ITEM_MARGIN,
                    node.Width - (_border.Left.Width + _border.Right.Width + ITEM_MARGIN * 2),
                    ItemHeight);
            source.Width = source.Width - (_vs.Visible ? _vs.Width : 0);
            Rectangle dest = source;
            Rectangle itemDest = source;
            TreeNode lastNode, nextNode;
            int indent = 0;
            // Width reserved for the checkbox slot before the image: 20 pixels when CheckBoxes is
            // on, otherwise 0.
            int checkBoxesWidth = (_checkBoxes ? CHECKBOX_WIDTH + CHECKBOX_MARGIN : 0);
            int imgWidth = (VisibleImage ? ImageWidth + IMAGE_MARGIN : 0);
            List<int> selectedIndexs;

            // In multi-select mode highlighting uses the saved selection snapshot, copied so the
            // loop reads a list that SaveSelectedIndexs cannot empty during painting.
            if (MultiSelect)
            {
                selectedIndexs = new List<int>(MemorySelectedIndexs.ToArray());
            }
            else
            {
                // In single-select mode this list holds at most the current SelectedIndex.
                selectedIndexs = this.SelectedIndexs;
            }
            bool preNodeFind = false;

            #endregion

            // Node Drawing 
            for (int currIndex = startIndex; currIndex < endIndex; currIndex++)
            {
                // The following node is passed to line drawing along with the current one.
                lastNode = GetViewNode(currIndex);
                nextNode = GetViewNode(currIndex + 1);
                // Rows without a node, without a DataRow, or whose DataRow is no longer active are
                // not painted.
                if (lastNode == null) continue;
                if (lastNode.RefDataRow == null) continue;
                if (!Dorverix.Data.DataRowUtils.DataRowIsActive(lastNode.RefDataRow)) continue;
                // Per-level indent: a level-2 node with Indent 16 starts 32 pixels from the canvas
                // left.
                indent = this.Indent * lastNode.Level;
                source.X = node.Left + indent;
                source.Width = node.Width - indent;
                source.Width = source.Width - (_vs.Visible ? _vs.Width : 0);
                // Text area starts after the checkbox and image slots: with check boxes and
                // 16-pixel images it begins 40 pixels after source.X.
                itemDest.X = source.X + checkBoxesWidth + imgWidth;
                itemDest.Y = source.Y;
                itemDest.Width = source.Width - (checkBoxesWidth + imgWidth);

                #region Draw Node Backgroup Part

                // Rows in the selection list get the focused selected design, or the lost-focus
                // design when the control has no focus; both carry the Checked flag that draws a
                // ticked checkbox.
                if (selectedIndexs.Contains(currIndex))
                {
                    if (this.Focused)
                    {
                        nodeState = TreeNodeStates.Checked | TreeNodeStates.Focused | TreeNodeStates.Selected;
                        design = _selectedDesign;
                    }
                    else
                    {
                        nodeState = TreeNodeStates.Checked | TreeNodeStates.Selected;
                        design = _lostFocusDesign;
                    }
                }
                else if (this.SelectedIndex == currIndex)
                {
                    // The current SelectedIndex row outside the selection list is marked
                    // Indeterminate but still uses the selected design.
                    nodeState = TreeNodeStates.Indeterminate;
                    design = _selectedDesign;
                }
                else
                {
                    nodeState = TreeNodeStates.Default;
                    design = _normalDesign;
                }

                // The hovered row and the current SelectedIndex row always end up with the
                // selected design and the Hot flag; preNodeFind records that such a row was
                // painted, which the drop marker requires.
                if (this.PreSelectedIndex == currIndex || this.SelectedIndex == currIndex)
                {
                    nodeState = nodeState | TreeNodeStates.Hot;
                    design = _selectedDesign;
                    preNodeFind = true;
                }
                // Without full-row select the highlight shrinks to the measured text, so the text
                // width is measured for every painted row.
                if (!this.FullRowSelect)// Background 전체를 채우지 않으니 Item Height 전부를 합친다.
                {
                    MeasureNodeEventArgs measureArgs = new MeasureNodeEventArgs(gc, lastNode, itemDest.Width, design, nodeState);
                    OnMeasureNode(measureArgs);
                    if (this.SemiRowSelect)  // Background 전체를 채우지 않아도 현재 Text Width보다 작은 경우 Width 보정
                    {
                        // SemiRowSelect keeps at least the available width and grows only when the
                        // text is wider.
                        itemDest.Width = Math.Max(measureArgs.NodeWidth, itemDest.Width);
                    }
                    else
                    {
                        itemDest.Width = measureArgs.NodeWidth;
                    }
                    // source and dest shrink to checkbox + image + measured text, so the
                    // background covers just the node content.
                    source.Width = itemDest.Width + checkBoxesWidth + imgWidth;
                    dest = source;
                }
                else
                {
                    // Full-row select makes the highlight span the whole canvas width from its
                    // left edge, ignoring the indent.
                    dest.X = node.Left;
                    dest.Y = source.Y;
                    dest.Width = node.Width;
                }
                // Moves the highlight past the checkbox slot, two pixels short of it, so the
                // checkbox is not covered by the background.
                if (this.CheckBoxes)
                {
                    dest.X = dest.X + checkBoxesWidth - 2;
                    dest.Width = dest.Width - checkBoxesWidth;
                }
                // One event-args object carries all three rectangles, the design and the state to
                // OnDrawNode and on to OnDrawText.
                drawArgs = new SmartDrawNodeEventArgs(gc, lastNode, source, dest, itemDest, design, currIndex, nodeState, IsMoveMode);
                OnDrawNode(drawArgs);
                #endregion

                #region Draw Node Image
                // The image is centred vertically: with 20-pixel rows and 16-pixel images it sits
                // 2 pixels below the row top, 2 pixels after the checkbox slot.
                if (this.ImageList != null)
                {
                    SmartDrawNodeImageEventArgs imgArgs = new SmartDrawNodeImageEventArgs(gc, lastNode, new Rectangle(source.X + checkBoxesWidth + 2, source.Y + ((source.Height - this.ImageHeight) / 2), ImageWidth, ImageHeight), lastNode.ImageIndex);
                    OnDrawImage(imgArgs);
                }
                #endregion

                // Draw Node Line
                if (_showLines)
                    OnPaintLine(lastNode, nextNode, gc, node, source);

                // Advances the row rectangle for the next painted node.
                source.Y += ItemHeight;
            }
            // The insertion marker is drawn only in move mode, when a hovered or selected row was
            // painted and the drop is not an insert-into-node operation.
            if (preNodeFind && IsMoveMode && _changingInfo != null && !_changingInfo.IsPutInMode)
            {
                // The marker is indented to the level where the drop would land rather than the
                // hovered row's level.
                indent = this.Indent * _changingInfo.DisplayLevel;

                Rectangle canvas = new Rectangle(
                        node.Left + _border.Left.Width,
                        node.Top + _border.Top.Width,
                        node.Width - (_border.Left.Width + _border.Right.Width),
                        ItemHeight);
                canvas.X = canvas.Left + indent;
                canvas.Width = canvas.Width - indent;
                canvas.Width = canvas.Width - (_vs.Visible ? _vs.Width : 0);
                // Vertical position from the drop index relative to the first visible row:
                // DisplayIndex 15, start 10 and 20-pixel rows put it 100 pixels below the top row.
                canvas.Y += (_changingInfo.DisplayIndex - startIndex) * _itemHeight;

                using (Pen pen = new Pen(Color.FromArgb(255, 100, 100, 100)))
                {
                    // Widened one pixel on each side so the end ticks sit just outside the row
                    // span.
                    canvas.X -= 1;
                    canvas.Width += 2;
                    // Two horizontal lines form a 2-pixel bar along the row boundary, and the
                    // short vertical pairs at both ends give it end caps.
                    gc.DrawLine(pen, canvas.X, canvas.Y - 1, canvas.Right - 1, canvas.Y - 1);
                    gc.DrawLine(pen, canvas.X, canvas.Y, canvas.Right - 1, canvas.Y);
                    gc.DrawLine(pen, canvas.X, canvas.Y - 3, canvas.X, canvas.Y + 2);
                    gc.DrawLine(pen, canvas.X + 1, canvas.Y - 2, canvas.X + 1, canvas.Y + 1);
                    gc.DrawLine(pen, canvas.Right - 1, canvas.Y - 3, canvas.Right - 1, canvas.Y + 2);
                    gc.DrawLine(pen, canvas.Right - 2, canvas.Y - 2, canvas.Right - 2, canvas.Y + 1);
                }
            }
            #endregion

            // Empty hook by default; subclasses paint over the finished node rows here.
            OnDrawCursor(e);
            base.OnPaintCanvas(e);
        }

        private void OnPaintBackgroundImage(PaintEventArgs e)
        {
            // Nothing is drawn when no background image is set.
            if (BackgroundImage == null) return;

            Rectangle imageBounds = Rectangle.Empty;
            Rectangle imageCanvas = new Rectangle(0, 0, BackgroundImage.Width, BackgroundImage.Height);
            int x = 0, y = 0, width = 0, height = 0;
            Rectangle clipRectangle = e.ClipRectangle;

            switch (BackgroundImageLayout)
            {
                case ImageLayout.Center:
                    // Centred in the clip: a 50x40 image in a 200x100 area goes to (75, 30).
                    imageBounds = new Rectangle((clipRectangle.Width - imageCanvas.Width) / 2,
                             (clipRectangle.Height - imageCanvas.Height) / 2,
                             imageCanvas.Width,
                             imageCanvas.Height);
                    break;

                case ImageLayout.None:
                    width = imageCanvas.Width;
                    height = imageCanvas.Height;
                    switch (_imageAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.BottomLeft:
                            // Left alignments start two pixels left of the clip edge.
                            x = clipRectangle.X - 2;
                            break;

                        case ContentAlignment.TopCenter:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.BottomCenter:
                            x = (clipRectangle.Width - width) / 2;
                            break;

                        case ContentAlignment.TopRight:
                        case ContentAlignment.MiddleRight:
                        case ContentAlignment.BottomRight:
                            // Right alignments also subtract the vertical scroll bar width when
                            // that bar is visible, keeping the image beside it.
                            x = clipRectangle.Right - (width + ScrollBarWidth + 2);
                            break;
                    }

                    switch (_imageAlign)
                    {
                        case ContentAlignment.TopLeft:
                        case ContentAlignment.TopCenter:
                        case ContentAlignment.TopRight:
                            y = clipRectangle.Y + 2;
                            break;

                        case ContentAlignment.MiddleLeft:
                        case ContentAlignment.MiddleCenter:
                        case ContentAlignment.MiddleRight:
                            y = (clipRectangle.Height - height) / 2;
                            break;

                        case ContentAlignment.BottomLeft:
                        case ContentAlignment.BottomCenter:
                        case ContentAlignment.BottomRight:
                            // Bottom alignments subtract the horizontal scroll bar height when
                            // that bar is visible.
                            y = clipRectangle.Height - (height + ScrollBarHeight) + 2;
                            break;
                    }

                    imageBounds = new Rectangle(x, y, width, height);
                    break;
                case ImageLayout.Stretch:
                    // Stretch fills the whole clip rectangle.
                    imageBounds = clipRectangle;
                    break;
                case ImageLayout.Zoom:
                    break;

            }
            e.Graphics.DrawImage(BackgroundImage, imageBounds, imageCanvas, GraphicsUnit.Pixel);
        }

        #region Line Drawing Method

        private void OnPaintLine(TreeNode currNode, TreeNode nextNode, Graphics gc, Rectangle bounds, Rectangle itemBound)
        {
            // TreeLine holds one code per indent column: 1 a vertical line, 2 an elbow for a last
            // child, 3 a tee for a child with later siblings; other codes draw nothing in their
            // column.
            int[] lines = currNode.TreeLine;

            // Lines run through the middle of each column and row: with Indent 16 and 20-pixel
            // rows the vertical sits 8 pixels into the column and the branch 10 pixels down.
            int x = 0, xi = 0, indent = _indent / 2, yi = itemBound.Height / 2;
            Pen pen = new Pen(_lineColor);
            pen.DashStyle = DashStyle.Dot;

            if (lines == null) return;
            foreach (int line in lines)
            {
                // Each column starts Indent pixels after the previous one, counting from the
                // canvas left edge rather than the node's indented position.
                x = bounds.Left + (xi++ * _indent);
                switch (line)
                {
                    case 1: // 수직선
                        gc.DrawLine(pen, x + indent, itemBound.Y, x + indent, itemBound.Bottom);
                        break;
                    case 2: // └
                        gc.DrawLines(pen,
                            new Point[] 
                            {
                                new Point(x + indent, itemBound.Y),
                                new Point(x + indent, itemBound.Y + yi),
                                new Point(x + _indent, itemBound.Y + yi)
                            });
                        break;
                    case 3: // ├
                        gc.DrawLine(pen, x + indent, itemBound.Y, x + indent, itemBound.Bottom);
                        gc.DrawLine(pen, x + indent, itemBound.Y + yi, x + _indent, itemBound.Y + yi);
                        break;
                }
            }
            // The pen is created per row and released after the last column.
            pen.Dispose();
        }
        #endregion

        #region Base Draw Method
        /// <summary>
        /// Border Drawing을 담당하는 메서드
        /// </summary>
        /// <remarks>
        /// OwnerDraw가 True일 때 Draw 이벤트가 발생한다.
        /// </remarks>
        protected virtual void OnPaintBorder(PaintEventArgs e)
        {
            // A subscribed DrawBorder handler fully replaces the default border when
            // OwnerDrawBorder is on.
            if (this.OwnerDrawBorder && DrawBorder != null)
            {
                DrawBorder(this, e);
                return;
            }

            if (_border == null) return;

            // Each side is a single 1-pixel line in its ActiveColor, drawn only when that side
            // exists and has a positive width; side widths above 1 only affect layout.
            Rectangle border = e.ClipRectangle;
            Pen pen;
            if (_border.Top != null && _border.Top.Width > 0)
            {
                pen = new Pen(_border.Top.ActiveColor);
                e.Graphics.DrawLine(pen,
                    border.X,
                    border.Y,
                    border.Right - 1,
                    border.Y);
                pen.Dispose();
            }
            if (_border.Right != null && _border.Right.Width > 0)
            {
                pen = new Pen(_border.Right.ActiveColor);
                // The right and left sides start one pixel down so they do not redraw the corner
                // pixels owned by the top line.
                e.Graphics.DrawLine(pen,
                    border.Right - 1,
                    border.Y + 1,
                    border.Right - 1,
                    border.Bottom - 1);
                pen.Dispose();
            }
            if (_border.Bottom != null && _border.Bottom.Width > 0)
            {
                pen = new Pen(_border.Bottom.ActiveColor);
                e.Graphics.DrawLine(pen,
                    border.X,
                    border.Bottom - 1,
                    border.Right - 1,
                    border.Bottom - 1);
                pen.Dispose();
            }
            if (_border.Left != null && _border.Left.Width > 0)
            {
                pen = new Pen(_border.Left.ActiveColor);
                e.Graphics.DrawLine(pen,
                    border.X,
                    border.Y + 1,
                    border.X,
                    border.Bottom - 1);
                pen.Dispose();
            }
        }

        protected virtual void OnDrawNode(SmartDrawNodeEventArgs e)
        {
            // Background first, then checkbox, then text, so the text is painted on top of the
            // highlight.
            e.DrawBackground();
            if (this.CheckBoxes)
            {
                // The checkbox is centred vertically in the bounds: a 20-pixel row gives a 2-pixel
                // offset.
                Rectangle checkBoxBound = e.Bounds;
                checkBoxBound.X += 2;
                checkBoxBound.Y += ((checkBoxBound.Height - CHECKBOX_WIDTH) / 2);
                checkBoxBound.Width = CHECKBOX_WIDTH;
                checkBoxBound.Height = CHECKBOX_WIDTH;
                OnDrawCheckBox(e.Graphics, checkBoxBound, e.State);
            }
            OnDrawText(e);
        }

        /// <summary>
        /// Text Drawing을 담당하는 메서드
        /// </summary>
        /// <remarks>
        /// OwnerDraw가 True일 때 Draw 이벤트가 발생한다.
        /// </remarks>
        protected virtual void OnDrawText(SmartDrawNodeEventArgs e)
        {
            // A subscribed DrawText handler replaces default text drawing when OwnerDrawText is
            // on.
            if (this.OwnerDrawText && DrawText != null)
            {
                DrawText(this, e);
                return;
            }
            StringFormat sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            SolidBrush sb = new SolidBrush(e.Design.ForeColor);
            try
            {
                // Draws the node's Name in the design's font and colour, vertically centred in the
                // text rectangle.
                e.Graphics.DrawString(e.Node.Name, e.Design.Font, sb, e.TextBounds, sf);
            }
            finally
            {
                sb?.Dispose();
            }
            sf.Dispose();
            sf = null;
        }

        /// <summary>
        /// Texr Width를 계산하는 메서드
        /// </summary>
        /// <remarks>
        /// OwnerDraw가 True일 때 Draw 이벤트가 발생한다.
        /// </remarks>
        protected virtual void OnMeasureNode(MeasureNodeEventArgs e)
        {
            // The same OwnerDrawText switch routes measuring to the MeasureNode handler, which
            // must set NodeWidth.
            if (this.OwnerDrawText && MeasureNode != null)
            {
                MeasureNode(this, e);
                return;
            }
            // Default width is the measured string width truncated plus 6 pixels: 83.7 becomes 89.
            e.NodeWidth = (int)e.Graphics.MeasureString(e.Node.Name, e.Design.Font).Width + 6;
        }

        protected virtual void OnDrawImage(SmartDrawNodeImageEventArgs e)
        {
            // The owner handler runs first; the default draw below still runs unless the handler
            // sets Handled.
            if (this.OwnerDrawImage && DrawImage != null)
            {
                DrawImage(this, e);
            }
            // Node image indexes outside the ImageList range are not drawn.
            if (!e.Handled && e.ImageIndex >= 0 && e.ImageIndex < this.ImageList.Images.Count)
            {
                Image img = this.ImageList.Images[Math.Max(e.ImageIndex, 0)];
                e.Graphics.DrawImage(img, e.Bounds, 0, 0, img.Width, img.Height, GraphicsUnit.Pixel);
                img.Dispose();
                img = null;
            }
        }

        protected virtual void OnDrawCheckBox(Graphics graphics, Rectangle bound, TreeNodeStates state)
        {
            // Uses the themed checkbox when the user has visual styles enabled and the classic
            // ControlPaint checkbox otherwise; the Checked state flag decides ticked or unticked.
            if (VisualStyleInformation.IsEnabledByUser)
            {
                VisualStyleElement visualStyle = (state & TreeNodeStates.Checked) == TreeNodeStates.Checked ? VisualStyleElement.Button.CheckBox.CheckedNormal : VisualStyleElement.Button.CheckBox.UncheckedNormal;
                VisualStyleRenderer renderer = new VisualStyleRenderer(visualStyle);
                renderer.DrawBackground(graphics, bound);
            }
            else
            {
                ButtonState style = (state & TreeNodeStates.Checked) == TreeNodeStates.Checked ? ButtonState.Checked : ButtonState.Normal;
                System.Windows.Forms.ControlPaint.DrawCheckBox(graphics,
                    bound.X + 2,
                    bound.Y + ((bound.Height - CHECKBOX_WIDTH) / 2),
                    CHECKBOX_WIDTH,
                    CHECKBOX_WIDTH,
                    style);
            }
        }

        /// <summary>
        /// Empty extension point called after all nodes and the drop marker are painted.
        /// </summary>
        protected virtual void OnDrawCursor(PaintEventArgs e)
        {

        }
        #endregion

        /// <summary>
        /// Raises the <see cref="E:SkinControl.MainThemeChanged"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void MainThemeChanged(object sender, EventArgs e)
        {
            // Theme changes reapply the same colour scheme routine.
            SetColorThemeVer5();
        }

        /// <summary>
        /// Raises the <see cref="E:SkinControl.ColorThemeChanged"/> event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void ColorThemeChanged(object sender, EventArgs e)
        {
            // Colour theme changes reapply the same routine as main theme changes.
            SetColorThemeVer5();
        }

        /// <summary>
        /// SmartTreeView Control Theme을 SkinUtil의 ColorTheme에 따라 변경한다.(Ver 5.0)
        /// </summary>
        private void SetColorThemeVer5()
        {
            // Layout is suspended while the designs and border are replaced, then resumed once at
            // the end.
            SuspendSkinLayout();
            // Recreates any design object that is null before the theme branches assign its
            // colours.
            if (_selectedDesign == null) _selectedDesign = new DrawItemDesign();
            if (_lostFocusDesign == null) _lostFocusDesign = new DrawItemDesign();
            if (_mouseOnDesign == null) _mouseOnDesign = new DrawItemDesign();
            // Only these named themes set colours; any other theme keeps the current design
            // colours but still gets the new border below.
            if (SkinUtil.MainTheme == MainTheme.BaseBrown || SkinUtil.MainTheme == MainTheme.DarkNight)
            {
                SelectedDesign.ForeColor = Color.Black;
                SelectedDesign.BackColor = Color.FromArgb(229, 178, 237);
                SelectedDesign.StartColor = SkinUtil.StartColor;
                SelectedDesign.EndColor = SkinUtil.EndColor;
                SelectedDesign.BorderColor = SkinUtil.BorderColor;
                SelectedDesign.UseGradient = true;
                // Fonts are assigned only when none exists, so a font set by the user survives
                // theme changes.
                if (SelectedDesign.Font == null)
                    SelectedDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                MouseOnDesign.ForeColor = Color.Black;
                MouseOnDesign.BackColor = Color.White;
                MouseOnDesign.StartColor = SkinUtil.StartColor;
                MouseOnDesign.EndColor = SkinUtil.EndColor;
                MouseOnDesign.BorderColor = SkinUtil.BorderColor;
                MouseOnDesign.UseGradient = true;
                if (MouseOnDesign.Font == null)
                    MouseOnDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                LostFocusDesign.ForeColor = Color.Black;
                LostFocusDesign.BackColor = Color.FromArgb(229, 229, 229);
                LostFocusDesign.StartColor = Color.FromArgb(250, 250, 250);
                LostFocusDesign.EndColor = Color.FromArgb(229, 229, 229);
                LostFocusDesign.BorderColor = Color.FromArgb(217, 217, 217);
                LostFocusDesign.UseGradient = true;
                if (LostFocusDesign.Font == null)
                    LostFocusDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                NormalDesign.ForeColor = Color.Black;
                NormalDesign.BackColor = Color.White;
                NormalDesign.StartColor = Color.FromArgb(250, 250, 250);
                NormalDesign.EndColor = Color.FromArgb(229, 229, 229);
                NormalDesign.BorderColor = Color.FromArgb(217, 217, 217);
                NormalDesign.UseGradient = false;
                if (NormalDesign.Font == null)
                    NormalDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                // Line colour follows the theme and overwrites any value set through LineColor.
                LineColor = Color.FromArgb(175, 29, 173);
            }
            else if (SkinUtil.MainTheme == MainTheme.BlueSky)
            {
                SelectedDesign.ForeColor = Color.Black;
                SelectedDesign.BackColor = Color.FromArgb(197, 235, 255);
                SelectedDesign.StartColor = Color.FromArgb(197, 235, 255);
                SelectedDesign.EndColor = Color.FromArgb(147, 203, 229);
                SelectedDesign.BorderColor = Color.FromArgb(141, 190, 212);
                SelectedDesign.UseGradient = true;
                if (SelectedDesign.Font == null)
                    SelectedDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                MouseOnDesign.ForeColor = Color.Black;
                MouseOnDesign.BackColor = Color.White;
                MouseOnDesign.StartColor = Color.FromArgb(236, 241, 185);
                MouseOnDesign.EndColor = Color.FromArgb(223, 231, 135);
                MouseOnDesign.BorderColor = Color.FromArgb(209, 219, 77);
                MouseOnDesign.UseGradient = true;
                if (MouseOnDesign.Font == null)
                    MouseOnDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                LostFocusDesign.ForeColor = Color.Black;
                LostFocusDesign.BackColor = Color.FromArgb(229, 229, 229);
                LostFocusDesign.StartColor = Color.FromArgb(250, 250, 250);
                LostFocusDesign.EndColor = Color.FromArgb(229, 229, 229);
                LostFocusDesign.BorderColor = Color.FromArgb(217, 217, 217);
                LostFocusDesign.UseGradient = true;
                if (LostFocusDesign.Font == null)
                    LostFocusDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                NormalDesign.ForeColor = Color.Black;
                NormalDesign.BackColor = Color.White;
                NormalDesign.StartColor = Color.FromArgb(250, 250, 250);
                NormalDesign.EndColor = Color.FromArgb(229, 229, 229);
                NormalDesign.BorderColor = Color.FromArgb(217, 217, 217);
                NormalDesign.UseGradient = false;
                if (NormalDesign.Font == null)
                    NormalDesign.Font = new Font(SkinUtil.DefaultFontName, 12f, FontStyle.Regular, GraphicsUnit.Pixel);

                // Same structure as the branch above with this theme's colours.
                LineColor = Color.FromArgb(11, 80, 145);
            }

            // The border is rebuilt on every theme change with 1-pixel sides, which feeds the
            // insets used by layout, painting and hit testing.
            _border = new SkinBorder(
                new BorderLine("#FF6D6D6D", "#FF6D6D6D", 1), //Top
                new BorderLine("#FF474747", "#FF474747", 1), // Right
                new BorderLine("#FF474747", "#FF474747", 1), //Bottom
                new BorderLine("#FF474747", "#FF474747", 1) //left
                );
            // Pairs with SuspendSkinLayout at the start of the method.
            ResumeSkinLayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // Recomputes scroll bar positions, the canvas rectangle and IdealViewCount before the
            // base class raises SizeChanged.
            ScrollBarBounding();
            base.OnSizeChanged(e);
        }
        #endregion
        #region Protected Virtual Method Area 

        protected override bool IsInputKey(Keys keyData)
        {
            // Arrow keys are claimed as input keys so they reach OnKeyDown instead of moving focus
            // to another control.
            bool b = base.IsInputKey(keyData);

            switch (keyData)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    b = true;
                    break;
            }
            return b;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            // A key released while another control had focus never reaches OnKeyUp, so the
            // modifier flags are reset here.
            _altKey = false;
            _controlKey = false;
            _shiftKey = false;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            bool isChange = false;

            // The names are reversed: min holds the last view index (Count - 1, at least 0) and
            // max holds 0, the first index.
            int min = Math.Max(0, this.Count - 1);
            int max = 0;
            int currIndex = this.SelectedIndex;

            int itemCount = this.IdealViewCount;
            TreeNode selectedNode = null;
            switch (e.KeyCode)
            {
                case Keys.Down:
                    // Down moves one row unless already on the last; from no selection (-1) it
                    // selects row 0.
                    if (currIndex < min)
                    {
                        currIndex++;
                        isChange = true;
                    }
                    break;
                case Keys.Up:
                    // Up moves one row unless already on row 0; with no selection it does nothing.
                    if (currIndex > max)
                    {
                        currIndex--;
                        isChange = true;
                    }
                    break;
                case Keys.Left:
                    // With no selection, Left acts on row 0.
                    currIndex = (currIndex == -1 ? 0 : currIndex);
                    selectedNode = _node.GetViewNode(currIndex);
                    if (selectedNode != null)
                    {
                        if (selectedNode.NodeType == TreeNodeType.Group)
                        {
                            // On an expanded group Left collapses it; on a collapsed group or an
                            // item it moves to the parent's view index.
                            if (selectedNode.IsExpanded)
                            {
                                selectedNode.IsExpanded = false;
                            }
                            else if (selectedNode.HasParent)
                            {
                                currIndex = _node.GetDataIndex(selectedNode.Parent);
                            }
                        }
                        else
                        {
                            if (selectedNode.HasParent)
                            {
                                currIndex = _node.GetDataIndex(selectedNode.Parent);
                            }
                        }
                        // Marks a change even when nothing moved, such as an item at the root,
                        // which reassigns the same index.
                        isChange = true;
                    }
                    break;
                case Keys.Right:
                    // With no selection, Right acts on row 0.
                    currIndex = (currIndex == -1 ? 0 : currIndex);
                    selectedNode = _node.GetViewNode(currIndex);
                    if (selectedNode != null)
                    {
                        if (selectedNode.NodeType == TreeNodeType.Group)
                        {
                            // Right expands a collapsed group; on an expanded group with children
                            // it moves to the first child; items are left in place.
                            if (!selectedNode.IsExpanded)
                                selectedNode.IsExpanded = true;
                            else if (selectedNode.HasChild)
                            {
                                currIndex = _node.GetDataIndex(selectedNode.Nodes[0]);
                            }
                        }
                        isChange = true;
                    }
                    break;
                case Keys.PageDown:
                    currIndex = (currIndex == -1 ? 0 : currIndex);
                    // PageDown moves by a full page clamped to the last row: index 3 with 10 rows
                    // per page and Count 8 becomes 7.
                    currIndex = Math.Min(min, currIndex + itemCount);
                    isChange = true;
                    break;
                case Keys.PageUp:
                    currIndex = (currIndex == -1 ? 0 : currIndex);
                    // PageUp moves by a full page clamped to row 0.
                    currIndex = Math.Max(max, currIndex - itemCount);
                    isChange = true;
                    break;
                case Keys.Home:
                    currIndex = max;
                    isChange = true;
                    break;
                case Keys.End:
                    currIndex = min;
                    isChange = true;
                    break;
                case Keys.Space:
                    // Space toggles membership of the current row only in multi-select mode; in
                    // single-select mode it just reselects the current row.
                    if (this.MultiSelect)
                    {
                        // MultiSelect is already true here, so this reads the saved selection.
                        bool hasList = (MultiSelect ? MemorySelectedIndexs.Contains(currIndex) : SelectedIndexs.Contains(currIndex));
                        if (_checkBoxes)
                        {
                            // With check boxes the toggle also covers the listed descendants of
                            // expanded groups, like clicking the checkbox.
                            if (hasList)
                            {
                                RemoveInSelectedNode_WithSubNode(_node.GetViewNode(currIndex));
                            }
                            else
                            {
                                AddInSelectedNode_WithSubNode(_node.GetViewNode(currIndex));
                            }
                        }
                        else
                        {
                            if (hasList)
                            {
                                this.SelectedNodes.Remove(_node.GetViewNode(currIndex));
                            }
                            else
                            {
                                this.SelectedNodes.Add(_node.GetViewNode(currIndex));
                            }
                        }
                        // Re-snapshots the selection so painting shows the toggle.
                        SaveSelectedNodes();
                    }
                    isChange = true;
                    break;
            }

            // Modifier flags are recorded after navigation handling; the modifier key presses
            // themselves match none of the cases above.
            if (e.Alt) _altKey = true;
            if (e.Control)
            {
                _controlKey = true;
                // Pressing Control in multi-select mode makes the current row the anchor for a
                // later Shift range.
                if (this.MultiSelect) _tempShiftMemIndex = this.SelectedIndex;
            }
            // Only the first Shift press sets the anchor, so key auto-repeat while Shift is held
            // keeps the original anchor.
            if (e.Shift && this.MultiSelect && !_shiftKey)
            {
                _shiftKey = true;
                List<int> memSelected = (MultiSelect ? MemorySelectedIndexs : SelectedIndexs);
                _tempShiftMemIndex = (memSelected.Count > 0 ? memSelected[0] : this.SelectedIndex);
            }

            if (isChange)
            {
                // Applies the new row, then repaints directly only when EnsureVisible did not
                // scroll, since scrolling already repaints.
                this.SelectedIndex = currIndex;
                if (!this.EnsureVisible(this.SelectedIndex))
                {
                    BeginOnPaintCanvas();
                }
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            // Keeps the low byte of KeyData, dropping the Shift, Control and Alt modifier bits, so
            // releasing Control while Shift is held still matches ControlKey.
            int key = ((int)e.KeyData) & 0xFF;

            switch ((Keys)key)
            {
                case Keys.Menu:
                    _altKey = false;
                    break;
                case Keys.ControlKey:
                    _controlKey = false;
                    break;
                case Keys.ShiftKey:
                    _shiftKey = false;
                    break;
            }
            base.OnKeyUp(e);
        }
        #endregion

        #region WinForm Method Area 

        /// <summary>
        /// OnMouseWheel을 Override함.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScrollBar vs = null;
            int step = 0;
            // The wheel scrolls vertically when the vertical bar is visible and enabled.
            if (_vs.Visible && _vs.Enabled)
            {
                vs = _vs;
                step = WHEEL_STEP;

                // 아래로
                if (e.Delta < 0)
                {
                    // Largest allowed top row: Count 30 with 10 rows per page gives min(30, 20) =
                    // 20.
                    int limit = Math.Min(this.Count, this.Count - IdealViewCount);

                    if (vs.Value < limit)
                    {
                        // Scrolls down three rows without passing the limit: from 19 it goes to
                        // 20, not 22.
                        SetScrollValue(Math.Min(vs.Value + step, limit), MoveMode.Down);
                    }
                }
                // 위로
                else if (vs.Value > 0)
                {
                    // Scrolls up three rows, stopping at row 0.
                    SetScrollValue(Math.Max(vs.Value - step, 0), MoveMode.Up);
                }
            }
            else if (!_vs.Enabled && _hs.Visible && _hs.Enabled)
            {
                vs = _hs;
                // 아래로
                step = 20;
                if (e.Delta < 0)
                {
                    // Stops at Maximum - LargeChange.
                    vs.Value = Math.Min(vs.Maximum - vs.LargeChange, vs.Value + step);
                }
                else
                {
                    vs.Value = Math.Max(vs.Minimum, vs.Value - step);
                }
            }

            base.OnMouseWheel(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Base handling runs first, then the control takes focus so keyboard navigation and
            // the focused selection design apply.
            base.OnMouseDown(e);
            if (!this.Focused) this.Focus();
            // Only left and right presses select; other buttons leave the selection unchanged.
            if (e.Button != MouseButtons.Left && e.Button != MouseButtons.Right) return;

            Rectangle canvasRect = CanvasClientRectangle;
            // Presses outside the node canvas, or before the first layout when it is empty, are
            // ignored.
            if (canvasRect.IsEmpty || !canvasRect.Contains(e.Location))
                return;

            // NodeHitTest returns null only when a painted slot has no node; below the last row it
            // returns info with Index -1 and no Node.
            SmartTreeViewHitTestInfo info = NodeHitTest(e.Location);
            if (info == null) return;
            _isAlreadySelected = false;
            if (this.MultiSelect)
            {
                // MultiSelect is true in this branch, so this reads the saved selection.
                List<int> selective = (MultiSelect ? MemorySelectedIndexs : SelectedIndexs);
                bool isAlready = selective.Contains(info.Index);

                #region Shift키가 눌려 있으면 노드 전체 선택
                // Shift selects the inclusive range between the anchor and the clicked row: anchor
                // 2 and click 5 select rows 2, 3, 4 and 5; negative positions are skipped.
                if (_shiftKey)
                {
                    if (info.Index != -1)
                    {
                        SelectedNodes.Clear();
                        int startIndex = Math.Min(_tempShiftMemIndex, info.Index);
                        int endIndex = Math.Max(_tempShiftMemIndex, info.Index);

                        for (int i = startIndex; i <= endIndex; i++)
                        {
                            if (i >= 0)
                                SelectedNodes.Add(_node.GetViewNode(i));
                        }
                        SaveSelectedNodes();
                        isAlready = false;
                    }
                }
                #endregion
                #region 체크박스 혹은 컨트롤키가 눌려 있으면 노드 부분선택
                else if (_controlKey || info.IsCheckBox)
                {
                    if (info.IsCheckBox)
                    {
                        if (isAlready)
                        {
                            RemoveInSelectedNode_WithSubNode(_node.GetViewNode(info.Index));
                        }
                        else
                        {
                            AddInSelectedNode_WithSubNode(_node.GetViewNode(info.Index));
                        }
                    }
                    else
                    {
                        if (isAlready)
                        {
                            this.SelectedNodes.Remove(_node.GetViewNode(info.Index));
                        }
                        else
                        {
                            this.SelectedNodes.Add(_node.GetViewNode(info.Index));
                        }
                    }

                    SaveSelectedNodes();
                    isAlready = false;
                }
                #endregion
                #region 모든 키가 안눌려 있으면 노드 선택 초기화후 하나만 선택(체크박스가 없는 경우에만 수행.)
                else if (
                    !_shiftKey &&
                    !_controlKey &&
                    !isAlready &&
                    !this.CheckBoxes)
                {
                    this.SelectedNodes.Clear();
                    this.SelectedNodes.Add(_node.GetViewNode(info.Index));
                    SaveSelectedNodes();
                }
                #endregion

                // A press below the last row clears SelectedIndex and repaints.
                if (info == null || info.Node == null)
                {
                    this.SelectedIndex = -1;
                    BeginOnPaintCanvas();
                    return;
                }

                // Remembered so OnMouseClick can reduce the selection to this row if no drag
                // happened.
                _isAlreadySelected = isAlready;

                this.SelectedIndex = info.Index;
                if (!this.EnsureVisible(this.SelectedIndex))
                {
                    BeginOnPaintCanvas();
                }
                // A left press on a group's image toggles its expansion.
                if (e.Button == MouseButtons.Left && info.IsImage && info.Node.NodeType == TreeNodeType.Group)
                {
                    info.Node.IsExpanded = !info.Node.IsExpanded;
                }

                // A left press on a node arms drag detection from this point.
                if (e.Button == MouseButtons.Left && this.SelectedIndex != -1)
                {
                    _mouseDownPoint = e.Location;
                    _isNodeMove = true;
                }
            }
            else
            {
                // Single-select path: a press below the last row clears the selection.
                if (info == null || info.Node == null)
                {
                    this.SelectedIndex = -1;
                    BeginOnPaintCanvas();
                    return;
                }
                this.SelectedIndex = info.Index;
                if (!this.EnsureVisible(this.SelectedIndex))
                {
                    BeginOnPaintCanvas();
                }
                // Same image-click toggle and drag arming as in multi-select mode.
                if (e.Button == MouseButtons.Left && info.IsImage && info.Node.NodeType == TreeNodeType.Group)
                {
                    info.Node.IsExpanded = !info.Node.IsExpanded;
                }

                if (e.Button == MouseButtons.Left && this.SelectedIndex != -1)
                {
                    _mouseDownPoint = e.Location;
                    _isNodeMove = true;
                }
            }
        }
        private void AddInSelectedNode_WithSubNode(TreeNode node)
        {
            // Adds the node once, then walks its children only if it is expanded; expanded
            // children recurse, collapsed children are added without their descendants, matching
            // what the visible list shows.
            if (!this.SelectedNodes.Contains(node)) this.SelectedNodes.Add(node);
            if (node.IsExpanded)
            {
                foreach (TreeNode n in node.Nodes)
                {
                    if (n.IsExpanded)
                    {
                        AddInSelectedNode_WithSubNode(n);
                    }
                    else if (!this.SelectedNodes.Contains(n))
                    {
                        this.SelectedNodes.Add(n);
                    }
                }
            }
        }
        private void RemoveInSelectedNode_WithSubNode(TreeNode node)
        {
            // Mirror of the add walk: removes the node and the listed descendants under expanded
            // groups.
            this.SelectedNodes.Remove(node);
            if (node.IsExpanded)
            {
                foreach (TreeNode n in node.Nodes)
                {
                    if (n.IsExpanded)
                    {
                        RemoveInSelectedNode_WithSubNode(n);
                    }
                    else
                    {
                        this.SelectedNodes.Remove(n);
                    }
                }
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // A click on empty space or a slot without a node does nothing.
            SmartTreeViewHitTestInfo info = NodeHitTest(e.Location);
            if (info == null) return;
            if (info.Node == null) return;
            if (e.Button == MouseButtons.Left)
            {
                // A left press on an already selected node with no modifier keeps the group
                // selected for dragging; the click that follows reduces the selection to that node
                // and saves it.
                if (_isAlreadySelected && this.SelectedIndex != -1)
                {
                    this.SelectedNodes.Clear();
                    this.SelectedNodes.Add(_node.GetViewNode(this.SelectedIndex));
                    SaveSelectedNodes();
                    BeginOnPaintCanvas();
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            SmartTreeViewHitTestInfo info = NodeHitTest(e.Location);
            if (info == null || info.Node == null) return;

            // Double-clicking a group's text toggles its expansion; clicks on the image already
            // toggle on mouse down.
            if (e.Button == MouseButtons.Left && info.IsText && info.Node.NodeType == TreeNodeType.Group)
                info.Node.IsExpanded = !info.Node.IsExpanded;
        }

        /// <summary>
        /// OnMouseMove을 Override함.
        /// </summary>
        /// <remarks>
        /// 마우스가 버튼 없이 움직이면 마우스 아래의 노드를 PreSelectedIndex로 설정하고,
        /// 왼쪽 버튼을 누른 채 일정 거리 이상 움직이면 선택된 노드의 끌어놓기를 시작한다.
        /// </remarks>
        /// <param name="e"></param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            #region Move Only (마우스 좌클릭 없이 움직이는 경우)
            // With no button held the handler only tracks the hovered row for highlighting.
            if (e.Button == MouseButtons.None)
            {
                Rectangle canvasRect = CanvasClientRectangle;
                if (canvasRect.IsEmpty || !canvasRect.Contains(e.Location))
                    return;
                SmartTreeViewHitTestInfo info = NodeHitTest(e.Location);
                if (info == null || info.Node == null)
                {
                    // Clears the hover when the pointer is over a slot without a node or below the
                    // last row.
                    PreSelectedIndex = -1;
                    return;
                }
                PreSelectedIndex = info.Index;
            }
            #endregion

            #region 마우스 왼쪽 버튼을 누른상태에서 다른 곳으로 이동하려는 경우(Node Drop Area)
            // Dragging requires a left press that started on a node.
            if (e.Button == MouseButtons.Left && _isNodeMove)
            {
                // The drag starts once the pointer moves more than 4 pixels on either axis: from
                // (10, 10) to (15, 10) qualifies.
                if (Math.Abs(e.X - _mouseDownPoint.X) > 4 || Math.Abs(e.Y - _mouseDownPoint.Y) > 4)
                {
                    if (this.MultiSelect)
                    {
                        // A single null entry means the click selected a slot without a node, so
                        // there is nothing to drag.
                        if (SelectedNodes.Count == 1 && SelectedNodes.Contains(null)) return;
                        // Multi-select drags a TreeNode array while single-select drags one
                        // TreeNode, so drop targets must accept both data types.
                        DoDragDrop(SelectedNodes.ToArray(), DragDropEffects.All);
                    }
                    else
                    {
                        if (SelectedNode != null)
                        {
                            DoDragDrop(SelectedNode, DragDropEffects.All);
                        }
                    }
                }
            }
            #endregion

        }

        /// <summary>
        /// OnMouseLeave을 Override함.
        /// </summary>
        /// <remarks>
        /// OnMouseMove에서 설명
        /// </remarks>
        /// <param name="e"></param>
        protected override void OnMouseLeave(EventArgs e)
        {
            // Scroll bar children also cause MouseLeave; comparing the cursor with the client
            // rectangle keeps the hover while the pointer is still inside the control.
            if (!this.ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                base.OnMouseLeave(e);
                this.PreSelectedIndex = -1;
            }
        }

        /// <summary>
        /// OnMouseUp을 Override함.
        /// </summary>
        /// <remarks>
        /// 노드 이동 상태를 초기화한다.
        /// </remarks>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            // Ends any drag arming; the next move without a fresh press on a node cannot start a
            // drag.
            _mouseDownPoint = Point.Empty;
            _isNodeMove = false;
        }

        #endregion

        #region Public Method Area
        /// <summary>
        /// Tree View 영역의 포인트를 검사한다.
        /// </summary>
        public SmartTreeViewHitTestInfo NodeHitTest(int x, int y)
        {
            SmartTreeViewHitTestInfo info = null;

            // The row slot comes from y below the top border: y 65 with a 1-pixel border and
            // 20-pixel rows gives slot 64 / 20 = 3.
            int tempY = y - _border.Top.Width;

            int itemIndex = tempY / this.ItemHeight;

            TreeNode node = null;

            bool checkBoxHit = false;
            bool imgHit = false;
            bool itemHit = false;
            bool isTop = false;
            bool isBottom = false;

            // Slots beyond the painted rows produce Index -1 and no node, but the info object is
            // still returned.
            if (0 <= itemIndex && itemIndex < this.DrawCount)
            {
                // Turns the slot into a view index by adding the scroll offset, clamped to the
                // last row.
                itemIndex = Math.Min(_vs.Value + itemIndex, this.Count - 1);
                node = _node.GetViewNode(itemIndex);

                // The whole hit test returns null when the visible list cannot resolve the row to
                // a node.
                if (node == null) return null;
                Rectangle itemBounds = GetNodeBounds(itemIndex);
                Rectangle imageBound;
                Rectangle measure = itemBounds;
                int checkBoxesWidth = (_checkBoxes ? CHECKBOX_WIDTH + CHECKBOX_MARGIN : 0);
                int imgWidth = (VisibleImage ? ImageWidth + IMAGE_MARGIN : 0);
                // Shifts the row bounds by the node's indent, as painting does.
                int ident = node.Level * this.Indent;
                itemBounds.X += ident;
                itemBounds.Width -= ident;

                #region Top HitTest
                Rectangle topBound = itemBounds;
                // The top band is the upper 30 percent of the row: for 20 pixels, 20 - 14 = 6
                // pixels high.
                topBound.Height -= (int)(topBound.Height * 0.7);
                isTop = topBound.Contains(x, y);
                #endregion
                #region Bottom HitTest 
                Rectangle bottomBound = itemBounds;
                // The bottom band is the lower 20 percent: for 20 pixels it starts 16 pixels down
                // and is 4 pixels high.
                bottomBound.Y += (int)(bottomBound.Height * 0.8);
                bottomBound.Height -= (int)(bottomBound.Height * 0.8);
                isBottom = bottomBound.Contains(x, y);
                #endregion
                #region CheckBox HitTest 
                if (_checkBoxes)
                {
                    // The checkbox square sits at the start of the indented row, vertically
                    // centred.
                    imageBound = new Rectangle(
                            itemBounds.X,
                            itemBounds.Y + ((itemBounds.Height - CHECKBOX_WIDTH) / 2),
                            CHECKBOX_WIDTH,
                            CHECKBOX_WIDTH);

                    checkBoxHit = imageBound.Contains(x, y);
                }
                #endregion

                #region Image Hit Test (Image는 고정의 Width와 Height)
                if (VisibleImage)
                {
                    // The image rectangle uses the same offsets as painting so a click on the
                    // drawn image registers as IsImage.
                    imageBound = new Rectangle(
                            itemBounds.X + checkBoxesWidth + 2,
                            itemBounds.Y + ((itemBounds.Height - ImageHeight) / 2),
                            ImageWidth,
                            ImageHeight);
                    imgHit = imageBound.Contains(x, y);
                }
                #endregion

                #region Get Measure String Bound
                // Text area after the checkbox and image slots, as in painting.
                measure.X = itemBounds.X + checkBoxesWidth + imgWidth;
                measure.Y = itemBounds.Y;
                measure.Width = itemBounds.Width - (checkBoxesWidth + imgWidth);
                if (!this.FullRowSelect)
                {
                    // Without full-row select the text width is measured with SelectedDesign's
                    // font on a temporary Graphics, so the clickable width follows the selected
                    // font.
                    using (Graphics graphics = this.CreateGraphics())
                    {
                        MeasureNodeEventArgs measureArgs = new MeasureNodeEventArgs(graphics, node, measure.Width, SelectedDesign, TreeNodeStates.Focused | TreeNodeStates.Selected);
                        OnMeasureNode(measureArgs);

                        if (this.SemiRowSelect)
                        {
                            measure.Width = Math.Max(measureArgs.NodeWidth, measure.Width);
                        }
                        else
                        {
                            measure.Width = measureArgs.NodeWidth;
                        }

                        itemBounds.Width = measure.Width + checkBoxesWidth + imgWidth;
                    }
                }
                #endregion
                // IsText is true only inside the measured text area, which is what double-click
                // expansion checks.
                itemHit = measure.Contains(x, y);
            }
            else
            {
                itemIndex = -1;
            }
            info = new SmartTreeViewHitTestInfo(node, itemIndex, itemHit, imgHit, checkBoxHit);
            info.IsTop = isTop;
            info.IsBottom = isBottom;
            return info;
        }

        /// <summary>
        /// Tree View 영역의 포인트를 검사한다.
        /// </summary>
        public SmartTreeViewHitTestInfo NodeHitTest(Point pt)
        {
            return NodeHitTest(pt.X, pt.Y);
        }
        #endregion
        #endregion

        #region Private Control ScrollBar Area 

        /// <summary>
        /// Left and Right share the values of Up and Down, so horizontal and vertical callers pass
        /// the same two values.
        /// </summary>
        private enum MoveMode
        {
            Up,
            Down,
            Left = Up,
            Right = Down
        }

        /// <summary>
        /// ScrollBar의 Height를 가져옴.
        /// </summary>
        private int ScrollBarHeight
        {
            get
            {
                int height = 0;
                // Zero while the horizontal bar is hidden.
                height = _hs.Visible ? SCROLL_HEIGHT : 0;
                return height;
            }
        }

        /// <summary>
        /// 사용자 정의 메서드.  ScrollBar가 보여지는 여부에 따라 Width 반환
        /// </summary>
        private int ScrollBarWidth
        {
            get
            {
                int width = 0;
                // Zero while the vertical bar is hidden.
                width = _vs.Visible ? SCROLL_WIDTH : 0;
                return width;
            }
        }

        #region Scroll Bar Method Area 
        /// <summary>
        /// ScrollBar 초기 설정
        /// </summary>
        /// <remarks>
        /// 초기 검색 후 Visible(이벤트까지 취소)
        /// SkinScrollBar는 다른 Control의 Parent로 적용할 수 있어서 다이나믹하게 bound를 조절해야 함.
        /// ScrollBar  이벤트 연결(ScrollValueChanged)
        /// </remarks>
        private void InitializeScrollBar()
        {
            // Both bars start hidden; SetVScrollBarValue shows the vertical bar once rows
            // overflow.
            _hs = new SkinHScrollBar();
            _hs.Parent = this;
            _hs.Visible = false;
            _hs.SmallChange = 2;
            // Both bars repaint the canvas whenever their value changes.
            _hs.ValueChanged += new EventHandler(ScrollValueChanged);

            _vs = new SkinVScrollBar();
            _vs.Parent = this;
            _vs.Visible = false;
            // One vertical step is one row, since the vertical value is the top view index.
            _vs.SmallChange = 1;
            _vs.ValueChanged += new EventHandler(ScrollValueChanged);
        }

        /// <summary>
        /// ScrollBar의 값이 변경되면 화면에 Update 한다.
        /// </summary>
        private void ScrollValueChanged(object sender, EventArgs e)
        {
            // The next paint reads _vs.Value as the first painted row.
            BeginOnPaintCanvas();
        }

        /// <summary>
        /// ScrollBar의 영역를 다이나믹하게 설정
        /// </summary>
        private void ScrollBarBounding()
        {
            // Skipped while the client area has no size, for example before the first layout.
            if (ClientSize.IsEmpty) return;

            _hs.SuspendLayout();
            _vs.SuspendLayout();
            // Control의 클라이언트 사이즈
            int width = ClientSize.Width;
            int height = ClientSize.Height;
            // Scroll의 영역과 넓이로 찾아냄
            int vsX = width - _vs.Width;
            int hsY = height - _hs.Height;
            int borderLeft = _border.Left.Width;
            int borderTop = _border.Top.Width;

            #region Scroll용 좌표 및 크기 설정 작업
            // 1. ScrollBar 좌표 구하기 (경계선 보이지 않음.) - 가로
            Rectangle hsBounds = new Rectangle(borderLeft - 1, hsY, width, _hs.Height);
            // 2. ScrollBar 좌표 구하기 (경계선 보이지 않음.) - 세로
            Rectangle vsBounds = new Rectangle(vsX, borderTop - 1, _vs.Width, height);
            // 3. ScrollBar Bound(Scroll의 영역)가 재계산된 좌표와 다른 경우 새로운 Scroll Bounds 설정.
            if (_hs.Bounds != hsBounds)
            {
                _hs.Bounds = hsBounds;
            }
            // 4. Vertical ScrollBar Bound(Scroll의 영역)가 재계산된 좌표와 다른 경우 새로운 Scroll Bounds 설정.
            if (_vs.Bounds != vsBounds)
            {
                _vs.Bounds = vsBounds;
            }
            #endregion

            #region Scrollable Area 설정 작업
            // 1. Scroll이 들어있지 않은 Width, Height 계산
            Rectangle clientRect = new Rectangle(
                borderLeft,
                borderTop,
                width - 2,
                height - 2);
            // The scroll range is computed from the new height before the canvas rectangle is
            // stored, so it does not read the old value.
            SetScrollBarValue(clientRect.Width, clientRect.Height);

            CanvasClientRectangle = clientRect;
            _hs.ResumeLayout();
            _vs.ResumeLayout();
            #endregion
        }

        /// <summary>
        /// ScrollBar의 값를 재할당하며 값을 넓이는 높이에 따라 유동적으로 할당될 수 있도록 한다.
        /// </summary>
        private void SetScrollBarValue()
        {
            // Uses the stored canvas; before the first layout its height is 0, which makes
            // IdealViewCount 0.
            int width;
            int height;

            width = CanvasClientRectangle.Width;
            height = CanvasClientRectangle.Height;

            SetScrollBarValue(width, height);
        }

        private void SetScrollBarValue(int width, int height)
        {
            // Delegates to the vertical recalculation.
            SetVScrollBarValue(height);
        }

        /// <summary>
        /// 세로 ScrollBar의 값을 재할당하며 값을 넓이는 높이에 따라 유동적으로 할당될 수 있도록 한다.
        /// </summary>
        /// <param name="height">설정된 Height</param>
        private void SetVScrollBarValue(int height)
        {
            int count = Count;

            // Rows that fit: 298 / 20 = 14.
            IdealViewCount = (height / _itemHeight);
            // The vertical bar shows only when more rows exist than fit.
            bool visible = (count > IdealViewCount);
            bool enable = (count > IdealViewCount);

            if (_vs.Visible != visible)
            {
                _vs.Visible = visible;
                if (visible == false)
                {
                    // When the bar disappears all rows fit, so the view returns to the top.
                    this.EnsureVisible(0);
                }
            }

            if (_vs.Enabled != enable)
            {
                _vs.Enabled = enable;
            }
            // One page equals the rows that fit, capped by the row count.
            _vs.LargeChange = Math.Min(count, this.IdealViewCount);
            // 보정을 위해 -1을 해줌.
            _vs.Maximum = Math.Max(this.Count - 1, 0);
            // If the current top row would leave empty space at the bottom, for example top 20
            // with 14 rows per page and Count 30, the top moves to 30 - 14 = 16 so the last page
            // is full.
            if (_vs.Value + IdealViewCount > this.Count)
            {
                SetScrollValue(Math.Max(0, this.Count - IdealViewCount), MoveMode.Down);
            }
        }

        /// <summary>
        /// 스크롤value가 화면비율을 넘치지 않도록 보정해줌.
        /// </summary>
        /// <param name="value">설정할 스크롤value</param>
        private void SetScrollValue(int value, MoveMode mode)
        {
            // 보정작업
            value = value < _vs.Minimum ? _vs.Minimum : value;
            // Clamps to the bar's minimum and maximum before assigning; the value change then
            // repaints through ScrollValueChanged.
            value = value > _vs.Maximum ? _vs.Maximum : value;
            // 설정작업
            _vs.Value = value;
        }
        #endregion
        #endregion

        #region Protected Method Area
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // After base processing, message 0x7b also clears the modifier flags.
            if (m.Msg == 0x7b)
            {
                _altKey = false;
                _controlKey = false;
                _shiftKey = false;
            }
        }
        #endregion

        /// <summary>
        /// Tree 노드를 복사하여 저장하는 객체
        /// </summary>
        public class NodeMemory
        {
            /// <summary>
            /// Snapshot of one tree: _dicKeys[i] pairs with _dicVals[i] and _viewKeys[i] with
            /// _viewVals[i], so each pair of lists must change together.
            /// </summary>
            private object _groupRootValue;
            private List<TreeNode> _nodes;
            private List<string> _dicKeys;
            private List<TreeNode> _dicVals;
            private List<string> _viewKeys;
            private List<TreeNode> _viewVals;
            private List<TreeNode> _groupNodes;
            private TreeNode _selectedNode;

            /// <summary>
            /// 그룹 Root Value를 가져오거나 설정합니다.
            /// </summary>
            public object GroupRootValue
            {
                get { return _groupRootValue; }
                set { _groupRootValue = value; }
            }

            /// <summary>
            /// Tree의 Node를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public List<TreeNode> Nodes
            {
                get { return _nodes; }
                internal set { _nodes = value; }
            }

            /// <summary>
            /// Tree의 Node를 찾기 위한 만들어진 Key 값을 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public List<string> DictionaryKeys
            {
                get { return _dicKeys; }
                internal set { _dicKeys = value; }
            }

            /// <summary>
            /// Tree의 Node를 가져오기 위한 TreeNode를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public List<TreeNode> DictionaryValues
            {
                get { return _dicVals; }
                internal set { _dicVals = value; }
            }

            /// <summary>
            /// View Node를 가져오기 위한 index를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public List<string> ViewKeys
            {
                get { return _viewKeys; }
                internal set { _viewKeys = value; }
            }

            /// <summary>
            /// SmartTreeView Node를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public List<TreeNode> ViewValues
            {
                get { return _viewVals; }
                internal set { _viewVals = value; }
            }

            /// <summary>
            /// 그룹에 해당하는 Node를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public List<TreeNode> GroupNodes
            {
                get { return _groupNodes; }
                internal set { _groupNodes = value; }
            }

            /// <summary>
            /// 선택된 TreeNode를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public TreeNode SelectedNode
            {
                get { return _selectedNode; }
                internal set { _selectedNode = value; }
            }

            /// <summary>
            /// 선택된 TreeNode Index를 가져오거나 내부적으로 설정합니다.
            /// </summary>
            public int SelectedIndex
            {
                get { return _selectedIdx; }
                internal set { _selectedIdx = value; }
            }

            /// <summary>
            /// Starts at 1 and is set to -1 by Clear or by removing the selected view entry.
            /// </summary>
            private int _selectedIdx = 1;

            /// <summary>
            /// NodeMemory 컬렉션을 비웁니다.
            /// </summary>
            public void Clear()
            {
                // Each list is cleared and released only when it holds entries; empty lists are
                // kept.
                if (_nodes != null && _nodes.Count > 0)
                {
                    _nodes.Clear();
                    _nodes = null;
                }
                if (_dicKeys != null && _dicKeys.Count > 0)
                {
                    _dicKeys.Clear();
                    _dicKeys = null;
                }
                if (_dicVals != null && _dicVals.Count > 0)
                {
                    _dicVals.Clear();
                    _dicVals = null;
                }
                if (_viewKeys != null && _viewKeys.Count > 0)
                {
                    _viewKeys.Clear();
                    _viewKeys = null;
                }
                if (_viewVals != null && _viewVals.Count > 0)
                {
                    _viewVals.Clear();
                    _viewVals = null;
                }
                if (_groupNodes != null && _groupNodes.Count > 0)
                {
                    _groupNodes.Clear();
                    _groupNodes = null;
                }
                if (_selectedNode != null)
                {
                    _selectedNode = null;
                }
                // Marks the snapshot as having no selected row.
                _selectedIdx = -1;
            }

            internal void AddNodes(TreeNode[] nodes)
            {
                // The target lists must exist; NodeData.NodeCopyTo creates them before calling
                // these helpers.
                foreach (TreeNode node in nodes)
                {
                    _nodes.Add(node);
                }
            }
            internal void AddGroupNodes(TreeNode[] nodes)
            {
                foreach (TreeNode node in nodes)
                {
                    _groupNodes.Add(node);
                }
            }
            internal void AddDictionaryKeys(string[] keys)
            {
                foreach (string key in keys)
                {
                    _dicKeys.Add(key);
                }
            }
            internal void AddDicrionaryValues(TreeNode[] values)
            {
                foreach (TreeNode val in values)
                {
                    _dicVals.Add(val);
                }
            }
            internal void AddViewKeys(string[] keys)
            {
                foreach (string key in keys)
                {
                    _viewKeys.Add(key);
                }
            }

            /// <summary>
            /// TreeNode를 삭제한다.
            /// </summary>
            /// <param name="key">찾을 Key.</param>
            public void RemoveTreeNode(string key)
            {
                // Ignored for a snapshot that was never filled or whose dictionary was released by
                // Clear.
                if (_dicKeys == null) return;
                int dic_index = _dicKeys.IndexOf(key);
                if (dic_index == -1) return;
                TreeNode node = _dicVals[dic_index];
                // The node is removed from the visible lists when it is listed.
                int view_index = _viewVals.IndexOf(node);
                if (view_index != -1)
                {
                    _viewKeys.RemoveAt(view_index);
                    _viewVals.RemoveAt(view_index);
                }
                TreeNode parent = node.Parent;
                // Detaches from the parent collection, or from the root list when it has none;
                // root groups also leave the group list.
                if (node.NodeType == TreeNodeType.Item)
                {
                    if (node.HasParent)
                    {
                        parent.Nodes.Remove(node);
                    }
                    else
                    {
                        _nodes.Remove(node);
                    }
                }
                else
                {
                    if (node.HasParent)
                    {
                        parent.Nodes.Remove(node);
                    }
                    else
                    {
                        _nodes.Remove(node);
                        _groupNodes.Remove(node);
                    }
                }
                // Remaining siblings get fresh sort strings from SetSortName, and each matching
                // ViewKeys entry is rewritten from its old value to the new one before the parent
                // re-sorts.
                if (parent != null)
                {
                    foreach (TreeNode child in parent.Nodes)
                    {
                        string prev = child.IndexSortString;
                        child.SetSortName();
                        int index = this.ViewKeys.IndexOf(prev);
                        if (index != -1) this.ViewKeys[index] = child.IndexSortString;
                    }
                    parent.Sort();
                }
                // The saved selection is cleared when it pointed at the removed view position.
                if (_selectedIdx == view_index)
                {
                    _selectedIdx = -1;
                    _selectedNode = null;
                }
                // The dictionary entry goes last, after every list that referenced the node has
                // been updated.
                if (dic_index != -1)
                {
                    _dicKeys.RemoveAt(dic_index);
                    _dicVals.RemoveAt(dic_index);
                }
            }
            /// <summary>
            /// TreeNode의 Child 노드를 추가한다.
            /// </summary>
            /// <param name="node"></param>
            /// <param name="groupRow"></param>
            public void AddItemTreeNode(TreeNode node, DataRow groupRow)
            {
                // Needs a filled snapshot and a node that belongs to a SmartTreeView.
                if (_dicKeys == null) return;
                SmartTreeView view = node.TreeView;
                if (view == null) return;

                // Items already registered by row key are not added twice.
                string key1 = view.GetNodeKeyString(node.NodeType, node.RefDataRow);
                // 이미 추가되어 있으면 끝낸다.
                if (_dicKeys.Contains(key1)) return;

                string key2 = view.GetNodeKeyString(TreeNodeType.Group, groupRow);
                int index2 = _dicKeys.IndexOf(key2);
                // The item is added only when its group is in the snapshot or its row's GroupKey
                // value equals GroupRootValue; the item row must therefore have a GroupKey column.
                if (index2 == -1 && !object.Equals(this.GroupRootValue, node.RefDataRow[view.GroupKey]))
                    return;

                // A new node built from the same type, name and row is inserted, not the caller's
                // node.
                TreeNode node2 = new TreeNode(node.NodeType, node.Name, node.RefDataRow);
                index2 = _dicKeys.IndexOf(key2);
                // Under a known group the copy joins the visible list only if that group is
                // expanded.
                if (index2 != -1)
                {
                    TreeNode currNode = _dicVals[index2];
                    currNode.Nodes.Add(node2);
                    node2.SetSortName();
                    if (currNode.IsExpanded)
                    {
                        _viewKeys.Add(node2.IndexSortString);
                        _viewVals.Add(node2);
                    }
                }
                else
                {
                    // At the root the copy is always listed and is attached to the view directly.
                    _nodes.Add(node2);
                    node2.TreeView = view; 
                    node2.SetSortName();
                    _viewKeys.Add(node2.IndexSortString);
                    _viewVals.Add(node2);
                }

                // Registered under the item's key so later calls detect it.
                _dicKeys.Add(key1);
                _dicVals.Add(node2);
            }
        }

        /// <summary>
        /// TreeNode Data를 조정합니다.
        /// </summary>
        private class NodeData
        {
            /// <summary>
            /// The tree is held in _nodes, every node is keyed in _nodeDic by GetDictionaryKey, and
            /// _viewNode lists the visible subset.
            /// </summary>
            private SmartTreeView _owner;
            private DataTable _dtGroup;
            private DataTable _dtItem;
            private TreeNodeCollection _nodes;
            private ViewNodeData _viewNode;
            private Dictionary<string, TreeNode> _nodeDic;
            private Dictionary<string, TreeNode> _checkedNodes;
            private List<TreeNode> _selectedNodes;
            private List<TreeNode> _memSelectedNodes;
            private List<int> _memSelectedIndexs;
            private List<TreeNode> _groupNodes;
            private Type _groupKeyType;
            private Type _itemKeyType;
            /// <summary>
            /// True until the first DataBind and again after Clear; it decides full versus
            /// incremental loading in Add, GroupAdd and CurrentRowState.
            /// </summary>
            private bool _isFirst = true;
            /// <summary>
            /// Primary-key column names captured by SetData; GetDictionaryKey needs them to build
            /// keys.
            /// </summary>
            private string[] _groupKeys;
            private string[] _itemKeys;
            private TreeNode _selectedNode;
            private TreeNode _preSelectedNode;

            public TreeNodeCollection Nodes => _nodes;

            public int Count => _viewNode.Count;

            public int SelectedIndex
            {
                get
                {
                    // A live selected node reports its current visible position, which is -1 when
                    // it is hidden.
                    int selectedIndex = -1;
                    TreeNode lastNode = _selectedNode;
                    if (lastNode != null && lastNode.RefDataRow != null && lastNode.RefDataRow.RowState != DataRowState.Deleted && lastNode.RefDataRow.RowState != DataRowState.Detached)
                    {
                        selectedIndex = _viewNode.GetDataIndex(lastNode);
                    }
                    else
                    {
                        // When the node is gone or its row was deleted or detached, the remembered
                        // index is used instead, which ViewNodeData moves to a neighbour once its
                        // key leaves the list.
                        selectedIndex = _viewNode.LastSelectedIndex;
                    }
                    return selectedIndex;
                }
                set
                {
                    // A non-negative value selects the node at that view position; a negative
                    // value clears the selection; SelectedIndexChanged is raised either way.
                    if (value >= 0)
                    {
                        this.SelectedNode = this.GetViewNode(value);
                        _viewNode.LastSelectedIndex = value;
                    }
                    else
                    {
                        this.SelectedNode = null;
                        _viewNode.LastSelectedIndex = -1;
                    }
                    _owner.OnSelectedIndexChanged(EventArgs.Empty);
                }
            }

            public List<int> SelectedIndexs
            {
                get
                {
                    List<int> indexList = new List<int>();

                    // In multi-select mode the list holds the view positions of selected nodes
                    // whose rows are live and which are listed, in SelectedNodes order rather than
                    // view order.
                    if (_owner.MultiSelect)
                    {
                        int index = -1;
                        foreach (TreeNode node in SelectedNodes)
                        {
                            if (node != null && node.RefDataRow != null && node.RefDataRow.RowState != DataRowState.Deleted && node.RefDataRow.RowState != DataRowState.Detached)
                            {
                                index = _viewNode.GetDataIndex(node);
                                if (index != -1)
                                {
                                    indexList.Add(index);
                                }
                            }
                        }
                    }
                    else
                    {
                        // In single-select mode the list holds zero or one index.
                        int index = this.SelectedIndex;
                        if (index != -1)
                        {
                            indexList.Add(index);
                        }
                    }
                    return indexList;
                }
            }
            /// <summary>
            /// SaveSelectedNodes()에서 저장된 SelecteIndexs를 가져온다.
            /// </summary>
            public List<int> MemorySelectedIndexs
            {
                get
                {
                    // Built lazily from the current selection on first read.
                    if (_memSelectedIndexs == null) SaveSelectedNodes();
                    return _memSelectedIndexs;
                }
            }
            public int PreSelectedIndex
            {
                get
                {
                    // Same resolution as SelectedIndex but for the hovered node.
                    int preSelectedIndex = -1;
                    TreeNode lastNode = _preSelectedNode;
                    if (lastNode != null && lastNode.RefDataRow != null && lastNode.RefDataRow.RowState != DataRowState.Deleted && lastNode.RefDataRow.RowState != DataRowState.Detached)
                    {
                        preSelectedIndex = _viewNode.GetDataIndex(lastNode);
                    }
                    else
                    {
                        preSelectedIndex = _viewNode.PreLastSelectedIndex;
                    }
                    return preSelectedIndex;
                }
                set
                {
                    // The event fires only when the hovered node changes, not on every mouse move.
                    if (value >= 0)
                    {
                        TreeNode node = this.GetViewNode(value);
                        if (this.PreSelectedNode != node)
                        {
                            this.PreSelectedNode = node;
                            _viewNode.PreLastSelectedIndex = value;
                            _owner.OnPreSelectedIndexChanged(EventArgs.Empty);
                        }
                    }
                    else if (this.PreSelectedNode != null)
                    {
                        this.PreSelectedNode = null;
                        _viewNode.PreLastSelectedIndex = -1;
                        _owner.OnPreSelectedIndexChanged(EventArgs.Empty);
                    }
                }
            }

            public TreeNode SelectedNode
            {
                get { return _selectedNode; }
                private set { _selectedNode = value; }
            }

            public List<TreeNode> SelectedNodes
            {
                get
                {
                    // Created on first use, so callers always receive a list.
                    if (_selectedNodes == null)
                        _selectedNodes = new List<TreeNode>();
                    return _selectedNodes;
                }
            }

            public TreeNode PreSelectedNode
            {
                get { return _preSelectedNode; }
                private set { _preSelectedNode = value; }
            }

            public bool IsFirst
            {
                get { return _isFirst; }
                private set { _isFirst = value; }
            }

            /// <summary>
            /// CurrentRows / Added 상태를 리턴.
            /// </summary>
            /// <remarks>
            /// CurrentRows는 Add, Update
            /// Added는 Add상태만
            /// </remarks>
            private DataViewRowState CurrentRowState
            {
                // Reports all current rows during the first bind and only newly added rows
                // afterwards.
                get
                {
                    DataViewRowState currentRowState;
                    if (IsFirst)
                    {
                        currentRowState = DataViewRowState.CurrentRows;
                    }
                    else
                    {
                        currentRowState = DataViewRowState.Added;
                    }
                    return currentRowState;
                }
            }

            /// <summary>
            /// These read the owner's properties at call time, so changes made on the control apply
            /// to the next bind or query.
            /// </summary>
            private string GroupKey => _owner.GroupKey;

            private string GroupReferenceKey => _owner.GroupReferenceKey;

            private string GroupSortOrder => _owner.GroupSortOrders.ToString();

            private string GroupValueMember => _owner.GroupValueMember;

            private TreeNodeTextFormat GroupDisplayMembers => _owner.GroupDisplayMembers;

            private object GroupTopValue => _owner.GroupTopValue;

            private object GroupRootValue => _owner.GroupRootValue;

            private string GroupFilter => _owner.GroupFilter;

            private string ItemKey => _owner.ItemKey;

            private string ItemReferenceKey => _owner.ItemReferenceKey;

            private string ItemSortOrder => _owner.ItemSortOrders.ToString();

            private string ItemValueMember => _owner.ItemValueMember;

            private TreeNodeTextFormat ItemDisplayMembers => _owner.ItemDisplayMembers;

            private string[] ItemGroupKey => _owner.ItemGroupKey;

            private string ItemFilter => _owner.ItemFilter;

            private string Separator => _owner.Separator;

            private bool IsFullMode => _owner.IsFullMode;

            /// <summary>
            /// When true, Add inserts the root-level item pass before the groups and adds each top
            /// group's items before its child groups.
            /// </summary>
            private bool ItemFirst { get; set; }
            public NodeData(SmartTreeView owner)
            {
                _owner = owner;
                // The capacities are starting sizes only; the collections grow as needed.
                _nodes = new TreeNodeCollection(_owner);
                _nodeDic = new Dictionary<string, TreeNode>(512);
                _groupNodes = new List<TreeNode>(128);
                _viewNode = new ViewNodeData(this);
                // Both visible-list notifications go to the owner's DataChangeApply, which updates
                // the scroll bar and repaints.
                _viewNode.ListChanged += _dtViewNode_ListChanged;
                _viewNode.DataChanged += new EventHandler(_viewNode_DataChanged);
                ItemFirst = true;
            }

            /// <summary>
            /// 선택된 Node 컬렉션을 저장한다.
            /// </summary>
            public void SaveSelectedNodes()
            {
                // Copies the live selection into the saved list, then saves its view positions.
                if (_memSelectedNodes == null) _memSelectedNodes = new List<TreeNode>();
                if (_memSelectedNodes != null) _memSelectedNodes.Clear();
                _memSelectedNodes.AddRange(this.SelectedNodes.ToArray());
                SaveSelectedIndexs();
            }

            /// <summary>
            /// 선택된 Node의 인덱스 컬렉션을 저장한다.
            /// </summary>
            public void SaveSelectedIndexs()
            {
                // The previous list is emptied before being replaced, so a caller still holding it
                // sees it empty; painting works on a copy for that reason.
                if (_memSelectedIndexs != null) _memSelectedIndexs.Clear();
                _memSelectedIndexs = this.SelectedIndexs;
            }
            private void DictionaryNodeAdd(TreeNode node)
            {
                // Only the first node for a key is registered and announced through NodeAdded;
                // later nodes with the same key are ignored here.
                string key = string.Empty;
                bool isHas = GetDictionaryNodeContains(node, ref key);
                if (!isHas)
                {
                    _nodeDic.Add(key, node);
                    _owner.OnNodeAdded(node);
                }
            }

            private bool GetDictionaryNodeContains(TreeNode node, ref string key)
            {
                key = GetDictionaryKey(node.NodeType, node.RefDataRow);
                return _nodeDic.ContainsKey(key);
            }

            internal string GetDictionaryKey(TreeNodeType nodeType, DataRow row)
            {
                // A null row yields an empty key.
                if (row == null) return string.Empty;

                // The table passed to SetData must have a primary key, since an unset key list
                // fails at keys.Length.
                string[] keys = (nodeType == TreeNodeType.Group ? _groupKeys : _itemKeys);
                string[] values = new string[keys.Length + 1];

                string returnValue;
                int idx = 0;
                // The key is the numeric node type followed by each primary-key value, so a group
                // and an item with equal key values still get different keys.
                values[idx++] = ((int)nodeType).ToString();
                try
                {
                    foreach (string key in keys)
                    {
                        values[idx++] = row[key].ToString();
                    }
                }
                catch (Exception) { }

                returnValue = String.Join(",", values);
                return returnValue;
            }


            public string GetDictionaryRefKey(TreeNodeType nodeType, DataRow row)
            {
                // For groups the single GroupReferenceKey value replaces the primary-key values,
                // so the result matches the parent's key when the group primary key is exactly
                // GroupKey: a row referencing 3 yields the same text as the group whose key is 3.
                string[] keys = (nodeType == TreeNodeType.Group ? new string[] { this.GroupReferenceKey } : _itemKeys);
                string[] values = new string[keys.Length + 1];

                string returnValue;

                int idx = 0;
                values[idx++] = ((int)nodeType).ToString();
                foreach (string key in keys)
                {
                    // Unlike GetDictionaryKey, an absent column here throws to the caller.
                    values[idx++] = row[key].ToString();
                }

                returnValue = String.Join(",", values);
                return returnValue;
            }

            private void GroupNodeAdd(TreeNode node)
            {
                // Each group is tracked for ExpandAll and CollapseAll and subscribed so any change
                // to its IsExpanded updates the visible list.
                if (node.NodeType == TreeNodeType.Group)
                {
                    _groupNodes.Add(node);
                    node.ExpandedChanged += NodeExpandedChanged;
                }
            }

            /// <summary>
            /// Group DataTable, Item DataTable 설정
            /// </summary>
            /// <param name="group">SmartTreeView의 GroupKey를 Primary key 값으로 구성된 DataTable</param>
            /// <param name="item">SmartTreeView의 GroupItem을 Primary key 값으로 구성된 DataTable</param>
            public void SetData(object group, object item)
            {
                // Group data is set first, then item data.
                SetGroupData(group);
                SetItemData(item);
            }

            public void SetGroupData(object data)
            {
                // A value that is not a DataTable leaves the table null and keeps the previously
                // captured key columns.
                _dtGroup = data as DataTable;
                if (_dtGroup == null) return;
                // Captures the primary-key column names in key order for dictionary keys.
                if (_dtGroup.PrimaryKey != null && _dtGroup.PrimaryKey.Length > 0)
                {
                    _groupKeys = new string[_dtGroup.PrimaryKey.Length];
                    int i = 0;
                    foreach (DataColumn col in _dtGroup.PrimaryKey)
                    {
                        _groupKeys[i++] = col.ColumnName;
                    }
                }
                // Records the GroupKey column type when the table has that column.
                if (_dtGroup.Columns.Contains(this.GroupKey))
                    _groupKeyType = _dtGroup.Columns[this.GroupKey].DataType;
            }

            public void SetItemData(object data)
            {
                _dtItem = data as DataTable;
                if (_dtItem == null) return;
                if (_dtItem.PrimaryKey != null && _dtItem.PrimaryKey.Length > 0)
                {
                    _itemKeys = new string[_dtItem.PrimaryKey.Length];
                    int i = 0;
                    foreach (DataColumn col in _dtItem.PrimaryKey)
                    {
                        _itemKeys[i++] = col.ColumnName;
                    }
                }
                // Records the ItemKey column type when the table has that column.
                if (_dtItem.Columns.Contains(this.ItemKey))
                    _itemKeyType = _dtItem.Columns[this.ItemKey].DataType;
            }

            /// <summary>
            /// Treeview에 생성되어 있는 노드을 날린다.
            /// </summary>
            public void Clear()
            {
                // Nodes are disposed through the dictionary, which covers every registered group
                // and item.
                foreach (TreeNode node in _nodeDic.Values)
                {
                    node.Dispose();
                }
                _nodes.Clear();
                _viewNode.Clear();
                _nodeDic.Clear();
                if (_checkedNodes != null) _checkedNodes.Clear();
                if (_selectedNodes != null) _selectedNodes.Clear();
                _groupNodes.Clear();
                _selectedNode = null;
                // The next DataBind loads as a first bind.
                IsFirst = true;
            }

            public void DataBind()
            {
                // ListChanged notifications are suppressed while nodes are added; EndChange then
                // raises one DataChanged that updates the scroll bar and repaints.
                _viewNode.BeginChange();
                Add();
                // Seeds the visible list from the root nodes and the descendants of expanded
                // groups.
                InitViewNodeCount();
                _viewNode.EndChange();
                // Later binds load incrementally, adding only rows not yet in the dictionary.
                IsFirst = false;
            }

            /// <summary>
            /// Group Node에 표시되는 도우미 함수
            /// </summary>
            /// <param name="row"></param>
            /// <returns></returns>
            private string CreateGroupNodeName(DataRow row)
            {
                TreeNodeTextFormat format = this.GroupDisplayMembers;
                // Returns a fixed message string instead of throwing for a detached row or an
                // unusable format, so the problem shows as node text.
                if (row == null || row.RowState == DataRowState.Detached) return "SmartTreeView.ItemDisplayMembers.Row is Detached";
                if (format == null) return "SmartTreeView.GroupDisplayMembers is Null";
                if (format.Count == 0) return "SmartTreeView.GroupDisplayMembers.Fields Count is Zero";

                object[] vals = new object[format.Count];
                int i = 0;
                foreach (string key in format.Fields)
                {
                    vals[i++] = row[key];
                }
                // Each field value fills its placeholder: Format "{1}({0})" with fields Code and
                // Name on a row A, Sales gives "Sales(A)".
                string returnValue = String.Format(format.Format, vals);
                return returnValue;
            }

            /// <summary>
            /// Item Node에 표시되는 도우미 함수
            /// </summary>
            /// <param name="row"></param>
            /// <returns></returns>
            internal string CreateItemNodeName(DataRow row)
            {
                TreeNodeTextFormat format = this.ItemDisplayMembers;
                // Same guards and formatting as CreateGroupNodeName, applied to
                // ItemDisplayMembers.
                if (row == null || row.RowState == DataRowState.Detached) return "SmartTreeView.ItemDisplayMembers.Row is Detached";
                if (format == null) return "SmartTreeView.ItemDisplayMembers is Null";
                if (format.Count == 0) return "SmartTreeView.ItemDisplayMembers.Fields Count is Zero";

                object[] vals = new object[format.Count];
                int i = 0;
                foreach (string key in format.Fields)
                {
                    vals[i++] = row[key];
                }
                string returnValue = String.Format(format.Format, vals);
                return returnValue;
            }

            /// <summary>
            /// Row에 해당하는 Group Node를 숨긴다.
            /// </summary>
            /// <param name="row"></param>
            internal void GroupRemove(DataRow row)
            {
                // The node is found by the row's group key and removed from the dictionary first,
                // then from the group list, visible list and tree before disposal.
                string key = GetDictionaryKey(TreeNodeType.Group, row);
                TreeNode node = null;
                if (_nodeDic.TryGetValue(key, out node))
                {
                    if (node == null) return;
                    _nodeDic.Remove(key);
                    _groupNodes.Remove(node);
                    _viewNode.Remove(node);
                    InternalRemoveNode(node);
                    node.Dispose();
                }
            }

            /// <summary>
            /// Row에 해당하는 Item Node를 숨긴다.
            /// </summary>
            /// <param name="row"></param>
            internal void ItemRemove(DataRow row)
            {
                // An unregistered row leaves everything unchanged.
                string key = GetDictionaryKey(TreeNodeType.Item, row);
                TreeNode node = null;
                if (_nodeDic.TryGetValue(key, out node))
                {
                    _nodeDic.Remove(key);
                    _viewNode.Remove(node);
                    InternalRemoveNode(node);
                }
            }

            private void InternalRemoveNode(TreeNode node)
            {
                // Detaches from the parent's children, or from the control's root collection for a
                // root node.
                if (node.HasParent)
                {
                    node.Parent.Nodes.Remove(node);
                }
                else
                {
                    if (node != null && node.TreeView != null && node.TreeView.Nodes != null)
                        node.TreeView.Nodes.Remove(node);
                }
            }

            /// <summary>
            /// Root 그룹의 DataSet의 Row를 뽑아 Group TreeNode을 추가한 후 아이템 TreeNode를 추가한다.
            /// </summary>
            private void Add()
            {
                // Nothing loads until GroupTopValue is set.
                if (GroupTopValue == null) return;
                TreeNode currNode = null;
                TreeNode node = null;
                // Binding over a tree that already has nodes is treated as incremental.
                if (IsFirst && _nodes.Count > 0) IsFirst = false;
                // Selects the top group rows whose reference equals GroupTopValue, in
                // GroupSortOrders order, optionally filtered by GroupFilter.
                DataRow[] rows = _dtGroup.Select(GetGroupQueryString(this.GroupReferenceKey, this.GroupTopValue), GroupSortOrder);
                // Root-level items are added before the groups unless full mode or index sort is
                // on; with index sort they are added after the groups instead.
                if (this.ItemFirst && !this.IsFullMode && !_owner.UseIndexSort) ItemAdd(null);
                foreach (DataRow row in rows)
                {
                    // Deleted and detached rows are skipped.
                    if (!ValidateCheckDataRow(row)) continue;

                    string nodeName = CreateGroupNodeName(row);
                    node = new TreeNode(TreeNodeType.Group, nodeName, row);
                    string key = String.Empty;
                    // Top groups whose key is already registered are skipped, so a repeated bind
                    // adds only new groups at this level.
                    if (!GetDictionaryNodeContains(node, ref key))
                    {
                        // !IsFirst : Root 그룹의 GroupKey 값과 GroupTopValue가 동일하면 Root 그룹에 소속되는 Row를 바로 추가하고
                        // 다르면 Top의 Root 그룹 Row를 Find해 추가한다.
                        // IsFirst : 항상 Root 그룹 바로 밑부터 Data를 넣는다.
                        if (IsFirst || Object.Equals(this.GroupRootValue, this.GroupTopValue))
                        {
                            Nodes.Add(node);
                        }
                        else
                        {
                            string parentKey = GetDictionaryRefKey(TreeNodeType.Group, row);
                            if (_nodeDic.ContainsKey(parentKey))
                            {
                                currNode = _nodeDic[parentKey];
                                currNode.Nodes.Add(node);
                            }
                        }
                        // Registration and group tracking follow regardless of whether a parent
                        // was found.
                        DictionaryNodeAdd(node);
                        GroupNodeAdd(node);
                        // ItemFirst decides whether a group's items come before or after its child
                        // groups in the child collection.
                        if (ItemFirst)
                        {
                            ItemAdd(node);
                            GroupAdd(node, row[this.GroupKey]);
                        }
                        else
                        {
                            GroupAdd(node, row[this.GroupKey]);
                            ItemAdd(node);
                        }
                    }
                }
                if (!this.IsFullMode && _owner.UseIndexSort) ItemAdd(null);
            }

            private void GroupAdd(TreeNode node, object keyValue)
            {
                DataRow[] rows;
                TreeNode groupNode = null;

                // Child groups are rows whose GroupReferenceKey equals the parent's GroupKey
                // value.
                string queryKey = GetGroupQueryString(this.GroupReferenceKey, keyValue);
                rows = _dtGroup.Select(queryKey, GroupSortOrder);
                foreach (DataRow row in rows)
                {
                    if (!ValidateCheckDataRow(row)) continue;

                    string nodeName = this.CreateGroupNodeName(row);
                    groupNode = new TreeNode(TreeNodeType.Group, nodeName, row);

                    // Rows in the Added state skip the duplicate check here; other rows already
                    // registered are skipped.
                    if (groupNode.RefDataRow.RowState != DataRowState.Added)
                    {
                        string key = String.Empty;
                        if (GetDictionaryNodeContains(groupNode, ref key))
                            continue;
                    }
                    node.Nodes.Add(groupNode);

                    DictionaryNodeAdd(groupNode);
                    GroupNodeAdd(groupNode);
                    // IsFullMode가 true가 아닌 경우에는 항목(아이템)이 보여질시 Root 그룹에 한해서만 표시한다.
                    // 나머지 그룹 레벨에 대해서는 처리하지 않는다.
                    // 그리고 IsFullMode가 true이거나 IsFirst가 true인 경우에만 Item을 검색한다. 
                    // 동시에 Group 하위에 Group이 있으면 재귀 호출시켜 가져온다.
                    if (IsFullMode || IsFirst) ItemAdd(groupNode);
                    GroupAdd(groupNode, row[this.GroupKey]);
                }
            }
            /// <summary>
            /// 아이템을 Item DataTable에서 최상위 Group Key 를 기준으로 찾아 추가한다.
            /// </summary>
            private void ItemAdd(TreeNode node)
            {
                // Without an item table no items are loaded.
                if (_dtItem == null) return;
                DataRow[] rows;
                TreeNodeCollection parent = null;
                TreeNode itemNode = null;
                string queryKey;
                // Item 쿼리문 작성
                if (node != null)
                {
                    // Items of a group are rows whose first ItemGroupKey column equals the group's
                    // GroupKey value.
                    queryKey = GetItemQueryString(this.ItemGroupKey[0], node.RefDataRow[this.GroupKey]);
                }
                else
                {
                    // The root-level pass matches items against GroupTopValue instead.
                    queryKey = GetItemQueryString(this.ItemGroupKey[0], GroupTopValue);
                }
                rows = _dtItem.Select(queryKey, this.ItemSortOrder);
                foreach (DataRow row in rows)
                {
                    if (!ValidateCheckDataRow(row)) continue;
                    // NodeName 작성
                    string nodeName = this.CreateItemNodeName(row);
                    itemNode = new TreeNode(TreeNodeType.Item, nodeName, row);
                    // Node 그룹에 추가하려는 Item을 검색 후 소속
                    if (node == null)
                    {
                        parent = null;
                        string key = GetDictionaryKey(TreeNodeType.Group, row);
                        if (_nodeDic.ContainsKey(key))
                        {
                            parent = _nodeDic[key].Nodes;
                        }
                        else if (object.Equals(this.GroupRootValue, row[this.GroupKey]))
                        {
                            parent = Nodes;
                        }
                    }
                    else
                    {
                        parent = node.Nodes;
                    }

                    if (parent != null)
                    {
                        // Added rows are attached without a duplicate check; other rows are
                        // attached only when their key is not yet registered.
                        if (itemNode.RefDataRow.RowState == DataRowState.Added)
                        {
                            parent.Add(itemNode);
                        }
                        else
                        {
                            string key = string.Empty;
                            if (!GetDictionaryNodeContains(itemNode, ref key))
                                parent.Add(itemNode);
                        }
                    }
                    // The item is registered in the dictionary whether or not it was attached.
                    DictionaryNodeAdd(itemNode);
                }
            }

            public void CustomItemAdd(DataRow groupRow, DataRow row)
            {
                // Nothing happens when the item already exists or its group is not registered.
                string key = GetDictionaryKey(TreeNodeType.Item, row);
                string parentKey = string.Empty;
                if (_nodeDic.ContainsKey(key))
                {
                    return;
                }
                else
                {
                    parentKey = GetDictionaryKey(TreeNodeType.Group, groupRow);
                    if (_nodeDic.ContainsKey(parentKey))
                    {
                        string name = this.CreateItemNodeName(row);
                        TreeNode itemNode = new TreeNode(TreeNodeType.Item, name, row);
                        TreeNode parentNode = _nodeDic[parentKey];
                        parentNode.Nodes.Add(itemNode);
                        DictionaryNodeAdd(itemNode);
                    }
                }
            }
            private bool ValidateCheckDataRow(DataRow row)
            {
                // Rejects null rows and rows that have been deleted or detached.
                if (row == null) return false;
                // 이미 Remove된 DataRow는 걸러낸다.
                if ((row.RowState & DataRowState.Detached) == DataRowState.Detached ||
                    (row.RowState & DataRowState.Deleted) == DataRowState.Deleted)
                    return false;
                return true;
            }
            private void InitViewNodeCount()
            {
                // Adds each root node to the visible list and, for expanded groups, their listed
                // descendants.
                foreach (TreeNode node in _nodes)
                {
                    _viewNode.Expand(node, false);
                }
            }

            public void ViewNodeReSort()
            {
                _viewNode.ReSort();
            }

            public void ViewNodeRefresh(TreeNode node)
            {
                _viewNode.Refresh(node);
            }

            /// <summary>
            /// 검색 Key Query 스트링 생성
            /// </summary>
            /// <param name="field">탐색 컬럼</param>
            /// <param name="value">탐색 컬럼 Value</param>
            /// <returns></returns>
            private string GetGroupQueryString(string field, object value)
            {
                // String values are quoted with embedded quotes doubled, and a non-empty filter is
                // ANDed: field Ref, value O'Neil, filter Use=1 gives "(Ref='O''Neil') AND
                // (Use=1)".
                string queryString;
                if (value is string)
                {
                    queryString = "(" + field + "='" + ((string)value).Replace("'", "''") + (GroupFilter.Length == 0 ? "')" : "') AND (") + GroupFilter + (GroupFilter.Length == 0 ? "" : ")");
                }
                else
                {
                    // Other values are written unquoted with ToString, so 5 gives "(Ref=5)"; a
                    // null value throws here.
                    queryString = "(" + field + "=" + value.ToString() + (GroupFilter.Length == 0 ? ")" : ") AND (") + GroupFilter + (GroupFilter.Length == 0 ? "" : ")");
                }
                return queryString;
            }
            private string GetItemQueryString(string field, object value)
            {
                string queryString;
                if (value is string)
                {
                    // Same construction as the group query with ItemFilter.
                    queryString = "(" + field + "='" + ((string)value).Replace("'", "''") + (ItemFilter.Length == 0 ? "')" : "') AND (") + ItemFilter + (ItemFilter.Length == 0 ? "" : ")");
                }
                else
                {
                    queryString = "(" + field + "=" + value.ToString() + (ItemFilter.Length == 0 ? ")" : ") AND (") + ItemFilter + (ItemFilter.Length == 0 ? "" : ")");
                }
                return queryString;
            }
            /// <summary>
            /// Index에 있는 TreeNode를 가져옵니다.
            /// </summary>
            /// <param name="index">찾을 Row의 Index 배열</param>
            /// <example> 값이 {1, 0, 3}인 경우
            /// 1번째 Root 그룹의 0번째 그룹의 3번째 노드
            /// </example>
            public TreeNode GetNode(short[] index)
            {
                TreeNode node = null;
                // A null path is treated as length zero and returns null.
                int lenght = (index != null ? index.Length : 0);
                try
                {
                    TreeNodeCollection nodes = this.Nodes;
                    for (int i = 0; i < lenght; i++)
                    {
                        if (nodes.Count > 0)
                        {
                            // Each element picks a child at that position and descends into its
                            // children for the next element.
                            node = nodes[index[i]];
                            if (i < lenght && node != null)
                            {
                                nodes = node.Nodes;
                            }
                        }
                        else
                        {
                            // A level without children yields null, and the remaining elements
                            // keep looking at that empty collection.
                            node = null;
                        }
                    }
                }
                catch (Exception) { }
                return node;
            }

            /// <summary>
            /// Index에 있는 TreeNode를 가져옵니다.
            /// </summary>
            /// <param name="index">찾을 Row의 Index 배열</param>
            /// <example> 값이 "1.0.3"인 경우
            /// 1번째 Root 그룹의 0번째 그룹의 3번째 노드
            /// </example>
            public TreeNode GetNode(string index)
            {
                // Splits a dotted path such as "1.0.3" into shorts and walks it with the array
                // overload.
                string[] ss = index.Split(".".ToCharArray());
                short[] shortIndex = new short[ss.Length];
                int i = 0;

                foreach (string s in ss)
                {
                    shortIndex[i++] = short.Parse(s);
                }
                return this.GetNode(shortIndex);
            }
            internal TreeNode GetNodeFromKey(TreeNodeType type, DataRow row)
            {
                // Returns null for a null row or a key that is not registered.
                if (row == null) return null;
                TreeNode returnNode = null;
                string key = GetDictionaryKey(type, row);
                if (_nodeDic.ContainsKey(key))
                {
                    returnNode = _nodeDic[key];
                }
                return returnNode;
            }

            public TreeNode GetViewNode(int index)
            {
                TreeNode returnNode = null;

                // Positions past the end return null; negative positions come back from
                // GetTreeNodeIndex as null.
                if (_viewNode.Count <= index) return null;

                // The visible list yields the node's path string, which is then walked from the
                // root.
                string viewindex = _viewNode.GetTreeNodeIndex(index);

                if (string.IsNullOrEmpty(viewindex)) return null;
                returnNode = GetNode(viewindex);
                return returnNode;
            }
            public int GetDataIndex(TreeNode node)
            {
                return _viewNode.GetDataIndex(node);
            }
            /// <summary>
            /// 트리의 루트 그룹 TreeNode를 모두 펼칩니다.
            /// </summary>
            public void ExpandAll()
            {
                // Each IsExpanded change runs NodeExpandedChanged, whose own EndChange raises
                // DataChanged, and the closing EndChange here raises it once more.
                _viewNode.BeginChange();
                foreach (TreeNode node in _groupNodes)
                {
                    node.IsExpanded = true;
                }
                _viewNode.EndChange();
            }

            /// <summary>
            /// 트리의 루트 그룹 TreeNode를 모두 접습니다.
            /// </summary>
            public void CollapseAll()
            {
                _viewNode.BeginChange();
                foreach (TreeNode node in _groupNodes)
                {
                    node.IsExpanded = false;
                }
                _viewNode.EndChange();
            }

            private void NodeExpandedChanged(object sender, EventArgs e)
            {
                // Only TreeNode senders are handled.
                if (sender is TreeNode)
                {
                    _viewNode.BeginChange();
                    TreeNode node = sender as TreeNode;
                    if (node.IsExpanded)
                    {
                        // Expanding raises NodeExpanding, adds the node's listed descendants
                        // without re-adding the node, then raises NodeExpanded.
                        OnNodeExpanding(node);
                        _viewNode.Expand(node, true);
                        OnNodeExpanded(node);
                    }
                    else
                    {
                        // Collapsing raises NodeCollapsing, removes the listed descendants, then
                        // raises NodeCollapsed.
                        OnNodeCollapsing(node);
                        _viewNode.Collapse(node);
                        OnNodeCollapsed(node);
                    }
                    _viewNode.EndChange();
                    // View positions below the changed group shift, so the saved selection indexes
                    // are rebuilt.
                    SaveSelectedIndexs();
                }
            }

            private void _dtViewNode_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
            {
                // Both visible-list events go to DataChangeApply on the owner.
                _owner.DataChangeApply(sender, EventArgs.Empty);
            }
            private void _viewNode_DataChanged(object sender, EventArgs e)
            {
                _owner.DataChangeApply(sender, EventArgs.Empty);
            }

            private void OnNodeExpanding(TreeNode node)
            {
                _owner.OnNodeExpanding(node);
            }
            private void OnNodeExpanded(TreeNode node)
            {
                _owner.OnNodeExpanded(node);
            }
            private void OnNodeCollapsing(TreeNode node)
            {
                _owner.OnNodeCollapsing(node);
            }
            private void OnNodeCollapsed(TreeNode node)
            {
                _owner.OnNodeCollapsed(node);
            }

            public void NodeCopyTo(NodeMemory memory)
            {
                // A null argument is replaced by a local instance.
                if (memory == null) memory = new NodeMemory();
                memory.GroupRootValue = _owner.GroupRootValue;
                // The snapshot lists are created before the Add helpers run, because those helpers
                // append to them.
                memory.Nodes = new List<TreeNode>(_nodes.Count);
                memory.GroupNodes = new List<TreeNode>(_groupNodes.Count);
                memory.DictionaryKeys = new List<string>(_nodeDic.Count);
                memory.DictionaryValues = new List<TreeNode>(_nodeDic.Count);
                TreeNode[] nodes = new TreeNode[_nodes.Count];
                TreeNode[] grpNodes = new TreeNode[_groupNodes.Count];
                string[] dicKeys = new string[_nodeDic.Count];
                TreeNode[] dicVals = new TreeNode[_nodeDic.Count];
                _nodes.CopyTo(nodes);
                _groupNodes.CopyTo(grpNodes);
                // Dictionary keys and values are copied in the same enumeration order, keeping the
                // pairs aligned by index.
                _nodeDic.Keys.CopyTo(dicKeys, 0);
                _nodeDic.Values.CopyTo(dicVals, 0);

                memory.AddNodes(nodes);
                memory.AddGroupNodes(grpNodes);
                memory.AddDictionaryKeys(dicKeys);
                memory.AddDicrionaryValues(dicVals);
                // Copies the visible list, then the current selection.
                _viewNode.NodeCopyTo(memory);
                memory.SelectedNode = this.SelectedNode;
                memory.SelectedIndex = this.SelectedIndex;
            }

            public void NodeAddRange(NodeMemory memory)
            {
                // The snapshot's node and group lists must be non-null.
                _nodes.AddRange(memory.Nodes.ToArray());
                _groupNodes.AddRange(memory.GroupNodes);
                if (memory.DictionaryKeys != null && memory.DictionaryKeys.Count > 0)
                {
                    for (int i = memory.DictionaryKeys.Count, idx = 0; idx < i; idx++)
                    {
                        // Dictionary.Add throws on a key that is already registered, so the
                        // snapshot's keys must not already be present, for example after Clear.
                        _nodeDic.Add(memory.DictionaryKeys[idx], memory.DictionaryValues[idx]);
                    }
                }
                _viewNode.NodeAddRange(memory);
                // The node is restored first; assigning the index then selects the node at that
                // view position and raises SelectedIndexChanged.
                this.SelectedNode = memory.SelectedNode;
                this.SelectedIndex = memory.SelectedIndex;
            }
            #region ViewNodeData class
            /// <summary>
            /// SmartTreeView에 사용되는 ViewNode를 관리하는 객체.
            /// </summary>
            /// <remarks>ListChanged 이벤트 처리 클래스.</remarks>
            private class ViewNodeData
            {
                #region NodeChanged Event 관련 
                /// <summary>
                /// ListChanged is forwarded only outside a BeginChange/EndChange bracket;
                /// DataChanged is raised by every EndChange.
                /// </summary>
                public event ListChangedEventHandler ListChanged;
                public event EventHandler DataChanged;
                #endregion

                /// <summary>
                /// Maps each visible node's sort key to its dictionary key; position in this sorted
                /// list is the view index, and AddSortNode keeps only the first entry for a sort
                /// key.
                /// </summary>
                private SortedList<string, string> _sortNodes;

                /// <summary>
                /// 보이는 노드 개수를 리턴
                /// </summary>
                /// <returns>보이는 노드 개수</returns>
                public int Count => _sortNodes.Count;

                #region CustomSortKey
                /// <summary>
                /// Read through NodeData from the owning control on each call.
                /// </summary>
                private bool UseOrderByName => _owner._owner.UseOrderByName;
                #endregion
                #region Constructor Method Area 

                private SmartTreeView.NodeData _owner;
                /// <summary>
                /// 클래스 생성
                /// </summary>
                /// <param name="owner"></param>
                public ViewNodeData(
                    SmartTreeView.NodeData owner)
                {
                    _owner = owner;
                    // Starting capacity only.
                    _sortNodes = new SortedList<string, string>(1024);
                }
                #endregion

                private string GetDictionaryKey(TreeNode node)
                {
                    string dicKey = null;
                    // Same key NodeData uses in its dictionary, so values here can be resolved
                    // through _nodeDic.
                    dicKey = _owner.GetDictionaryKey(node.NodeType, node.RefDataRow);
                    return dicKey;
                }
                private bool ContainsTreeNode(TreeNode node, ref string value)
                {
                    value = GetDictionaryKey(node);
                    // ContainsValue scans the list, so each membership check is linear in the
                    // number of visible nodes.
                    return _sortNodes.ContainsValue(value);
                }
                private bool ContainsTreeNode(TreeNode node)
                {
                    string value = string.Empty;
                    return ContainsTreeNode(node, ref value);
                }

                private int IndexOfValue(string value)
                {
                    // Returns -1 for a node that is not listed; the lookup is linear in the
                    // visible count.
                    if (!_sortNodes.ContainsValue(value)) return -1;
                    return _sortNodes.IndexOfValue(value);
                }
                private int IndexOfValue(TreeNode node)
                {
                    string value = string.Empty;
                    return IndexOfValue(node, ref value);
                }
                private int IndexOfValue(TreeNode node, ref string value)
                {
                    // Also returns the computed key through value, so callers can insert under it
                    // without rebuilding it.
                    value = GetDictionaryKey(node);
                    return IndexOfValue(value);
                }

                private string GetCustomSortKey(TreeNode node)
                {
                    // A handler may set SortKey; an empty result falls back to the node's
                    // IndexNameSortString.
                    TreeNodeCustomSortEventArgs args = new TreeNodeCustomSortEventArgs(node);
                    _owner._owner.OnGetCustomSortKey(args);
                    if (!String.IsNullOrEmpty(args.SortKey)) return args.SortKey;
                    return node.IndexNameSortString;
                }
                public void Refresh(TreeNode node)
                {
                    // Rebuilds the node's listed descendants by removing and re-adding them inside
                    // one change bracket.
                    this.BeginChange();
                    this.Collapse(node);
                    this.Expand(node, true);
                    this.EndChange();
                }
                public void ReSort()
                {
                    // Copies the dictionary keys out, empties the list and re-adds each node under
                    // a freshly computed sort key; keys no longer in the dictionary and empty sort
                    // keys are dropped.
                    string[] dicVals = new string[Count];
                    _sortNodes.Values.CopyTo(dicVals, 0);
                    _sortNodes.Clear();
                    TreeNode node;
                    string sortKey;
                    foreach (string dicVal in dicVals)
                    {
                        if (_owner._nodeDic.TryGetValue(dicVal, out node))
                        {
                            sortKey = GetSortKey(node);
                            if (!String.IsNullOrEmpty(sortKey))
                            {
                                AddSortNode(sortKey, dicVal);
                            }
                        }
                    }
                }

                public void Remove(TreeNode node)
                {
                    // Removes the node's entry; an expanded group also removes its listed
                    // descendants.
                    RemoveSortNode(node);
                    if (node.NodeType == TreeNodeType.Group && node.IsExpanded) InternalRemoveNode(node);
                }
                /// <summary>
                /// 한 노드 밑의 모든 노드를 목록에서 제거함.
                /// </summary>
                /// <param name="node"></param>
                private void InternalRemoveNode(TreeNode node)
                {
                    // Recurses only into expanded groups, since collapsed groups have no listed
                    // children.
                    foreach (TreeNode child in node.Nodes)
                    {
                        RemoveSortNode(child);
                        if (child.NodeType == TreeNodeType.Group && child.IsExpanded)
                        {
                            InternalRemoveNode(child);
                        }
                    }
                }
                private void AddSortNode(string key, string value)
                {
                    // An entry whose sort key already exists is not added.
                    if (!_sortNodes.ContainsKey(key)) _sortNodes.Add(key, value);
                }
                private void RemoveSortNode(TreeNode node)
                {
                    string value = string.Empty;
                    // Removes the node's entry when it is listed; otherwise does nothing.
                    int index = IndexOfValue(node, ref value);
                    if (index != -1)
                    {
                        _sortNodes.RemoveAt(index);
                    }
                }

                private string GetSortKey(TreeNode node)
                {
                    // Uses the positional IndexSortString unless UseOrderByName is on.
                    if (!UseOrderByName)
                    {
                        return node.IndexSortString;
                    }
                    else
                    {
                        return this.GetCustomSortKey(node);
                    }
                }
                /// <summary>
                /// 한 노드 밑의 모든 노드를 확장시킴
                /// </summary>
                /// <param name="node">Expand 시키고자는 Node</param>
                /// <param name="childOnly">Expand될지 안될지에 대한 값</param>
                /// <remarks>
                /// childOnly는 재귀 수행에서 최상위 노드에 대해서는 설정하지 않고, 
                /// 하부 레벨에 대해서만 설정하여 최상위 Node의 Expanded가 안됬을 때 삽입하는 것을 방지한다.
                /// </remarks>
                public void Expand(TreeNode node, bool childOnly)
                {
                    // With childOnly false the node itself is listed first when absent;
                    // descendants are listed only when it is an expanded group.
                    string sortKey = null;
                    if (!childOnly)
                    {
                        string value = string.Empty;
                        if (!ContainsTreeNode(node, ref value))
                        {
                            sortKey = GetSortKey(node);
                            AddSortNode(sortKey, value);
                        }
                    }
                    if (node.NodeType == TreeNodeType.Group && node.IsExpanded)
                    {
                        InternalExpand(node);
                    }
                }
                /// <summary>
                /// 한 노드 밑의 모든 노드를 확장시킴
                /// </summary>
                /// <param name="node"></param>
                private void InternalExpand(TreeNode node)
                {
                    string value = string.Empty;
                    string sortKey;
                    foreach (TreeNode child in node.Nodes)
                    {
                        // Children whose rows have been detached are not listed; expanded child
                        // groups recurse.
                        if (child.RefDataRow == null || (child.RefDataRow.RowState & DataRowState.Detached) != DataRowState.Detached)
                        {
                            if (!ContainsTreeNode(child, ref value))
                            {
                                sortKey = GetSortKey(child);
                                AddSortNode(sortKey, value);
                            }
                            if (child.NodeType == TreeNodeType.Group && child.IsExpanded)
                            {
                                InternalExpand(child);
                            }
                        }
                    }
                }

                public void Collapse(TreeNode node)
                {
                    // Removes the listed descendants; the node itself stays listed.
                    InternalCollapse(node);
                }
                /// <summary>
                /// 한 노드 밑의 모든 노드를 접음
                /// </summary>
                /// <param name="node">Collapse 시키고자는 Node</param>
                /// <remarks>재귀호출을 하고 있음.</remarks>
                private void InternalCollapse(TreeNode node)
                {
                    // Iterates over an array copy of the children and recurses only into expanded
                    // groups.
                    System.Array nodeArray = node.Nodes.ToArray(typeof(TreeNode));
                    foreach (TreeNode child in nodeArray)
                    {
                        RemoveSortNode(child);
                        if (child.NodeType == TreeNodeType.Group && child.IsExpanded)
                            InternalCollapse(child);
                    }
                }

                #region Default Method Area 

                /// <summary>
                /// 내부에 존재하는 ViewNode 목록을 비운다.
                /// </summary>
                public void Clear()
                {
                    // Empties the list and forgets both remembered positions.
                    _sortNodes.Clear();
                    _lastSelectedIndex = -1;
                    _lastSelectedIndexKey = null;
                    _preLastSelectedIndex = -1;
                    _preLastSelectedIndexKey = null;
                }
                public string GetTreeNodeIndex(int index)
                {
                    // Returns null outside the list and the node's path string, such as "1.0.3",
                    // otherwise; a failed lookup is caught and returns empty text, which
                    // GetViewNode treats as not found.
                    if (index < 0 || index >= _sortNodes.Count) return null;
                    string returnValue = string.Empty;
                    try
                    {
                        returnValue = _owner._nodeDic[_sortNodes.Values[index]].IndexString;
                    }
                    catch (Exception) { }
                    return returnValue;
                }

                /// <summary>
                /// The remembered position is stored with the sort key found there, so the getter
                /// can detect when that entry has left the list.
                /// </summary>
                private int _lastSelectedIndex;
                private string _lastSelectedIndexKey;
                private int _preLastSelectedIndex;
                private string _preLastSelectedIndexKey;


                public int LastSelectedIndex
                {
                    get
                    {
                        // -1 stays -1 and an empty key gives -1; while the key is still listed the
                        // stored position is returned unchanged.
                        if (_lastSelectedIndex == -1) return _lastSelectedIndex;
                        if (string.IsNullOrEmpty(_lastSelectedIndexKey)) return -1;
                        if (_sortNodes.ContainsKey(_lastSelectedIndexKey)) return _lastSelectedIndex;
                        // An emptied list resets the selection to -1.
                        if (this.Count == 0)
                        {
                            _lastSelectedIndex = -1;
                            _lastSelectedIndexKey = string.Empty;
                        }
                        else
                        {
                            // Once the entry is gone the position steps back one row and is capped
                            // at the last row: position 5 with 3 rows left becomes 4, then 2; the
                            // key at the new position is captured.
                            if (_lastSelectedIndex > 0)
                            {
                                _lastSelectedIndex--;
                            }
                            else
                            {
                                _lastSelectedIndex = (_lastSelectedIndex < this.Count ? _lastSelectedIndex : this.Count - 1);
                            }
                            if (this.Count <= _lastSelectedIndex)
                            {
                                _lastSelectedIndex = this.Count - 1;
                            }
                            try
                            {
                                _lastSelectedIndexKey = _sortNodes.Keys[_lastSelectedIndex];
                            }
                            catch (Exception) { }
                        }
                        return _lastSelectedIndex;
                    }
                    set
                    {
                        // Stores the position with its current sort key; an out-of-range position
                        // stores empty text, which the getter turns into -1.
                        _lastSelectedIndex = value;
                        string selectedIndexKey = string.Empty;
                        if (this.Count > 0 && value >= 0 && value <= this.Count - 1)
                        {
                            try
                            {
                                selectedIndexKey = _sortNodes.Keys[value];
                            }
                            catch (Exception) { }
                        }
                        _lastSelectedIndexKey = selectedIndexKey;
                    }
                }

                public int PreLastSelectedIndex
                {
                    get
                    {
                        // Same remembering scheme as LastSelectedIndex, applied to the hovered
                        // row.
                        if (_preLastSelectedIndex == -1) return _preLastSelectedIndex;
                        if (string.IsNullOrEmpty(_preLastSelectedIndexKey)) return -1;
                        if (_sortNodes.ContainsKey(_preLastSelectedIndexKey)) return _preLastSelectedIndex;
                        if (this.Count == 0)
                        {
                            _preLastSelectedIndex = -1;
                            _preLastSelectedIndexKey = string.Empty;
                        }
                        else
                        {
                            // After removal the position steps back one row and the key at the new
                            // position is captured; a failed lookup is caught.
                            if (_preLastSelectedIndex > 0)
                            {
                                _preLastSelectedIndex--;
                            }
                            else
                            {
                                _preLastSelectedIndex = (_preLastSelectedIndex < this.Count ? _preLastSelectedIndex : this.Count - 1);
                            }
                            try
                            {
                                _preLastSelectedIndexKey = _sortNodes.Keys[_preLastSelectedIndex];
                            }
                            catch (Exception) { }
                        }
                        return _preLastSelectedIndex;
                    }
                    set
                    {
                        // Stores the hover position with its sort key, or empty text when out of
                        // range.
                        _preLastSelectedIndex = value;
                        string selectedIndexKey = string.Empty;
                        if (this.Count > 0 && value >= 0 && value <= this.Count - 1)
                        {
                            try
                            {
                                selectedIndexKey = _sortNodes.Keys[value];
                            }
                            catch (Exception) { }
                        }
                        _preLastSelectedIndexKey = selectedIndexKey;
                    }
                }

                public int GetDataIndex(TreeNode node)
                {
                    // A null node gives -1; otherwise the lookup is linear in the visible count.
                    if (node == null) return -1;
                    return IndexOfValue(node);
                }
                #endregion

                #region 변경 통지 Method Area
                private void OnListChanged(object sender, ListChangedEventArgs e)
                {
                    // Skipped between BeginChange and EndChange.
                    if (ListChanged != null && !_isChanging)
                    {
                        ListChanged(sender, e);
                    }
                }
                public void BeginChange()
                {
                    // Only suppresses ListChanged; DataChanged is still raised by EndChange.
                    _isChanging = true;
                }
                private bool _isChanging;
                public void EndChange()
                {
                    // Clears the suppression and raises one DataChanged, which updates the scroll
                    // bar and repaints.
                    _isChanging = false;
                    if (DataChanged != null)
                    {
                        DataChanged(this, EventArgs.Empty);
                    }
                }
                #endregion

                internal void NodeCopyTo(NodeMemory memory)
                {
                    // ViewKeys receives the sort keys in list order, and ViewValues the node for
                    // each, resolved through the dictionary.
                    memory.ViewKeys = new List<string>(_sortNodes.Count);
                    memory.ViewValues = new List<TreeNode>(_sortNodes.Count);
                    string[] keys = new string[_sortNodes.Count];
                    _sortNodes.Keys.CopyTo(keys, 0);
                    memory.AddViewKeys(keys);

                    for (int i = 0; i < _sortNodes.Count; i++)
                    {
                        string val = _sortNodes[memory.ViewKeys[i]];
                        memory.ViewValues.Add(_owner._nodeDic[val]);
                    }
                }

                internal void NodeAddRange(NodeMemory memory)
                {
                    // Sort keys are re-added with dictionary keys recomputed from each node's row;
                    // SortedList.Add throws when a sort key is already listed.
                    if (memory.ViewKeys != null && memory.ViewKeys.Count > 0)
                    {
                        for (int i = memory.ViewKeys.Count, idx = 0; idx < i; idx++)
                        {
                            _sortNodes.Add(memory.ViewKeys[idx], GetDictionaryKey(memory.ViewValues[idx]));
                        }
                    }
                }
            }
            #endregion
        }
    }
}
