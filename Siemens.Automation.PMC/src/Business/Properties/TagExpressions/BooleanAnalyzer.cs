/*
 * Evaluates the parse tree of a boolean tag expression with a stack: a post-order walk means every
 * child has pushed its value before its parent combines them. Identifiers push the value from the
 * tag evaluator, NOT flips the top value, and terms and expressions fold their operands with AND
 * or OR. Operator and factor nodes push nothing.
 */
using System;
using System.Collections.Generic;

namespace Siemens.Automation.PMC.Business.Properties.TagExpressions
{
    public class BooleanAnalyzer
    {
        private ITagEvaluator tagEvaluator;
        private Stack<bool> workStack = new Stack<bool>();

        public BooleanAnalyzer(ITagEvaluator eval)
        {
            tagEvaluator = eval;
        }

        public bool Analyze(Token parseTree)
        {
            parseTree.Postorder(x =>
            {
		            switch (x.Type)
		            {
			            case BooleanConstants.IDENTIFIER:
				            Identifier(x);
				            break;
			            case BooleanConstants.NOT_FACTOR:
				            NotFactor(x);
				            break;
			            case BooleanConstants.TERM:
				            Term(x);
				            break;
			            case BooleanConstants.EXPRESSION:
				            Expression(x);
				            break;
		            }
	            }
            );

            // The work stack is a field and is not cleared here, so it carries over between calls.
            return workStack.Pop();
        }

        /// <summary>
        ///     IDENTIFIER
        /// </summary>
        private void Identifier(Token token)
        {
            workStack.Push(tagEvaluator.GetValue(token.Value));
        }

        /// <summary>
        ///     NOTFACTOR := [not] FACTOR
        /// </summary>
        private void NotFactor(Token token)
        {
            // Two children means a NOT token plus its factor; with one child the factor's value
            // stays on the stack unchanged.
            if (token.Children.Length == 2)
            {
                var eval = workStack.Pop();
                workStack.Push(!eval);
            }
        }

        /// <summary>
        ///     TERM := NOTFACTOR {space AND space NOTFACTOR}
        /// </summary>
        private void Term(Token token)
        {
            var left = workStack.Pop();
            // Children alternate between operand and operator, so n children hold (n+1)/2
            // operands: with 5 children there are 3 operands, one popped above and 2 in the loop.
            for (var i = 0; i < ((token.Children.Length + 1)/2 - 1); i++)
            {
                var right = workStack.Pop();
                left = left && right;
            }
            workStack.Push(left);
        }

        /// <summary>
        ///     EXPRESSION := TERM {<space>OR<space> TERM}
        /// </summary>
        private void Expression(Token token)
        {
            var left = workStack.Pop();
            for (var i = 0; i < ((token.Children.Length + 1)/2 - 1); i++)
            {
                var right = workStack.Pop();
                left = left || right;
            }
            workStack.Push(left);
        }
    }
}
