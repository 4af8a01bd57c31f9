/*
 * Converts formatting spans between the editor-side Info classes and the stored Model classes,
 * maps alignment and attribute-change enums, and reads or writes link and formula lists as JSON.
 * Every Convert method builds a new object around a fresh Range and swallows any exception; the
 * result is null when the failure comes before the new object is assigned. The CopyData methods
 * overwrite an existing object in place and return at once when either argument is null. The JSON
 * helpers call the Convert methods for each item, and they log parse or serialize failures instead
 * of rethrowing.
 */
using ELLEDEX.Business.Model.Basic;
using ELLEDEX.Business.Model.Font;
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ELLEDEX.Infrastructure.Log;
using ELLEDEX.Business.Model.Table;
using ELLEDEX.Business.Model.Link;
using ELLEDEX.Business.Model.Formula;

namespace ELLEDEX.Mind.FormulaLib.Commons
{
    public class Convertor
    {
        #region 链接相关
        public static LinkInfo ConvertLinkModelToLinkInfo(LinkModel linkModel)
        {
            // A null model, or a null LinkText, throws inside the try, so the method returns null
            // instead of a LinkInfo. The optional path, node id and URI may be null and then stay
            // null.
            LinkInfo linkInfo = null;
            try
            {
                // The Range is rebuilt from Location and Length, not taken over as an object, so
                // the info and the model never hold the same Range reference.
                linkInfo = new LinkInfo(linkModel.LinkText.Clone() as string, new Range(linkModel.LinkRange.Location, linkModel.LinkRange.Length));
                linkInfo.LinkPath = linkModel.LinkPath?.Clone() as string;
                linkInfo.LinkNodeId = linkModel.LinkNodeId?.Clone() as string;
                linkInfo.LinkUri = linkModel.LinkUri?.Clone() as string;
                linkInfo.Lost = linkModel.LinkIsLost;
            }
            catch (Exception)
            { }

            return linkInfo;
        }

