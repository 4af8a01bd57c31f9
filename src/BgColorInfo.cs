/*
 * Background-colour span built from the base Range plus a colour string, with a validity check,
 * cloning, and two kinds of equality: one that includes the span bounds and one that compares the
 * colour only.
 */
using System;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class BgColorInfo : BaseAttributeInfo
    {
        public string BColor { get; set; }

        public BgColorInfo()
        {
        }

        public BgColorInfo(Business.Model.Basic.Range range, string bColor)
        {
            this.Range = range;
            this.BColor = bColor;
        }

        /// <summary>
        /// The clone receives this span's Range and colour string and nothing else, because the
        /// class holds no other state.
        /// </summary>
        public override BaseAttributeInfo Clone()
        {
            BgColorInfo bgColorInfo = new BgColorInfo();
            bgColorInfo.BColor = this.BColor;
            bgColorInfo.Range = this.Range;

            return bgColorInfo;
        }

        /// <summary>
        /// Valid only when the span starts at 0 or later, covers at least one character and has a
        /// non-empty colour. For example, Location 3 with Length 0 fails, and Location 0 with
        /// Length 2 and colour "#FF000000" passes.
        /// </summary>
        public override bool IsValid()
        {
            if (this.Range.Location < 0 || this.Range.Length <= 0)
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.BColor))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Full equality first compares Location and End, then the colour. Two spans that start
        /// together but differ in length fail at the first check.
        /// </summary>
        public bool Equals(BgColorInfo bgColorInfo)
        {
            if (Range.Location != bgColorInfo.Range.Location || Range.End != bgColorInfo.Range.End)
            {
                return false;
            }

            return ContentEquals(bgColorInfo);
        }

        public override bool ContentEquals(BaseAttributeInfo baseAttribute)
        {
            // Compares exact runtime types, so any other attribute kind, even a subclass of
            // BgColorInfo, is unequal before colours are looked at.
            if (baseAttribute.GetType() != typeof(BgColorInfo))
            {
                return false;
            }

            BgColorInfo target = baseAttribute as BgColorInfo;
            return ContentEquals(target);
        }

        private bool ContentEquals(BgColorInfo bgColorInfo)
        {
            if (!this.BColor.Equals(bgColorInfo.BColor))
            {
                return false;
            }

            return true;
        }
    }
}
