/*
 * Parses a condition string into a tree of named nodes, and checks whether one tree, used as the
 * held set, satisfies another tree used as the requirement. FromString first splits on commas into
 * AND children. It then splits on a colon into a named node whose children come from the text
 * after it, then on pipes into alternatives, and finally reads a leaf name with an optional
 * leading '!' for negation. Count gives how many matches a requirement needs, counting each named
 * node once and each OR group once. Check walks the requirement, collects the matches that Find
 * locates in the held tree, and succeeds when both totals are equal. ToString renders the tree
 * back as text with AND, OR and NOT.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Dorverix.CafeMessenger.Handler
{
    /// <summary>
    /// 복합지정을 위한 정보구조 클래스
    /// </summary>
    class ConditionInfo
    {
        /// <summary>
        /// 부모 객체
        /// </summary>
        public ConditionInfo Parent { get; set; }

        /// <summary>
        /// 이항반전
        /// </summary>
        public bool IsNot { get; set; }

        /// <summary>
        /// 이항조건.
        /// </summary>
        public bool IsOr { get; set; }

        /// <summary>
        /// 하위 조건 가지고 있음.
        /// </summary>
        public bool HasSub
        {
            // False both before any child is added (the list is still null) and for an empty list.
            get
            {
                if (_subConditions == null)
                {
                    return false;
                }
                else if (_subConditions.Count == 0)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// (하위)서브요소를 포함함
        /// </summary>
        public bool SubContains { get; set; }

        /// <summary>
        /// 검사할 조건명
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 후손을 제외한 하위조건 갯수
        /// </summary>
        public int Count
        {
            // Example: FromString("a:b|c") is node a marked OR with children b and c, so a counts
            // 1 and its OR group counts 1, giving 2.
            get
            {
                int count = 0;

                if (!string.IsNullOrEmpty(Name))
                {
                    ++count;
                }

                if (HasSub)
                {
                    if (IsOr)
                    {
                        count += 1;
                    }
                    else
                    {
                        foreach (ConditionInfo info in _subConditions)
                        {
                            GetConditionCount(info, ref count);
                        }
                    }
                }

                return count;
            }
        }

        /// <summary>
        /// Named nodes count 1. An AND node adds its children's counts recursively, while an OR
        /// node with children adds just 1 however many alternatives it has. Unnamed nodes only
        /// contribute through their children.
        /// </summary>
        private void GetConditionCount(ConditionInfo info, ref int count)
        {
            if (!string.IsNullOrEmpty(info.Name))
            {
                ++count;

                if ( (!info.IsOr) && info.HasSub)
                {
                    foreach (ConditionInfo sub in info._subConditions)
                    {
                        GetConditionCount(sub, ref count);
                    }
                }
                else if (info.IsOr && info.HasSub)
                {
                    count += 1;
                    return;
                }
            }
            else
            {
                if ((!info.IsOr) && info.HasSub)
                {
                    foreach (ConditionInfo sub in info._subConditions)
                    {
                        GetConditionCount(sub, ref count);
                    }
                }
                else if (info.IsOr && info.HasSub)
                {
                    count += 1;
                }
            }
        }

        /// <summary>
        /// 하위 조건 객체 추가
        /// </summary>
        /// <param name="value">하위조건 문자열</param>
        private void AddSubCondition(string value)
        {
            if (_subConditions == null)
            {
                _subConditions = new List<ConditionInfo>();
            }

            // FromString returns null only for an empty string, and such a result is not added;
            // the child gets this node as Parent after parsing.
            ConditionInfo info = ConditionInfo.FromString(value);
            if (info != null)
            {
                info.Parent = this;
                _subConditions.Add(info);
            }
        }

        /// <summary>
        /// Stays null until the first child is added, which is why the readers go through HasSub or
        /// a null check first.
        /// </summary>
        private List<ConditionInfo> _subConditions = null;

        /// <summary>
        /// 검사 메서드
        /// </summary>
        /// <param name="value">비교할 조건객체</param>
        public bool Check(ConditionInfo value)
        {
            // This node is the held tree and value is the requirement; Count of value gives the
            // matches needed. Example: FromString("a:b").Check(FromString("a:b|c")) finds a and
            // then b among the alternatives, counting 2 against the 2 needed, and returns true.
            int srccount = value.Count;
            int destcount = 0;

            Check(value, ref destcount);

            return srccount == destcount;
        }

        /// <summary>
        /// 검사 메서드
        /// </summary>
        /// <param name="src">비교할 조건객체</param>
        /// <param name="count">건수</param>
        private void Check(ConditionInfo src, ref int count)
        {
            if (!string.IsNullOrEmpty(src.Name))
            {
                if (Find(src))
                {
                    ++count;
                }

                // An OR group counts once when at least one alternative matched, which mirrors the
                // single count Count gives it.
                if (src.HasSub && src.IsOr)
                {
                    int orcount = 0;
                    foreach (ConditionInfo info in src._subConditions)
                    {
                        Check(info, ref orcount);
                    }
                    if (orcount > 0)
                    {
                        ++count;
                    }
                }
                else if (src.HasSub)
                {
                    foreach (ConditionInfo info in src._subConditions)
                    {
                        Check(info, ref count);
                    }
                }
            }
            else
            {
                // Unnamed nodes, such as the root of a comma list, add nothing themselves and only
                // pass the walk to their children.
                if (!src.HasSub)
                {
                    return;
                }

                foreach (ConditionInfo info in src._subConditions)
                {
                    Check(info, ref count);
                }
            }
        }

        private bool Find(ConditionInfo value)
        {
            // A name match on this node returns true unless this node is negated; the
            // requirement's own IsNot is not looked at here. Otherwise the search goes through
            // this node's children using the two-argument Find.
            if (!string.IsNullOrEmpty(Name))
            {
                if (string.Compare(Name, value.Name) == 0)
                {
                    return IsNot ? false : true;
                }
                else if (HasSub)
                {
                    foreach (ConditionInfo info in _subConditions)
                    {
                        if (Find(info, value))
                        {
                            return true;
                        }
                    }
                    return false;
                }

                return false;
            }
            else
            {
                if (HasSub)
                {
                    foreach (ConditionInfo info in _subConditions)
                    {
                        if (Find(info, value))
                        {
                            return true;
                        }
                    }
                    return false;
                }

                return false;
            }
        }

        private bool Find(ConditionInfo info, ConditionInfo value)
        {
            if (!string.IsNullOrEmpty(info.Name))
            {
                // When the requirement sits under a Name: prefix, a held node only matches if its
                // own parent has that same name. So held "a:b" satisfies a required "a:b", while
                // held "a,b" does not.
                if (value.Parent != null && value.Parent.SubContains)
                {
                    if (info.Parent != null && !string.IsNullOrEmpty(info.Parent.Name) && string.Compare(info.Parent.Name, value.Parent.Name) == 0)
                    {
                        if (string.Compare(info.Name, value.Name) == 0 )
                        {
                            // The same name under the same parent matches only if neither side is
                            // negated.
                            return info.IsNot == false && value.IsNot == false ? true : false;
                        }
                        else
                        {
                            // A different name under the same parent counts as a match when either
                            // side is negated, so a required "a:!c" is met by a held "a:b".
                            return info.IsNot || value.IsNot ? true : false;
                        }
                    }
                    else if (info.HasSub)
                    {
                        foreach (ConditionInfo sub in info._subConditions)
                        {
                            if (Find(sub, value)) {
                                return true;
                            }
                        }
                        return false;
                    }
                    return false;
                }

                if (string.Compare(info.Name, value.Name) == 0)
                {
                    // Outside a Name: prefix, equal names match unless either side is negated.
                    return info.IsNot || value.IsNot ? false : true;
                }
                else if (info.HasSub)
                {
                    foreach (ConditionInfo sub in info._subConditions)
                    {
                        if (Find(sub, value)) {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
            else if (info.HasSub)
            {
                foreach (ConditionInfo sub in info._subConditions)
                {
                    if (Find(sub, value)) {
                        return true;
                    }
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 조건문자열을 객체화
        /// </summary>
        /// <param name="value">조건문자열</param>
        public static ConditionInfo FromString(string value)
        {
            return FromString(value, null);
        }

        private static ConditionInfo FromString(string value, ConditionInfo parent)
        {
            ConditionInfo info = new ConditionInfo();
            if (parent != null)
            {
                info.Parent = parent;
            }

            // Commas are tested first, so "a:b,c" splits on the comma before the colon, giving
            // children a:b and c.
            if (value.Contains(","))
            {
                string[] subCond = value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var cond in subCond)
                {
                    info.AddSubCondition(cond);
                }
                return info;
            }
            else if (value.Contains(":"))
            {
                string[] subCond = value.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

                if (subCond.Length > 0)
                {
                    info.Name = subCond[0].Trim();
                }

                // Example: "a:b|c" sets Name to a and parses "b|c" with this node as its parent.
                if (subCond.Length > 1)
                {
                    // 하위 지정으로 전환
                    info.SubContains = true;

                    ConditionInfo sub = FromString(subCond[1], info);
                    // A parsed list of alternatives has its children moved up to this node, with
                    // Parent reset, so the intermediate node is dropped; a single leaf is added as
                    // it is.
                    if (sub.HasSub)
                    {
                        if (info._subConditions == null)
                        {
                            info._subConditions = new List<ConditionInfo>();
                        }

                        foreach (ConditionInfo cond in sub._subConditions.ToArray())
                        {
                            cond.Parent = info;
                            info._subConditions.Add(cond);
                        }
                    }
                    else
                    {
                        if (info._subConditions == null)
                        {
                            info._subConditions = new List<ConditionInfo>();
                        }

                        info._subConditions.Add(sub);
                    }
                }
                return info;
            }
            else if (value.Contains("|"))
            {
                string[] subCond = value.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

                // The OR flag goes on the parent, not on the node holding the alternatives. Only
                // the colon branch passes a parent, so a pipe list reached through a comma has no
                // parent and sets no flag.
                if (info.Parent != null)
                {
                    info.Parent.IsOr = true;
                }
                foreach (string cond in subCond)
                {
                    info.AddSubCondition(cond);
                }

                return info;
            }
            else
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // A leading '!' is removed and marks the leaf as negated; leaf names, unlike
                    // the name before a colon, are not trimmed.
                    if (value[0] == '!')
                    {
                        value = value.Remove(0, 1);
                        info.IsNot = true;
                    }

                    info.Name = value;
                    return info;
                }
                return null;
            }
        }

        /// <summary>
        /// 조건문자열로 반환한다.
        /// </summary>
        public new string ToString()
        {
            // Declared with new, so it hides object.ToString and runs only when the variable's
            // type is ConditionInfo. Example: FromString("a:b|c") renders as "a( b OR c )"; the
            // root's own NOT is not written.
            StringBuilder sb = new StringBuilder();
            sb.Append(Name);
            if (HasSub)
            {
                sb.Append("( ");

                List<string> values = new List<string>();
                foreach (ConditionInfo info in _subConditions)
                {
                    StringBuilder subsb = new StringBuilder();
                    info.ToString(subsb);
                    values.Add(subsb.ToString());
                }

                sb.Append(string.Join(this.IsOr ? " OR " : " AND ", values.ToArray()));
                sb.Append(" )");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 조건문자열로 반환한다.
        /// </summary>
        /// <param name="sb">조건 문자열 저장 버퍼</param>
        private void ToString(StringBuilder sb)
        {
            // Children render as NOT name:( ... ); for "a:x,y" the root gives "( a:( x ) AND y )".
            if (!string.IsNullOrEmpty(Name))
            {
                if (this.IsNot)
                {
                    sb.Append("NOT ");
                }

                sb.Append(Name);

                if (HasSub)
                {
                    sb.Append(":");
                }
            }

            if (HasSub)
            {
                sb.Append("( ");

                List<string> values = new List<string>();
                foreach (ConditionInfo info in _subConditions)
                {
                    StringBuilder subsb = new StringBuilder();
                    info.ToString(subsb);
                    values.Add(subsb.ToString());
                }

                sb.Append(string.Join(this.IsOr ? " OR " : " AND ", values.ToArray()));
                sb.Append(" )");
            }
        }
    }

}
