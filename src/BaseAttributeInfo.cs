/*
 * Abstract base for a formatting span: a shared Range plus subclass-defined cloning, content
 * comparison and validity checks.
 */
using System;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public abstract class BaseAttributeInfo
    {
        public Business.Model.Basic.Range Range { get; set; }

        public abstract BaseAttributeInfo Clone();
        public abstract bool ContentEquals(BaseAttributeInfo baseAttribute);
        public abstract bool IsValid();
    }
}
