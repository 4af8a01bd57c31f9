/*
 * A span of text given by its start and its length; End is the position just after the span.
 */
using System;

namespace ELLEDEX.Business.Model.Basic
{
    public class Range
    {
        public int Location { get; set; }

        public int Length { get; set; }

        public int End
        {
            get
            {
                return this.Location + this.Length;
            }
        }

        public Range(int location, int length)
        {
            this.Location = location;
            this.Length = length;
        }
    }
}
