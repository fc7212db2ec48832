using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Properties.TagExpressions
{
	/// <summary>
	/// Recursive-descent parser over BooleanTokenizer tokens. The tree it builds keeps operator
	/// tokens as children, so an EXPRESSION or TERM with n operands has 2n-1 children, which
	/// BooleanAnalyzer relies on.
	/// </summary>
	public class BooleanParser
	{
		/// <summary>
		/// One tokenizer per parser instance, so a parser must not be used by two threads at once.
		/// </summary>
		private BooleanTokenizer tokenizer = new BooleanTokenizer();

		/// <summary>
		/// Parses a string expression into a concrete parse tree.
		/// </summary>
		/// <param name="expression">A string containing a boolean expression.</param>
		/// <returns>A concrete parse tree.</returns>
		public Token Parse(string expression)
		{
			this.tokenizer.Tokenize(expression);

			Token parseTree;
			// Input left over after the first complete EXPRESSION is rejected with an exception.
			if (Expression(
				this.tokenizer.NextToken(),
				out parseTree))
			{
				Token rest = this.tokenizer.NextToken();
				if (rest.Type != BooleanConstants.ENDTOKEN)
				{
					Error(rest.Value);
				}
				return parseTree;
			}
			// Null means the first token could not start a term. Malformed input further along
			// throws instead.
			return null;
		}

		/// <summary>
		///     EXPRESSION := TERM {<space>OR<space> TERM}
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="parseToken">The parsed token.</param>
		private bool Expression(
			Token token,
			out Token parseToken)
		{
			parseToken = new ExpressionToken();
			var children = new List<Token>();

			// TERM
			Token term;
			if (Term(
				token,
				out term))
			{
				children.Add(term);

				// Not OR and EOF -> push back
				token = tokenizer.NextToken();
				// Any INVALID token ends parsing with an exception rather than a false return.
				if (token.Type == BooleanConstants.INVALID)
				{
					Error(token.Value);
				}
				// Anything other than OR or EOF belongs to an enclosing rule, such as a closing
				// parenthesis, so it is handed back to the tokenizer.
				if ((token.Type != BooleanConstants.OR) && (token.Type != BooleanConstants.ENDTOKEN))
				{
					tokenizer.PushBack();
				}
			}
			else
			{
				return false;
			}

			// {space OR space TERM}
			while (token.Type == BooleanConstants.OR)
			{
				children.Add(token);
					// Consume operator

				// TERM
				token = tokenizer.NextToken();
				if (Term(
					token,
					out term))
				{
					children.Add(term);

					// Not OR and EOF -> push back
					token = tokenizer.NextToken();
					if (token.Type == BooleanConstants.INVALID)
					{
						Error(token.Value);
					}
					if ((token.Type != BooleanConstants.OR) && (token.Type != BooleanConstants.ENDTOKEN))
					{
						tokenizer.PushBack();
					}
				}
				else
				{
					// After an OR a term is required, so a dangling "a OR" throws instead of
					// returning false.
					Error(token.Value);
				}
			}

			parseToken.Children = children.ToArray();
			return true;
		}

		/// <summary>
		///     TERM := NOTFACTOR {space AND space NOTFACTOR}
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="parseToken">The parsed token.</param>
		private bool Term(
			Token token,
			out Token parseToken)
		{
			parseToken = new TermToken();
			var children = new List<Token>();

			// NOTFACTOR
			Token notfactor;
			if (NotFactor(
				token,
				out notfactor))
			{
				children.Add(notfactor);

				// Not AND and EOF -> push back
				token = tokenizer.NextToken();
				if (token.Type == BooleanConstants.INVALID)
				{
					Error(token.Value);
				}
				// Only AND continues the term. OR, a closing parenthesis and anything else are
				// pushed back for the caller.
				if ((token.Type != BooleanConstants.AND) && (token.Type != BooleanConstants.ENDTOKEN))
				{
					tokenizer.PushBack();
				}
			}
			else
			{
				return false;
			}

			// { space NOTFACTOR}
			while (token.Type == BooleanConstants.AND)
			{
				children.Add(token);
					// Consume AND operator

				// NOTFACTOR
				token = tokenizer.NextToken();
				if (NotFactor(
					token,
					out notfactor))
				{
					children.Add(notfactor);

					// Not AND and EOF -> push back
					token = tokenizer.NextToken();
					if (token.Type == BooleanConstants.INVALID)
					{
						Error(token.Value);
					}
					if ((token.Type != BooleanConstants.AND) && (token.Type != BooleanConstants.ENDTOKEN))
					{
						tokenizer.PushBack();
					}
				}
				else
				{
					Error(token.Value);
				}
			}

			parseToken.Children = children.ToArray();
			return true;
		}

		/// <summary>
		///     NOTFACTOR := [not] FACTOR
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="parseToken">The parsed token.</param>
		private bool NotFactor(
			Token token,
			out Token parseToken)
		{
			parseToken = new NotFactorToken();
			var children = new List<Token>();

			// [not]
			if (token.Type == BooleanConstants.NOT)
			{
				// The NOT token is kept as a child, so a negated factor has exactly two children.
				children.Add(token);
					// Consume operator

				token = tokenizer.NextToken();
				if (token.Type == BooleanConstants.INVALID)
				{
					Error(token.Value);
				}
			}

			// FACTOR
			Token factor;
			// If the factor fails after a NOT was consumed, the NOT is not pushed back.
			if (Factor(
				token,
				out factor))
			{
				children.Add(factor);

				parseToken.Children = children.ToArray();
				return true;
			}

			return false;
		}

		/// <summary>
		///     FACTOR := IDENTIFIER | (EXPRESSION)
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <param name="parseToken">The parsed token.</param>
		private bool Factor(
			Token token,
			out Token parseToken)
		{
			parseToken = new FactorToken();
			var children = new List<Token>();

			if (token.Type == BooleanConstants.INVALID)
			{
				Error(token.Value);
			}

			// Identifier
			if (token.Type == BooleanConstants.IDENTIFIER)
			{
				children.Add(token);
					// Consume Identifier token

				parseToken.Children = children.ToArray();
				return true;
			}
			else
			{
				// '('
				if (token.Type == BooleanConstants.LEFT_PAREN)
				{
					children.Add(token);
						// Consume open paren

					token = tokenizer.NextToken();
					if (token.Type == BooleanConstants.INVALID)
					{
						Error(token.Value);
					}

					// EXPRESSION
					Token expression;
					if (Expression(
						token,
						out expression))
					{
						children.Add(expression);

						token = tokenizer.NextToken();
						if (token.Type == BooleanConstants.INVALID)
						{
							Error(token.Value);
						}
					}
					else
					{
						// The inner expression failed, so the parenthesised factor is malformed.
						Error(token.Value);
						return false;
					}

					// ')'
					if (token.Type == BooleanConstants.RIGHT_PAREN)
					{
						children.Add(token);
							// Consume close paren

						parseToken.Children = children.ToArray();
						return true;
					}
					// There is no matching ')', so the factor is malformed.
					Error(token.Value);
					return false;
				}
			}

			return false;
		}

		private void Error(string message)
		{
			throw new Exception(string.Format("Parsing error! Invalid token '{0}'", message));
		}
	}
}
