/*
 * Holds a boolean expression over tag names as a parsed token tree and evaluates it against a
 * source of tag truth values. Setting TagExpression.Expression parses the text with BooleanParser,
 * and reading it rebuilds text from the tree's leaves. Evaluate hands the tree to BooleanAnalyzer
 * together with an ITagEvaluator that answers whether each named tag is true. The Token subclasses
 * are the tree's nodes: leaf tokens carry operator or identifier text, while grammar nodes such as
 * terms and factors have no Value and hold Children. The evaluators decide truth either from fixed
 * settings or from a device's tag sets.
 */
using System;
using System.Text;
using Siemens.Automation.PMC.Business.Devices;

namespace Siemens.Automation.PMC.Business.Properties.TagExpressions
{
    [Serializable]
    public class TagExpression
    {
        /// <summary>
        /// Root of the parsed tree; null means the expression is empty.
        /// </summary>
        private Token m_ParseTree;

        public bool IsEmpty
        {
            get
            {
                return m_ParseTree == null;
            }
        }

        public bool IsNotEmpty
        {
            get
            {
                return !IsEmpty;
            }
        }

        /// <summary>
        /// Rebuilds text by a preorder walk that appends only leaf tokens (those with null
        /// Children), with spaces around AND and OR. Grammar nodes have a null Value and add
        /// nothing. Example: leaves identifier a, AND, NOT and identifier b give "a &amp;&amp; !b".
        /// Parentheses come back only if the tree kept paren tokens as leaves, and an empty tree
        /// gives "".
        /// </summary>
        public string Expression
        {
            get
            {
                var sb = new StringBuilder();
                if (m_ParseTree != null)
                {
                    m_ParseTree.Preorder(x =>
                    {
                        if (x.Children == null)
                        {
                            if (x.Type == BooleanConstants.AND || x.Type == BooleanConstants.OR)
                                sb.AppendFormat(" {0} ", x.Value);
                            else
                                sb.Append(x.Value);
                        }
                    });
                }
                return sb.ToString();
            }

            // Each set replaces the whole tree with a fresh parse, so IsEmpty afterwards reflects
            // whatever BooleanParser returns for the text.
            set
            {
                m_ParseTree = new BooleanParser().Parse(value);
            }
        }

        /// <summary>
        /// Each identifier's truth comes from tagEvaluator, so one expression can be checked
        /// against different tag sources.
        /// </summary>
        public bool Evaluate(ITagEvaluator tagEvaluator)
        {
            var analyzer = new BooleanAnalyzer(tagEvaluator);
            return analyzer.Analyze(m_ParseTree);
        }

        public void Dump()
        {
            m_ParseTree.Dump(0);
        }
    }

    /// <summary>
    /// Node of the parse tree. Children is null for a leaf, and the traversals, Dump and the
    /// Expression getter all rely on that.
    /// </summary>
    [Serializable]
    public abstract class Token
    {
        public Token[] Children { get; set; }

        public void Preorder(Action<Token> action)
        {
            PreorderIter(this, action);
        }

        /// <summary>
        /// Visits the node before its children, left to right, recursing once per tree level.
        /// </summary>
        public void PreorderIter(Token treeItem, Action<Token> action)
        {
            // do some operation (here some delegate to do) on this node
            action(treeItem);
            if (treeItem.Children != null)
            {
                Array.ForEach<Token>(treeItem.Children, x => PreorderIter(x, action));
            }
        }

        public void Postorder(Action<Token> action)
        {
            PostorderIter(this, action);
        }

        /// <summary>
        /// Visits the children first and the node last, so the action reaches a node only after its
        /// whole subtree.
        /// </summary>
        public void PostorderIter(Token treeItem, Action<Token> action)
        {
            if (treeItem.Children != null)
            {
                Array.ForEach<Token>(treeItem.Children, x => PostorderIter(x, action));
            }
            action(treeItem);
        }

