/*
 * Observable formatting state for the current selection in text and table editing: font, line
 * marks, colours, alignment, cell sizes and border shape. Each formatting property setter raises
 * PropertyChanged when its value changes. While NeedSendChangedMessage is true, it also raises
 * AttributeChanged with the matching change type. Empty strings, -1 and false stand for a value
 * that is unset or differs across a selection. CombineAttributes merges the states of several
 * items into one. UpdateData and the six-argument constructor load values with AttributeChanged
 * turned off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class CustomAttribute : INotifyPropertyChanged
    {
        //保存当前设置中单个属性值
        // 字体
        private string m_fontName = string.Empty;
        /// <summary>
        /// -1.0 means no single font size; CombineAttributes produces it when sizes differ. The -1
        /// defaults of the int and double fields below mean nothing has been chosen.
        /// </summary>
        private double m_fontSize = -1.0;
        private bool m_isBold = false;
        private bool m_isItalic = false;

        private bool m_isUnderline = false;
        private bool m_isStrikeThrough = false;
        /// <summary>
        /// Empty colour strings mean no colour has been chosen. The ForegroundColor and
        /// BackgroundColor setters refuse empty values, so those two colours can't be cleared
        /// through their properties once set.
        /// </summary>
        private string m_foreColor = string.Empty;
        private string m_backColor = string.Empty;
        private string m_contentColor = string.Empty;
        private string m_borderColor = string.Empty;
        private int m_alignment = -1;
        private int m_horizontal_alignment = -1;
        private int m_vertical_alignment = -1;//保存垂直对齐的方式
        private double m_rowHeight = -1.0;
        private double m_columnWidth = -1.0;
        private int m_borderShape = -1;// 表格线类型
        private bool m_applyToAllCell = false;// 是否应用到整个表格中
        public event PropertyChangedEventHandler PropertyChanged;
        public bool NeedSendChangedMessage
        {
            get
            {
                // This flag gates only AttributeChanged. PropertyChanged is raised regardless, and
                // OnFitRowHeight and OnFitColumnWidth ignore the flag.
                return _NeedSendChangedMessage;
            }

            set
            {
                if (_NeedSendChangedMessage != value)
                {
                    _NeedSendChangedMessage = value;
                }
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Editor-facing event that carries the change type. Every invocation in this class passes
        /// this instance as the first argument.
        /// </summary>
        public event AttributeChangedEventHandler AttributeChanged;
        public delegate void AttributeChangedEventHandler(CustomAttribute customAttribute, AttributeChangeType changeType);
        
        #region 字段

        /// <summary>
        /// 记录是否需要发送属性更改的消息
        /// </summary>
        private bool _NeedSendChangedMessage = true;

        #endregion
        #region 属性
        public string FontName
        {
            get
            {
                return m_fontName;
            }

            set
            {
                // Nothing is raised when the value is unchanged, so assigning the same font twice
                // sends at most one notification. Every setter below except ForegroundColor and
                // BackgroundColor follows this pattern.
                if (m_fontName != value)
                {
                    m_fontName = value;
                    this.OnPropertyChanged("FontName");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.FontName);
                    }
                }
            }
        }

        public double FontSize
        {
            get
            {
                return m_fontSize;
            }

            set
            {
                // Exact double comparison: 12.0 and 12.0000001 count as different sizes and each
                // raise events.
                if (m_fontSize != value)
                {
                    m_fontSize = value;
                    this.OnPropertyChanged("FontSize");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.FontSize);
                    }
                }
            }
        }

        public bool IsBold
        {
            get
            {
                return m_isBold;
            }

            set
            {
                if (m_isBold != value)
                {
                    m_isBold = value;
                    this.OnPropertyChanged("IsBold");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.FontStyleBold);
                    }
                }
            }
        }

        public bool IsItalic
        {
            get
            {
                return m_isItalic;
            }

            set
            {
                if (m_isItalic != value)
                {
                    m_isItalic = value;
                    this.OnPropertyChanged("IsItalic");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.FontStyleItalic);
                    }
                }
            }
        }

        public bool IsUnderline
        {
            get
            {
                return m_isUnderline;
            }

            set
            {
                if (m_isUnderline != value)
                {
                    m_isUnderline = value;
                    this.OnPropertyChanged("IsUnderline");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.FontMarkLineUnderline);
                    }
                }
            }
        }

        public bool IsStrikeThrough
        {
            get
            {
                return m_isStrikeThrough;
            }

            set
            {
                if (m_isStrikeThrough != value)
                {
                    m_isStrikeThrough = value;
                    this.OnPropertyChanged("IsStrikeThrough");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.FontMarkLineStrikeThrough);
                    }
                }
            }
        }

        public string ForegroundColor
        {
            get
            {
                return m_foreColor;
            }

            set
            {
                //if only a blank then we change nothing
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                // PropertyChanged fires only on a real change, but the AttributeChanged block
                // below runs for any non-empty value.
                if (m_foreColor != value)
                {
                    m_foreColor = value;
                    this.OnPropertyChanged("ForegroundColor");
                }
                // Unlike the other setters, this sends AttributeChanged even when the colour is
                // unchanged, so reapplying the current colour still reaches subscribers. Only null
                // or empty values are dropped before this point.
                if (NeedSendChangedMessage)
                {
                    AttributeChanged?.Invoke(this, AttributeChangeType.ForegroundColor);
                }
            }
        }

        public string BackgroundColor
        {
            get
            {
                return m_backColor;
            }

            set
            {
                //if only a blank then we change nothing
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                if (m_backColor != value)
                {
                    m_backColor = value;
                    this.OnPropertyChanged("BackgroundColor");
                }
                // Same rule as ForegroundColor: the change message goes out for any non-empty
                // value, whether it changed or not.
                if (NeedSendChangedMessage)
                {
                    AttributeChanged?.Invoke(this, AttributeChangeType.BackgroundColor);
                }
            }
        }

        public string ContentColor
        {
            get
            {
                return m_contentColor;
            }

            set
            {
                // Unlike the two colours above, ContentColor and BorderColor accept empty values,
                // which CombineAttributes uses when items differ.
                if (m_contentColor != value)
                {
                    m_contentColor = value;
                    this.OnPropertyChanged("ContentColor");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.ContentColor);
                    }
                }
            }
        }

        public string BorderColor
        {
            get
            {
                return m_borderColor;
            }

            set
            {
                if (m_borderColor != value)
                {
                    m_borderColor = value;
                    this.OnPropertyChanged("BorderColor");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.BorderColor);
                    }
                }
            }
        }

        /// <summary>
        /// 对齐
        /// </summary>
        public int Alignment
        {
            get
            {
                return m_alignment;
            }

            set
            {
                if (m_alignment != value)
                {
                    m_alignment = value;
                    this.OnPropertyChanged("Alignment");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.Alignment);
                    }
                }
            }
        }

        public int HorizontalAlignment
        {
            get
            {
                return m_horizontal_alignment;
            }

            set
            {
                if (m_horizontal_alignment != value)
                {
                    m_horizontal_alignment = value;
                    this.OnPropertyChanged("HorizontalAlignment");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.HorizontalAlignment);
                    }
                }
            }
        }

        public int VerticalAlignment
        {
            get
            {
                return m_vertical_alignment;
            }

            set
            {
                if (m_vertical_alignment != value)
                {
                    m_vertical_alignment = value;
                    this.OnPropertyChanged("VerticalAlignment");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.VerticalAlignment);
                    }
                }
            }
        }

        public double RowHeight
        {
            get
            {
                return m_rowHeight;
            }

            set
            {
                // Row height and column width use -1 as "not chosen" and compare doubles exactly,
                // like FontSize.
                if (m_rowHeight != value)
                {
                    m_rowHeight = value;
                    this.OnPropertyChanged("RowHeight");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.RowHeight);
                    }
                }
            }
        }

        public double ColumnWidth
        {
            get
            {
                return m_columnWidth;
            }

            set
            {
                if (m_columnWidth != value)
                {
                    m_columnWidth = value;
                    this.OnPropertyChanged("ColumnWidth");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.ColumnWidth);
                    }
                }
            }
        }

        public int BorderShape
        {
            get
            {
                return m_borderShape;
            }

            set
            {
                if (m_borderShape != value)
                {
                    m_borderShape = value;
                    this.OnPropertyChanged("BorderShape");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.BorderShape);
                    }
                }
            }
        }

        public bool IsApplyToAllCell
        {
            get
            {
                return m_applyToAllCell;
            }

            set
            {
                if (m_applyToAllCell != value)
                {
                    m_applyToAllCell = value;
                    this.OnPropertyChanged("IsApplyToAllCell");
                    if (NeedSendChangedMessage)
                    {
                        AttributeChanged?.Invoke(this, AttributeChangeType.ApplyToAllCell);
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// 按行高适合
        /// </summary>
        public void OnFitRowHeight()
        {
            // Sends AttributeChanged even while NeedSendChangedMessage is false. No field changes
            // and no PropertyChanged is raised.
            AttributeChanged?.Invoke(this, AttributeChangeType.FitToRowHeight);
        }

        /// <summary>
        /// 按列宽适合
        /// </summary>
        public void OnFitColumnWidth()
        {
            // Same as OnFitRowHeight but with the column-width change type; it also ignores
            // NeedSendChangedMessage.
            AttributeChanged?.Invoke(this, AttributeChangeType.FitToColumnWidth);
        }

        /// <summary>
        /// Shared by every instance and publicly writable. UpdateData substitutes these when the
        /// source has no foreground, or plain black, or when it has no background.
        /// </summary>
        public static string SelectedForeground = "#FFFF5353";
        public static string SelectedBackground = "#FFFFF199";
        /// <summary>
        /// Compared by exact string match in UpdateData, so forms such as "#000000" or lowercase
        /// hex don't match.
        /// </summary>
        static string BlackColor = "#FF000000";

        public CustomAttribute()
        {
        }

        /// <summary>
        /// 合并对象属性集合
        /// </summary>
        /// <returns></returns>
        public static CustomAttribute CombineAttributes(List<CustomAttribute> attributes)
        {
            // The seed values are the same defaults as the fields, so a null or empty list yields
            // an attribute with nothing set.
            string fontName = string.Empty;
            double fontSize = -1.0;
            bool isBold = false;
            bool isItalic = false;
            bool isUnderline = false;
            bool isStrikeThrough = false;
            string foreColor = string.Empty;
            string backColor = string.Empty;
            string contentColor = string.Empty;
            string borderColor = string.Empty;
            int alignment = -1;
            int borderShape = -1;

            if (attributes != null && attributes.Count > 0)
            {
                // tag only tells the first item from the rest. The first item seeds every value,
                // and later items can only clear values, never restore them.
                int tag = 0;
                foreach (var attr in attributes)
                {
                    // 取序列里面的值，进行相与
                    if (tag == 0)
                    {
                        fontName = attr.FontName;
                        fontSize = attr.FontSize;
                        isBold = attr.IsBold;
                        isItalic = attr.IsItalic;
                        isUnderline = attr.IsUnderline;
                        isStrikeThrough = attr.IsStrikeThrough;
                        foreColor = attr.ForegroundColor;
                        backColor = attr.BackgroundColor;
                        contentColor = attr.ContentColor;
                        borderColor = attr.BorderColor;
                        alignment = attr.Alignment;
                        borderShape = attr.BorderShape;
                    }
                    else
                    {
                        // Once cleared, a string stays empty, because the IsNullOrEmpty test skips
                        // any further comparison. For example, fonts "A", "A", "B" give empty,
                        // while "A", "A" keep "A".
                        if (!string.IsNullOrEmpty(fontName) && !fontName.Equals(attr.FontName))
                        {
                            fontName = string.Empty;
                        }

                        // Sizes 12, 12 keep 12. Sizes 12, 14 give -1, and a later 12 can't restore
                        // it.
                        if (fontSize != -1.0)
                        {
                            if (fontSize != attr.FontSize)
                            {
                                fontSize = -1.0;
                            }
                        }

                        if (alignment != -1)
                        {
                            if (alignment != attr.Alignment)
                            {
                                alignment = -1;
                            }
                        }

                        // Border shape uses the same -1 rule as alignment: it survives only while
                        // every item so far has had the same shape.
                        if(borderShape != -1 && borderShape != attr.BorderShape)
                        {
                            borderShape = -1;
                        }

                        // Flags are ANDed: bold stays true only if every item is bold. One item
                        // that is not bold makes the merged flag false.
                        isBold = isBold && attr.IsBold;
                        isItalic = isItalic && attr.IsItalic;
                        isUnderline = isUnderline && attr.IsUnderline;
                        isStrikeThrough = isStrikeThrough && attr.IsStrikeThrough;

                        if (!string.IsNullOrEmpty(foreColor) && !foreColor.Equals(attr.ForegroundColor))
                        {
                            foreColor = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(backColor) && !backColor.Equals(attr.BackgroundColor))
                        {
                            backColor = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(contentColor) && !contentColor.Equals(attr.ContentColor))
                        {
                            contentColor = string.Empty;
                        }
                        if (!string.IsNullOrEmpty(borderColor) && !borderColor.Equals(attr.BorderColor))
                        {
                            borderColor = string.Empty;
                        }
                    }

                    ++tag;
                }
            }

            // The result carries font, flags, content and border colour, alignment and border
            // shape. Its other properties keep the constructor defaults.
            var commonAttr = new CustomAttribute(fontName, fontSize, isBold, isItalic, isUnderline, isStrikeThrough);
            // These are set after the constructor has re-enabled AttributeChanged, but the new
            // instance has no subscribers yet, so nothing is sent.
            commonAttr.ContentColor = contentColor;
            commonAttr.BorderColor = borderColor;

            commonAttr.Alignment = alignment;
            commonAttr.BorderShape = borderShape;

            return commonAttr;
        }

        public CustomAttribute(string fontName, double fontSize, bool isBold, bool isItalic, bool isUnderline, bool isStrikeThrough)
        {
            // AttributeChanged is suppressed while the six values load and re-enabled afterwards.
            // PropertyChanged still fires, but it can't have subscribers inside the constructor.
            this.NeedSendChangedMessage = false;
            this.FontName = fontName;
            this.FontSize = fontSize;
            this.IsBold = isBold;
            this.IsItalic = isItalic;
            this.IsUnderline = isUnderline;
            this.IsStrikeThrough = isStrikeThrough;

            this.NeedSendChangedMessage = true;
        }

        public void UpdateData(CustomAttribute customAttribute)
        {
            // A null argument leaves this instance unchanged.
            if (customAttribute != null)
            {
                // Suppression ends by setting NeedSendChangedMessage to true, not to its earlier
                // value, so a caller that had turned messages off finds them on again afterwards.
                this.NeedSendChangedMessage = false;
                this.FontName = customAttribute.FontName;
                this.FontSize = customAttribute.FontSize;
                this.IsBold = customAttribute.IsBold;
                this.IsItalic = customAttribute.IsItalic;
                this.IsUnderline = customAttribute.IsUnderline;
                this.IsStrikeThrough = customAttribute.IsStrikeThrough;
                string foreground = customAttribute.ForegroundColor;
                // An empty foreground, or one that exactly equals BlackColor, is replaced by
                // SelectedForeground. Any other colour is copied as is.
                if (string.IsNullOrEmpty(foreground) || foreground.Equals(CustomAttribute.BlackColor))
                {
                    this.ForegroundColor = CustomAttribute.SelectedForeground;
                }
                else
                {
                    this.ForegroundColor = foreground;
                }
                string background = customAttribute.BackgroundColor;
                // The background falls back to SelectedBackground only when it is empty. No colour
                // value is treated as special here.
                if (string.IsNullOrEmpty(background))
                {
                    this.BackgroundColor = CustomAttribute.SelectedBackground;
                }
                else
                {
                    this.BackgroundColor = background;
                }

                // The alignment, size and colour values below are copied as they are, including -1
                // and empty-string defaults.
                this.Alignment = customAttribute.Alignment;
                this.HorizontalAlignment = customAttribute.HorizontalAlignment;
                this.VerticalAlignment = customAttribute.VerticalAlignment;
                this.RowHeight = customAttribute.RowHeight;
                this.ColumnWidth = customAttribute.ColumnWidth;
                this.ContentColor = customAttribute.ContentColor;
                this.BorderColor = customAttribute.BorderColor;
                this.NeedSendChangedMessage = true;
            }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public CustomAttribute Clone()
        {
            // Shallow copy of every field, including the event delegates, so the clone starts with
            // the same PropertyChanged and AttributeChanged subscribers.
            return MemberwiseClone() as CustomAttribute;
        }
    }
}