        public static LinkModel ConvertLinkInfoToLinkModel(LinkInfo linkInfo)
        {
            // The new LinkModel is assigned before any field of linkInfo is read. A null linkInfo
            // or a null Link therefore yields an empty LinkModel rather than null.
            LinkModel linkModel = null;
            try
            {
                linkModel = new LinkModel();
                linkModel.LinkText = linkInfo.Link.Clone() as string;
                linkModel.LinkRange = new Range(linkInfo.LinkRange.Location, linkInfo.LinkRange.Length);
                linkModel.LinkPath = linkInfo.LinkPath?.Clone() as string;
                linkModel.LinkNodeId = linkInfo.LinkNodeId?.Clone() as string;
                linkModel.LinkUri = linkInfo.LinkUri?.Clone() as string;
                linkModel.LinkIsLost = linkInfo.Lost;
            }
            catch (Exception)
            { }

            return linkModel;
        }
        public static void CopyDataFromLinkModel2LinkInfo(LinkModel linkModel, LinkInfo linkInfo)
        {
            // Overwrites the link fields of an existing LinkInfo in place. A null on either side
            // returns without changing anything.
            if (linkModel == null)
            {
                return;
            }

            if (linkInfo == null)
            {
                return;
            }

            // Exceptions are swallowed here. Because LinkText is read first, a null LinkText
            // leaves linkInfo untouched, while a failure later in the block leaves the fields
            // written before it already overwritten.
            try
            {

                linkInfo.Link = linkModel.LinkText.Clone() as string;
                linkInfo.LinkRange = new Range(linkModel.LinkRange.Location, linkModel.LinkRange.Length);
                linkInfo.LinkPath = linkModel.LinkPath?.Clone() as string;
                linkInfo.LinkNodeId = linkModel.LinkNodeId?.Clone() as string;
                linkInfo.LinkUri = linkModel.LinkUri?.Clone() as string;
                linkInfo.Lost = linkModel.LinkIsLost;
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 字体样式相关
        /// <summary>
        /// 转换字体样式model到字体样式info
        /// </summary>
        /// <param name="textAttributeModel"></param>
        /// <returns></returns>
        public static TextAttributeInfo ConvertTextAttributeModelToTextAttributeInfo(TextAttributeModel textAttributeModel)
        {
            // A null model throws on its Range read and the method returns null. FName may be
            // null, while FSize and FStyle are copied by assignment.
            TextAttributeInfo textAttributeInfo = null;
            try
            {
                textAttributeInfo = new TextAttributeInfo()
                {
                    Range = new Range(textAttributeModel.Range.Location, textAttributeModel.Range.Length),
                    FName = textAttributeModel.FName?.Clone() as string,
                    FSize = textAttributeModel.FSize,
                    FStyle = textAttributeModel.FStyle
                };
            }
            catch (Exception)
            { }

            return textAttributeInfo;
        }

        /// <summary>
        /// 转换字体样式info到字体样式model
        /// </summary>
        /// <param name="textAttributeInfo"></param>
        /// <returns></returns>
        public static TextAttributeModel ConvertTextAttributeInfoToTextAttributeModel(TextAttributeInfo textAttributeInfo)
        {
            // Mirror of the model-to-info conversion: the same four fields, a freshly built Range,
            // and null on any failure.
            TextAttributeModel textAttributeModel = null;
            try
            {
                textAttributeModel = new TextAttributeModel()
                {
                    Range = new Range(textAttributeInfo.Range.Location, textAttributeInfo.Range.Length),
                    FName = textAttributeInfo.FName?.Clone() as string,
                    FSize = textAttributeInfo.FSize,
                    FStyle = textAttributeInfo.FStyle
                };
            }
            catch (Exception)
            { }

            return textAttributeModel;
        }
        /// <summary>
        /// 转换字体样式info到字体样式model
        /// </summary>
        /// <param name="textAttributeModel"></param>
        /// <param name="textAttributeInfo"></param>
        public static void CopyDataFromAttributeModelToAttributeInfo(TextAttributeModel textAttributeModel, TextAttributeInfo textAttributeInfo)
        {
            // Does nothing if either argument is null. Otherwise it replaces the range, font name,
            // size and style of the existing info, in that order.
            if (textAttributeModel == null)
            {
                return;
            }

            if (textAttributeInfo == null)
            {
                return;
            }

            try
            {
                textAttributeInfo.Range = new Range(textAttributeModel.Range.Location, textAttributeModel.Range.Length);
                textAttributeInfo.FName = textAttributeModel.FName?.Clone() as string;
                textAttributeInfo.FSize = textAttributeModel.FSize;
                textAttributeInfo.FStyle = textAttributeModel.FStyle;
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 字体颜色相关
        /// <summary>
        /// 转换字体颜色model到字体颜色info
        /// </summary>
        /// <param name="fgColorModel"></param>
        /// <returns></returns>
        public static FgColorInfo ConvertFgColorModelToFgColorInfo(FgColorModel fgColorModel)
        {
            // A null model throws on its Range read and the method returns null. A null FColor is
            // allowed and stays null.
            FgColorInfo fgColorInfo = null;
            try
            {
                fgColorInfo = new FgColorInfo()
                {
                    Range = new Range(fgColorModel.Range.Location, fgColorModel.Range.Length),
                    FColor = fgColorModel.FColor?.Clone() as string
                };
            }
            catch (Exception)
            { }

            return fgColorInfo;
        }

        /// <summary>
        /// 转换字体颜色info到字体颜色model
        /// </summary>
        /// <param name="fgColorInfo"></param>
        /// <returns></returns>
        public static FgColorModel ConvertFgColorInfoToFgColorModel(FgColorInfo fgColorInfo)
        {
            // Same pattern in the other direction: a fresh Range and the colour string, with null
            // returned on failure.
            FgColorModel fgColorModel = null;
            try
            {
                fgColorModel = new FgColorModel()
                {
                    Range = new Range(fgColorInfo.Range.Location, fgColorInfo.Range.Length),
                    FColor = fgColorInfo.FColor?.Clone() as string
                };
            }
            catch (Exception)
            { }

            return fgColorModel;
        }

        /// <summary>
        /// 复制fgColorModel的数据到fgColorInfo
        /// </summary>
        /// <param name="fgColorModel"></param>
        /// <param name="fgColorInfo"></param>
        public static void CopyDataFromFgColorModelToFgColorInfo(FgColorModel fgColorModel, FgColorInfo fgColorInfo)
        {
            // Same in-place pattern as the other CopyData methods: null arguments return early,
            // and exceptions inside the block are swallowed.
            if (fgColorModel == null)
            {
                return;
            }

            if (fgColorInfo == null)
            {
                return;
            }

            try
            {
                fgColorInfo.Range = new Range(fgColorModel.Range.Location, fgColorModel.Range.Length);
                fgColorInfo.FColor = fgColorModel.FColor?.Clone() as string;
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 背景颜色相关
        /// <summary>
        /// 转换背景颜色model到背景颜色info
        /// </summary>
        /// <param name="bgColorModel"></param>
        /// <returns></returns>
        public static BgColorInfo ConvertBgColorModelToBgColorInfo(BgColorModel bgColorModel)
        {
            // Background counterpart of the foreground conversion. A null model returns null, and
            // a null BColor stays null.
            BgColorInfo bgColorInfo = null;
            try
            {
                bgColorInfo = new BgColorInfo()
                {
                    Range = new Range(bgColorModel.Range.Location, bgColorModel.Range.Length),
                    BColor = bgColorModel.BColor?.Clone() as string
                };
            }
            catch (Exception)
            { }

            return bgColorInfo;
        }

        /// <summary>
        /// 转换背景颜色info到背景颜色model
        /// </summary>
        /// <param name="bgColorInfo"></param>
        /// <returns></returns>
        public static BgColorModel ConvertBgColorInfoToBgColorModel(BgColorInfo bgColorInfo)
        {
            // Builds a BgColorModel from the info's Range bounds and colour. A null info returns
            // null.
            BgColorModel bgColorModel = null;
            try
            {
                bgColorModel = new BgColorModel()
                {
                    Range = new Range(bgColorInfo.Range.Location, bgColorInfo.Range.Length),
                    BColor = bgColorInfo.BColor?.Clone() as string
                };
            }
            catch (Exception)
            { }

            return bgColorModel;
        }

        public static void CopyDataFromBgColorModelToBgColorInfo(BgColorModel bgColorModel, BgColorInfo bgColorInfo)
        {
            // Overwrites the Range and colour of an existing BgColorInfo. A null on either side
            // returns early.
            if (bgColorModel == null)
            {
                return;
            }

            if (bgColorInfo == null)
            {
                return;
            }

            try
            {
                bgColorInfo.Range = new Range(bgColorModel.Range.Location, bgColorModel.Range.Length);
                bgColorInfo.BColor = bgColorModel.BColor?.Clone() as string;
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 线条相关
        /// <summary>
        /// 转换线条models到线条info
        /// </summary>
        /// <param name="markLineModel"></param>
        /// <returns></returns>
        public static MarkLineInfo ConvertMarkLineModelToMarkLineInfo(MarkLineModel markLineModel)
        {
            MarkLineInfo markLineInfo = null;
            try
            {
                // Location and Length are read into a new Range, which is passed with the
                // underline and strike-through flags to the MarkLineInfo constructor. A null model
                // returns null.
                markLineInfo = new MarkLineInfo(new Range(markLineModel.Range.Location, markLineModel.Range.Length), markLineModel.UnderLineExist, markLineModel.StrikeThroughExist);
            }
            catch (Exception)
            { }

            return markLineInfo;
        }
        /// <summary>
        /// 转换线条info到线条model
        /// </summary>
        /// <param name="markLineInfo"></param>
        /// <returns></returns>
        public static MarkLineModel ConvertMarkLineInfoToMarkLineModel(MarkLineInfo markLineInfo)
        {
            MarkLineModel markLineModel = null;
            try
            {
                // Same in the other direction, through the MarkLineModel constructor.
                markLineModel = new MarkLineModel(new Range(markLineInfo.Range.Location, markLineInfo.Range.Length), markLineInfo.UnderLineExist, markLineInfo.StrikeThroughExist);
            }
            catch (Exception)
            { }

            return markLineModel;
        }
        /// <summary>
        /// 转换线条模型到线条模型info
        /// </summary>
        /// <param name="markLineModel"></param>
        /// <param name="markLineInfo"></param>
        public void CopyDataFromMarkLineModelToMarkLineInfo(MarkLineModel markLineModel, MarkLineInfo markLineInfo)
        {
            // Unlike the other CopyData methods, this one is an instance method, so callers need a
            // Convertor object. Null arguments return early.
            if (markLineModel == null)
            {
                return;
            }

            if (markLineInfo == null)
            {
                return;
            }

            try
            {
                // The Range is built completely before any field of markLineInfo is written, so a
                // failure while reading the model leaves the info unchanged.
                markLineInfo.Range = new Range(markLineModel.Range.Location, markLineModel.Range.Length);
                markLineInfo.UnderLineExist = markLineModel.UnderLineExist;
                markLineInfo.StrikeThroughExist = markLineModel.StrikeThroughExist;
            }
            catch (Exception)
            { }
        }
        #endregion
        #region 对齐方式相关
        public static CellHorizontalAlignment ConvertHorizontalAlignmentToTextAligment(System.Windows.TextAlignment textAlignment)
        {
            // Maps WPF TextAlignment one-to-one onto the cell alignment. Any value outside the
            // four named cases falls back to Justify.
            switch (textAlignment)
            {
                case System.Windows.TextAlignment.Left:
                    return CellHorizontalAlignment.Left;
                case System.Windows.TextAlignment.Right:
                    return CellHorizontalAlignment.Right;
                case System.Windows.TextAlignment.Center:
                    return CellHorizontalAlignment.Center;
                case System.Windows.TextAlignment.Justify:
                    return CellHorizontalAlignment.Justify;
                default:
                    return CellHorizontalAlignment.Justify;
            }
        }

        public static System.Windows.TextAlignment ConvertHorizontalAlignmentToTextAligment(CellHorizontalAlignment horizontalAlignment)
        {
            // This reverse mapping is an overload distinguished by parameter type. Justify and
            // unknown values both become Left, so Justify turns into Left on a round trip through
            // the two methods.
            switch (horizontalAlignment)
            {
                case CellHorizontalAlignment.Left:
                    return System.Windows.TextAlignment.Left;
                case CellHorizontalAlignment.Center:
                    return System.Windows.TextAlignment.Center;
                case CellHorizontalAlignment.Right:
                    return System.Windows.TextAlignment.Right;
                case CellHorizontalAlignment.Justify:
                    return System.Windows.TextAlignment.Left;
                default:
                    return System.Windows.TextAlignment.Left;
            }
        }
        #endregion
        #region 辅助功能类型相关
        public static AttributeType GetAttributeTypeWithAttributeChangeType(AttributeChangeType changeType)
        {
            // Groups change types by the kind of span they edit: underline and strike-through
            // share Markline, and every font name, size and style change shares Font. Unlisted
            // change types, such as ContentColor or Alignment, keep this initial Foreground.
            var attrType = AttributeType.Foreground;
            switch (changeType)
            {
                case AttributeChangeType.ForegroundColor:
                   attrType = AttributeType.Foreground;
                    break;
                case AttributeChangeType.BackgroundColor:
                    attrType = AttributeType.Background;
                    break;
                case AttributeChangeType.FontMarkLineUnderline:
                case AttributeChangeType.FontMarkLineStrikeThrough:
                    attrType = AttributeType.Markline;
                    break;
                case AttributeChangeType.FontName:
                case AttributeChangeType.FontSize:
                case AttributeChangeType.FontSizeIncrease:
                case AttributeChangeType.FontSizeDecrease:
                case AttributeChangeType.FontStyleBold:
                case AttributeChangeType.FontStyleItalic:
                    attrType = AttributeType.Font;
                    break;
                default:
                    break;
            }

            return attrType;
        }
        #endregion
        #region 字符串相关
        public static List<LinkInfo> StringToLinkInfos(string str)
        {
            // Null or empty input returns an empty list, never null.
            List<LinkInfo> linkInfos = new List<LinkInfo>();
            if (!string.IsNullOrEmpty(str))
            {
                try
                {
                    // Each element goes through ConvertLinkModelToLinkInfo, which swallows its own
                    // errors, so a bad element adds a null entry instead of stopping the loop.
                    // Only a malformed JSON document reaches the catch, and it leaves the list
                    // empty.
                    var linkModels = Newtonsoft.Json.JsonConvert.DeserializeObject<List<LinkModel>>(str);
                    foreach (var item in linkModels)
                    {
                        LinkInfo linkInfo = ConvertLinkModelToLinkInfo(item);
                        linkInfos.Add(linkInfo);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("链接信息解析失败！", ex);
                }
            }

            return linkInfos;
        }

        public static string LinkInfosToString(List<LinkInfo> linkInfos)
        {
            // Returns an empty string when serialization fails or linkInfos is null, whereas an
            // empty list serializes as "[]".
            List<LinkModel> linkModels = new List<LinkModel>();
            string objectString = "";
            try
            {
                foreach (LinkInfo linkInfo in linkInfos)
                {
                    // A null entry converts to an empty LinkModel, not null, because that
                    // conversion creates the model before reading the info.
                    LinkModel linkModel = ConvertLinkInfoToLinkModel(linkInfo);
                    linkModels.Add(linkModel);
                }
                objectString = Newtonsoft.Json.JsonConvert.SerializeObject(linkModels);
            }
            catch (Exception ex)
            {
                Logger.LogException("序列化Link信息出错", ex);
            }
            return objectString;
        }

        public static List<FormulaContentInfo> StringToFormulaContentInfos(string str)
        {
            // Null or empty input returns an empty list. Each FormulaModel adds its formulaLatex
            // as Latex and its formulaLocation as Index, in JSON array order.
            List<FormulaContentInfo> formulaContentInfos = new List<FormulaContentInfo>();
            if (!string.IsNullOrEmpty(str))
            {
                try
                {
                    // A parse failure is logged and returns whatever was added before it. Because
                    // deserialization happens before the loop, that means an empty list.
                    var formulaModels = Newtonsoft.Json.JsonConvert.DeserializeObject<List<FormulaModel>>(str);
                    foreach (var item in formulaModels)
                    {
                        FormulaContentInfo info = new FormulaContentInfo();
                        info.Latex = item.formulaLatex;
                        info.Index = item.formulaLocation;
                        formulaContentInfos.Add(info);
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogException("解析公式信息出错", ex);
                }
            }

            return formulaContentInfos;
        }
        #endregion
    }
}
