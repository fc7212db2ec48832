/*
 * Token and rule identifiers for boolean tag expressions: tokens take values 0 to 8, and grammar
 * rules start at 2001.
 */
namespace Siemens.Automation.PMC.Business.Properties.TagExpressions
{
    public enum BooleanConstants
    {
        ENDTOKEN = 0,
        WHITESPACE = 1,
        IDENTIFIER = 2,
        OR = 3,
        AND = 4,
        NOT = 5,
        LEFT_PAREN = 6,
        RIGHT_PAREN = 7,
        INVALID = 8,
        EXPRESSION = 2001,
        TERM = 2002,
        NOT_FACTOR = 2003,
        FACTOR = 2004
    }
}
