/*
 * Tests of Convertor: one per span kind, change-type grouping and JSON list, then the null,
 * early-return and malformed-document paths that those jobs rest on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ELLEDEX.Business.Model.Basic;
using ELLEDEX.Business.Model.Font;
using ELLEDEX.Business.Model.Link;
using ELLEDEX.Mind.FormulaLib.Commons;
using Xunit;

namespace ELLEDEX.Mind.FormulaLib.Commons.Tests
{
    public class ConvertorTests
    {
        /// <summary>
        /// Swaps Console.Error for a StringWriter while the action runs and returns what was
        /// written, because Logger.LogException reports failures there as the message, a space, the
        /// exception type's full name, a colon and the exception message.
        /// </summary>
        private static string CaptureError(Action action)
        {
            TextWriter original = Console.Error;
            var writer = new StringWriter();
            Console.SetError(writer);
            try
            {
                action();
            }
            finally
            {
                // The writer is put back in finally so an exception from the action cannot leave
                // the process-wide error stream redirected for later tests.
                Console.SetError(original);
            }

            return writer.ToString();
        }

        [Fact]
        public void LinkSpansConvertBothWaysAndCopy()
        {
            // Every field holds a non-default value, so a field that a conversion skipped would
            // show up as a mismatch.
            var model = new LinkModel { LinkText = "text", LinkRange = new Range(2, 4), LinkPath = "p", LinkNodeId = "n", LinkUri = "u", LinkIsLost = true };

            LinkInfo info = Convertor.ConvertLinkModelToLinkInfo(model);
            Assert.Equal(new object[] { "text", 2, 4, "p", "n", "u", true }, new object[] { info.Link, info.LinkRange.Location, info.LinkRange.Length, info.LinkPath, info.LinkNodeId, info.LinkUri, info.Lost });
            // The info gets a new Range object rather than the model's, so later edits to one
            // range leave the other alone.
            Assert.NotSame(model.LinkRange, info.LinkRange);

            LinkModel back = Convertor.ConvertLinkInfoToLinkModel(info);
            Assert.Equal(new object[] { "text", 2, 4, "p", "n", "u", true }, new object[] { back.LinkText, back.LinkRange.Location, back.LinkRange.Length, back.LinkPath, back.LinkNodeId, back.LinkUri, back.LinkIsLost });

            // The target starts with different text, range and path, so the assertion proves
            // CopyData overwrites each field in place instead of building a new object.
            var existing = new LinkInfo("old", new Range(0, 1)) { LinkPath = "old" };
            Convertor.CopyDataFromLinkModel2LinkInfo(model, existing);
            Assert.Equal(new object[] { "text", 2, 4, "p", "n", "u", true }, new object[] { existing.Link, existing.LinkRange.Location, existing.LinkRange.Length, existing.LinkPath, existing.LinkNodeId, existing.LinkUri, existing.Lost });
        }

        [Fact]
        public void FontSpansConvertBothWaysAndCopy()
        {
            var model = new TextAttributeModel { Range = new Range(1, 3), FName = "Arial", FSize = 10.5, FStyle = 2 };

            TextAttributeInfo info = Convertor.ConvertTextAttributeModelToTextAttributeInfo(model);
            Assert.Equal(new object[] { 1, 3, "Arial", 10.5, 2 }, new object[] { info.Range.Location, info.Range.Length, info.FName, info.FSize, info.FStyle });

            // The name is changed before converting back, showing that the model is built from the
            // info's current values and not from the original model.
            info.FName = "Times";
            TextAttributeModel back = Convertor.ConvertTextAttributeInfoToTextAttributeModel(info);
            Assert.Equal(new object[] { 1, 3, "Times", 10.5, 2 }, new object[] { back.Range.Location, back.Range.Length, back.FName, back.FSize, back.FStyle });

            // Only some fields start set; the copy fills all of them from the model.
            var existing = new TextAttributeInfo { Range = new Range(0, 0), FName = "x" };
            Convertor.CopyDataFromAttributeModelToAttributeInfo(model, existing);
            Assert.Equal(new object[] { 1, 3, "Arial", 10.5, 2 }, new object[] { existing.Range.Location, existing.Range.Length, existing.FName, existing.FSize, existing.FStyle });
        }

        [Fact]
        public void ForegroundSpansConvertBothWaysAndCopy()
        {
            var model = new FgColorModel { Range = new Range(5, 2), FColor = "#FF112233" };

            FgColorInfo info = Convertor.ConvertFgColorModelToFgColorInfo(model);
            Assert.Equal(new object[] { 5, 2, "#FF112233" }, new object[] { info.Range.Location, info.Range.Length, info.FColor });

            // The reverse direction starts from a fresh info, so nothing carries over from the
            // earlier conversion.
            FgColorModel back = Convertor.ConvertFgColorInfoToFgColorModel(new FgColorInfo { Range = new Range(7, 1), FColor = "#FF000000" });
            Assert.Equal(new object[] { 7, 1, "#FF000000" }, new object[] { back.Range.Location, back.Range.Length, back.FColor });

            // FColor starts null and is filled by the copy.
            var existing = new FgColorInfo { Range = new Range(0, 0) };
            Convertor.CopyDataFromFgColorModelToFgColorInfo(model, existing);
            Assert.Equal(new object[] { 5, 2, "#FF112233" }, new object[] { existing.Range.Location, existing.Range.Length, existing.FColor });
        }

        [Fact]
        public void BackgroundSpansConvertBothWaysAndCopy()
        {
            var model = new BgColorModel { Range = new Range(3, 6), BColor = "#FFFFF199" };

            BgColorInfo info = Convertor.ConvertBgColorModelToBgColorInfo(model);
            Assert.Equal(new object[] { 3, 6, "#FFFFF199" }, new object[] { info.Range.Location, info.Range.Length, info.BColor });

            BgColorModel back = Convertor.ConvertBgColorInfoToBgColorModel(new BgColorInfo(new Range(8, 2), "#FF00FF00"));
            Assert.Equal(new object[] { 8, 2, "#FF00FF00" }, new object[] { back.Range.Location, back.Range.Length, back.BColor });

            // The constructor's "old" colour and empty range are both replaced.
            var existing = new BgColorInfo(new Range(0, 0), "old");
            Convertor.CopyDataFromBgColorModelToBgColorInfo(model, existing);
            Assert.Equal(new object[] { 3, 6, "#FFFFF199" }, new object[] { existing.Range.Location, existing.Range.Length, existing.BColor });
        }

        [Fact]
        public void MarkLineSpansConvertBothWaysAndCopy()
        {
            var model = new MarkLineModel(new Range(4, 5), true, false);

            MarkLineInfo info = Convertor.ConvertMarkLineModelToMarkLineInfo(model);
            Assert.Equal(new object[] { 4, 5, true, false }, new object[] { info.Range.Location, info.Range.Length, info.UnderLineExist, info.StrikeThroughExist });

            MarkLineModel back = Convertor.ConvertMarkLineInfoToMarkLineModel(new MarkLineInfo(new Range(1, 2), false, true));
            Assert.Equal(new object[] { 1, 2, false, true }, new object[] { back.Range.Location, back.Range.Length, back.UnderLineExist, back.StrikeThroughExist });

            var existing = new MarkLineInfo(new Range(0, 0), false, true);
            // This copy is an instance method, unlike the static conversions, so it needs a
            // Convertor object.
            new Convertor().CopyDataFromMarkLineModelToMarkLineInfo(model, existing);
            Assert.Equal(new object[] { 4, 5, true, false }, new object[] { existing.Range.Location, existing.Range.Length, existing.UnderLineExist, existing.StrikeThroughExist });
        }

        [Fact]
        public void ChangeTypesMapToTheSpanKindTheyEdit()
        {
            Assert.Equal(AttributeType.Foreground, Convertor.GetAttributeTypeWithAttributeChangeType(AttributeChangeType.ForegroundColor));
            Assert.Equal(AttributeType.Background, Convertor.GetAttributeTypeWithAttributeChangeType(AttributeChangeType.BackgroundColor));
            Assert.Equal(AttributeType.Markline, Convertor.GetAttributeTypeWithAttributeChangeType(AttributeChangeType.FontMarkLineStrikeThrough));
            Assert.Equal(AttributeType.Font, Convertor.GetAttributeTypeWithAttributeChangeType(AttributeChangeType.FontSizeDecrease));
            // Alignment edits none of the four span kinds yet still gives Foreground, so a
            // Foreground result alone does not mean a colour edit.
            Assert.Equal(AttributeType.Foreground, Convertor.GetAttributeTypeWithAttributeChangeType(AttributeChangeType.Alignment));
        }

        [Fact]
        public void LinkListRoundTripsThroughJsonAndMalformedDocumentIsLogged()
        {
            // The second link leaves path, node id and URI unset, checking that missing optional
            // fields come back as null after the round trip.
            var links = new List<LinkInfo>
            {
                new LinkInfo("first", new Range(0, 5)) { LinkPath = "a/b", LinkNodeId = "7", LinkUri = "https://example.org/" },
                new LinkInfo("second", new Range(9, 6)) { Lost = true }
            };

            // Written to JSON and read back; the LinkInfo fields reappear under the LinkModel
            // names, such as Lost under LinkIsLost.
            List<LinkInfo> read = Convertor.StringToLinkInfos(Convertor.LinkInfosToString(links));

            Assert.Equal(2, read.Count);
            Assert.Equal(new object[] { "first", 0, 5, "a/b", "7", "https://example.org/", false }, new object[] { read[0].Link, read[0].LinkRange.Location, read[0].LinkRange.Length, read[0].LinkPath, read[0].LinkNodeId, read[0].LinkUri, read[0].Lost });
            Assert.Equal(new object[] { "second", 9, 6, null, true }, new object[] { read[1].Link, read[1].LinkRange.Location, read[1].LinkRange.Length, read[1].LinkPath, read[1].Lost });

            List<LinkInfo> bad = null;
            // The document is cut off mid-object, so parsing fails; the call returns an empty list
            // instead of null or throwing, and the log line begins with a fixed prefix and then a
            // Newtonsoft.Json exception type name.
            string error = CaptureError(() => bad = Convertor.StringToLinkInfos("[{\"LinkText\":"));
            Assert.Empty(bad);
            Assert.StartsWith("链接信息解析失败！ Newtonsoft.Json.", error);
        }

        [Fact]
        public void FormulaListIsReadFromJsonAndMalformedDocumentIsLogged()
        {
            // Keys follow FormulaModel's member names: formulaLatex becomes Latex and
            // formulaLocation becomes Index; the list keeps the document's order, so index 4 comes
            // before index 1.
            List<FormulaContentInfo> formulas = Convertor.StringToFormulaContentInfos("[{\"formulaLatex\":\"x^2\",\"formulaLocation\":4},{\"formulaLatex\":\"\\\\sqrt{y}\",\"formulaLocation\":1}]");

            Assert.Equal(new object[] { "x^2", 4, "\\sqrt{y}", 1 }, new object[] { formulas[0].Latex, formulas[0].Index, formulas[1].Latex, formulas[1].Index });

            List<FormulaContentInfo> bad = null;
            // A single object where an array is expected counts as malformed: the result is an
            // empty list and the failure is logged with the formula prefix.
            string error = CaptureError(() => bad = Convertor.StringToFormulaContentInfos("{\"formulaLatex\":\"x\"}"));
            Assert.Empty(bad);
            Assert.StartsWith("解析公式信息出错 Newtonsoft.Json.", error);
        }

        [Fact]
        public void ConversionsOfNullGiveNullExceptTheEmptyLinkModel()
        {
            // Every conversion here returns null for a null argument.
            Assert.Null(Convertor.ConvertLinkModelToLinkInfo(null));
            Assert.Null(Convertor.ConvertTextAttributeModelToTextAttributeInfo(null));
            Assert.Null(Convertor.ConvertTextAttributeInfoToTextAttributeModel(null));
            Assert.Null(Convertor.ConvertFgColorModelToFgColorInfo(null));
            Assert.Null(Convertor.ConvertFgColorInfoToFgColorModel(null));
            Assert.Null(Convertor.ConvertBgColorModelToBgColorInfo(null));
            Assert.Null(Convertor.ConvertBgColorInfoToBgColorModel(null));
            Assert.Null(Convertor.ConvertMarkLineModelToMarkLineInfo(null));
            Assert.Null(Convertor.ConvertMarkLineInfoToMarkLineModel(null));

            // The exception: converting a null LinkInfo gives a fresh LinkModel whose fields are
            // all unset.
            LinkModel empty = Convertor.ConvertLinkInfoToLinkModel(null);
            Assert.NotNull(empty);
            Assert.Null(empty.LinkText);
            Assert.Null(empty.LinkRange);
        }

        [Fact]
        public void CopyDataReturnsEarlyOnNullAndKeepsInfoWhenModelTextIsNull()
        {
            var range = new Range(1, 1);
            var link = new LinkInfo("keep", range);
            // A null model leaves the target untouched.
            Convertor.CopyDataFromLinkModel2LinkInfo(null, link);
            // A model with null LinkText is ignored as a whole, so its non-null range and path are
            // not copied; the range stays the very same instance and the path stays null.
            Convertor.CopyDataFromLinkModel2LinkInfo(new LinkModel { LinkRange = new Range(5, 5), LinkPath = "new" }, link);
            // A null target is tolerated and nothing is thrown.
            Convertor.CopyDataFromLinkModel2LinkInfo(new LinkModel { LinkText = "x" }, null);
            Assert.Equal("keep", link.Link);
            Assert.Same(range, link.LinkRange);
            Assert.Null(link.LinkPath);

            var font = new TextAttributeInfo { Range = range, FName = "keep" };
            // Each of the other copies also returns early on a null model, so each "keep" value
            // survives.
            Convertor.CopyDataFromAttributeModelToAttributeInfo(null, font);
            var fg = new FgColorInfo { Range = range, FColor = "keep" };
            Convertor.CopyDataFromFgColorModelToFgColorInfo(null, fg);
            var bg = new BgColorInfo(range, "keep");
            Convertor.CopyDataFromBgColorModelToBgColorInfo(null, bg);
            var mark = new MarkLineInfo(range, true, true);
            new Convertor().CopyDataFromMarkLineModelToMarkLineInfo(null, mark);
            // A mark-line model with a null Range is ignored entirely, so the target keeps both
            // true flags even though the model's flags are false.
            new Convertor().CopyDataFromMarkLineModelToMarkLineInfo(new MarkLineModel(null, false, false), mark);
            Assert.Equal(new object[] { "keep", "keep", "keep", true, true }, new object[] { font.FName, fg.FColor, bg.BColor, mark.UnderLineExist, mark.StrikeThroughExist });
            Assert.Same(range, mark.Range);
        }

        [Fact]
        public void JsonListsOfNothingAndBadEntries()
        {
            // A null or empty document gives an empty list rather than null.
            Assert.Empty(Convertor.StringToLinkInfos(null));
            Assert.Empty(Convertor.StringToFormulaContentInfos(""));

            // An entry without LinkText becomes a null element instead of being dropped, so list
            // positions still match the document; Program prints a placeholder for such entries.
            List<LinkInfo> withBadEntry = Convertor.StringToLinkInfos("[{\"LinkRange\":{\"Location\":0,\"Length\":1}},{\"LinkText\":\"ok\",\"LinkRange\":{\"Location\":1,\"Length\":2}}]");
            Assert.Null(withBadEntry[0]);
            Assert.Equal("ok", withBadEntry[1].Link);

            string result = "x";
            // Serialising a null list throws NullReferenceException, which is logged; the method
            // then returns the empty string instead of passing the exception on.
            string error = CaptureError(() => result = Convertor.LinkInfosToString(null));
            Assert.Equal("", result);
            Assert.StartsWith("序列化Link信息出错 System.NullReferenceException", error);
        }
    }
}