        /// <summary>
        /// Writes the subtree to the console with two spaces of indent per level: the token type,
        /// followed by " =&gt; value" when the token has text.
        /// </summary>
        public void Dump(int level)
        {
            for (int i = 0; i < level; i++)
                Console.Write("  ");
            Console.Write(Type);
            if (Value != null)
                Console.WriteLine(" => {0}", Value);
            else
                Console.WriteLine();

            if (Children != null)
            {
                Array.ForEach<Token>(Children, x => x.Dump(level + 1));
            }
        }

        public abstract BooleanConstants Type       { get; }
        public abstract string           Value      { get; }
    }


    [Serializable]
    public class IdentifierToken : Token
    {
        private string value;

        public override BooleanConstants Type
        {
            get { return BooleanConstants.IDENTIFIER; }
        }

        public override string Value
        {
            get { return value; }
        }

        public IdentifierToken(string value)
        {
            this.value = value;
        }
    }


    [Serializable]
    public class NotToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.NOT; }
        }

        public override string Value
        {
            get { return "!"; }
        }
    }


    [Serializable]
    public class OrToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.OR; }
        }

        public override string Value
        {
            get { return "||"; }
        }
    }


    [Serializable]
    public class AndToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.AND; }
        }

        public override string Value
        {
            get { return "&&"; }
        }
    }


    [Serializable]
    public class LeftParenToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.LEFT_PAREN; }
        }

        public override string Value
        {
            get { return "("; }
        }
    }


    [Serializable]
    public class RightParenToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.RIGHT_PAREN; }
        }

        public override string Value
        {
            get { return ")"; }
        }
    }

    /// <summary>
    /// Grammar node with no text of its own; its meaning lies in its Children.
    /// </summary>
    [Serializable]
    public class FactorToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.FACTOR; }
        }

        public override string Value
        {
            get { return null; }
        }
    }

    [Serializable]
    public class NotFactorToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.NOT_FACTOR; }
        }

        public override string Value
        {
            get { return null; }
        }
    }

    [Serializable]
    public class TermToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.TERM; }
        }

        public override string Value
        {
            get { return null; }
        }
    }

    [Serializable]
    public class ExpressionToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.EXPRESSION; }
        }

        public override string Value
        {
            get { return null; }
        }
    }

    [Serializable]
    public class EndToken : Token
    {
        public override BooleanConstants Type
        {
            get { return BooleanConstants.ENDTOKEN; }
        }

        public override string Value
        {
            get { return null; }
        }
    }

    /// <summary>
    /// Keeps the string it was built with as its Value.
    /// </summary>
    [Serializable]
    public class InvalidToken : Token
    {
        private string value;

        public override BooleanConstants Type
        {
            get { return BooleanConstants.INVALID; }
        }

        public override string Value
        {
            get { return value; }
        }

        public InvalidToken(string value)
        {
            this.value = value;
        }
    }

    /// <summary>
    /// Tag truth set by hand: every tag is true while AlwaysTrue is set; otherwise only the tag
    /// equal to TrueTag is true.
    /// </summary>
    public class ControlledTagEvaluator : ITagEvaluator
    {
        public bool AlwaysTrue
        {
            get;
            set;
        }

        public string TrueTag
        {
            get;
            set;
        }

        public bool GetValue(string tag)
        {
            if (AlwaysTrue)
            {
                return true;
            }

            if (TrueTag == tag)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// A tag is true when the device lists it among its read-only tags.
    /// </summary>
    class DeviceReadOnlyTagEvaluator : ITagEvaluator
    {
        private readonly Device device;

        public DeviceReadOnlyTagEvaluator(Device device)
        {
            this.device = device;
        }

        public bool GetValue(string tag)
        {
            return device.ReadOnlyTags.Contains(tag);
        }
    }

    /// <summary>
    /// A tag is true when the device's Tags contain it.
    /// </summary>
    class DeviceTagEvaluator : ITagEvaluator
    {
        private readonly Device device;

        public DeviceTagEvaluator(Device device)
        {
            this.device = device;
        }

        public bool GetValue(string tag)
        {
            return device.Tags.Contains(tag);
        }
    }
}
