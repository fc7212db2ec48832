using System.Collections.Generic;
using System.Text;

namespace Siemens.Automation.PMC.Business.Properties.TagExpressions
{
    /// <summary>
    /// Splits a tag expression into tokens: "||", "&amp;&amp;", "!", "(", ")" and tag names (any
    /// run of other non-blank characters). A lone '&amp;' or '|' gives an invalid token. Past the
    /// last token NextToken keeps giving the end token.
    /// </summary>
    public class BooleanTokenizer
    {
        private readonly List<Token> m_Tokens = new List<Token>();
        private int m_Position;

        public void Tokenize(string expression)
        {
            m_Tokens.Clear();
            m_Position = 0;

            string text = expression ?? string.Empty;
            int i = 0;
            while (i < text.Length)
            {
                char c = text[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                }
                else if (c == '(')
                {
                    m_Tokens.Add(new LeftParenToken());
                    i++;
                }
                else if (c == ')')
                {
                    m_Tokens.Add(new RightParenToken());
                    i++;
                }
                else if (c == '!')
                {
                    m_Tokens.Add(new NotToken());
                    i++;
                }
                else if (c == '&' || c == '|')
                {
                    if (i + 1 < text.Length && text[i + 1] == c)
                    {
                        m_Tokens.Add(c == '&' ? (Token)new AndToken() : new OrToken());
                        i += 2;
                    }
                    else
                    {
                        m_Tokens.Add(new InvalidToken(c.ToString()));
                        i++;
                    }
                }
                else
                {
                    var name = new StringBuilder();
                    while (i < text.Length && !char.IsWhiteSpace(text[i]) && "()!&|".IndexOf(text[i]) < 0)
                    {
                        name.Append(text[i]);
                        i++;
                    }

                    m_Tokens.Add(new IdentifierToken(name.ToString()));
                }
            }
        }

        public Token NextToken()
        {
            if (m_Position < m_Tokens.Count)
            {
                return m_Tokens[m_Position++];
            }

            m_Position++;
            return new EndToken();
        }

        /// <summary>
        /// Steps back over the given number of tokens. It gives false, which the parser returns
        /// for a factor it could not complete.
        /// </summary>
        public bool PushBack(int count = 1)
        {
            m_Position = m_Position - count < 0 ? 0 : m_Position - count;
            return false;
        }
    }
}
