/*
 * Classifies characters typed into formulas: ASCII letters and digits, a Greek code-point range,
 * bracket characters and their pairs, and full-width punctuation that is swapped for a half-width
 * form. It also finds the first CJK ideograph in a string. Every lookup reads a fixed table built
 * once when the type loads, and no method keeps state between calls, so each method is a pure
 * function of its argument.
 */
using System.Collections.Generic;
using System.Linq;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public static class CharacterUtil
    {
        /// <summary>
        /// Opening brackets, including the full-width parenthesis. '|' appears here and in the
        /// closing set, so IsLeftBrace and IsRightBrace both return true for it.
        /// </summary>
        private static readonly char[] leftBraceChars = new char[]
        {
                    '{','[','(','（','|'
        };

        private static readonly char[] rightBraceChars = new char[]
        {
            '}',']',')','）','|'
        };

        /// <summary>
        /// Maps each closing bracket to its opener. '|' maps to itself, which matches its double
        /// role as both an opening and a closing bracket.
        /// </summary>
        private static readonly Dictionary<char, char> braceDic = new Dictionary<char, char>()
        {
            {'}', '{' },
            { ']', '[' },
            { ')', '(' },
            { '）', '（' },
            { '|', '|' }
        };

        /// <summary>
        /// Single-character replacements applied by ToDBC. Any character not listed here passes
        /// through unchanged.
        /// </summary>
        private static readonly Dictionary<char, char> BCDic = new Dictionary<char, char>()
        {
            {'《', '<' },
            { '》', '>' },
            { '（', '(' },
            { '）', ')' },
            { '！', '!' }
        };

        /// <summary>
        /// Two-character operator sequences replaced by ToDBCOperator. The whole input string must
        /// equal a key; partial matches are not replaced.
        /// </summary>
        private static readonly Dictionary<string, string> BCOperatorDic = new Dictionary<string, string>()
        {
            {"……", "^" },
            { "——", "_" }
        };

        /// <summary>
        /// 是否英文字母
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsLetter(char ch)
        {
            // Only the 52 ASCII letters qualify, so accented or Greek letters return false here.
            if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z'))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 是否希腊字母
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsGraceChar(char ch)
        {
            // Inclusive code-point range 880 to 1023 (U+0370 to U+03FF), plus the single value
            // 8706.
            if ((ch >= 880 && ch <= 1023) || ch == 8706)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 括号
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsBrace(char ch)
        {
            if (leftBraceChars.Contains(ch))
            {
                return true;
            }

            if (rightBraceChars.Contains(ch))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 右括号
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsRightBrace(char ch)
        {
            if(rightBraceChars.Contains(ch))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 找到左边对应的括号
        /// </summary>
        /// <returns></returns>
        public static char FindLeftBraceByRight(char ch)
        {
            // Returns '\0' for any character that is not a closing bracket, so callers must test
            // for that value. For example, ')' gives '(' and '|' gives '|'.
            if (braceDic.Keys.Contains(ch))
            {
                return braceDic[ch];
            }

            return '\0';
        }

        /// <summary>
        /// 左括号
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsLeftBrace(char ch)
        {
            if (leftBraceChars.Contains(ch))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 阿拉伯数字
        /// </summary>
        /// <param name="ch"></param>
        /// <returns></returns>
        public static bool IsNum(char ch)
        {
            // Only the ASCII digits '0' to '9' count; full-width digits return false.
            if (ch >= '0' && ch <= '9')
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 转换为半角
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static char ToDBC(char input)
        {
            if (BCDic.ContainsKey(input))
            {
                return BCDic[input];
            }

            return input;
        }

        /// <summary>
        /// 转换操作符
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToDBCOperator(string input)
        {
            // The lookup is on the whole string: "……" becomes "^", but "a……" is returned
            // unchanged.
            if (BCOperatorDic.ContainsKey(input))
            {
                return BCOperatorDic[input];
            }

            return input;
        }

        /// <summary>
        /// 检查字符串存在中文字符
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static int CheckStringChineseIndex(string text)
        {
            // 中文范围是U+4E00 ~ U+9FBB
            var chars = text.ToCharArray();
            // Scans left to right and stops at the first UTF-16 code unit in U+4E00 to U+9FBB. For
            // example, "ab中c" yields 2, and a string with no such character yields -1.
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= 0x4E00 && chars[i] <= 0x9FBB)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
