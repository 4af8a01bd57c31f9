/*
 * Tests of CustomAttribute: notifications, fit events, merging, loading and cloning of a
 * selection's formatting state, then the message switch and the colour rules.
 */
using System.Collections.Generic;
using ELLEDEX.Mind.FormulaLib.Commons;
using Xunit;

namespace ELLEDEX.Mind.FormulaLib.Commons.Tests
{
    public class CustomAttributeTests
    {
        /// <summary>
        /// Both events feed one list, so the tests can check how property and change notifications
        /// interleave; each entry records the property name or the change type.
        /// </summary>
        private static List<string> Record(CustomAttribute attribute)
        {
            var events = new List<string>();
            attribute.PropertyChanged += (sender, e) => events.Add("property " + e.PropertyName);
            attribute.AttributeChanged += (sender, changeType) => events.Add("change " + changeType);
            return events;
        }

        [Fact]
        public void SelectionStateNotifiesMergesLoadsAndClones()
        {
            var attribute = new CustomAttribute();
            List<string> events = Record(attribute);

            // The first assignment raises PropertyChanged and then AttributeChanged; the repeat
            // with an equal value raises neither.
            attribute.FontName = "Arial";
            attribute.FontName = "Arial";
            // IsStrikeThrough reports its change as FontMarkLineStrikeThrough, not under its own
            // name.
            attribute.IsStrikeThrough = true;
            attribute.RowHeight = 20.0;
            // The fit calls raise only AttributeChanged, with no PropertyChanged before it.
            attribute.OnFitRowHeight();
            attribute.OnFitColumnWidth();
            Assert.Equal(new[] { "property FontName", "change FontName", "property IsStrikeThrough", "change FontMarkLineStrikeThrough", "property RowHeight", "change RowHeight", "change FitToRowHeight", "change FitToColumnWidth" }, events);

            // When every item agrees, the merge keeps each shared value.
            var merged = CustomAttribute.CombineAttributes(new List<CustomAttribute> { new CustomAttribute("Arial", 12.0, true, false, false, true), new CustomAttribute("Arial", 12.0, true, false, false, true) });
            Assert.Equal(new object[] { "Arial", 12.0, true, false, false, true }, new object[] { merged.FontName, merged.FontSize, merged.IsBold, merged.IsItalic, merged.IsUnderline, merged.IsStrikeThrough });

            var source = new CustomAttribute("Times", 9.0, false, true, true, false) { ForegroundColor = "#FF0000FF", BackgroundColor = "#FF00FF00", VerticalAlignment = 2, ColumnWidth = 30.0 };
            events.Clear();
            // UpdateData copies the source without any AttributeChanged; the source's unset
            // RowHeight of -1.0 replaces the 20.0 set earlier, and the true strike-through is
            // overwritten with false.
            attribute.UpdateData(source);
            Assert.DoesNotContain(events, e => e.StartsWith("change"));
            Assert.Equal(new object[] { "Times", 9.0, true, false, "#FF0000FF", "#FF00FF00", 2, 30.0, -1.0 }, new object[] { attribute.FontName, attribute.FontSize, attribute.IsItalic, attribute.IsStrikeThrough, attribute.ForegroundColor, attribute.BackgroundColor, attribute.VerticalAlignment, attribute.ColumnWidth, attribute.RowHeight });
            Assert.True(attribute.NeedSendChangedMessage);

            // Editing the clone leaves the original's size alone, yet the handlers attached to the
            // original still record the clone's events, so the clone carries over the subscribers.
            CustomAttribute clone = attribute.Clone();
            events.Clear();
            clone.FontSize = 11.0;
            Assert.Equal(9.0, attribute.FontSize);
            Assert.Equal(new[] { "property FontSize", "change FontSize" }, events);
        }

        [Fact]
        public void MessageSwitchStopsAttributeChangedButNotPropertyChangedOrFitEvents()
        {
            var attribute = new CustomAttribute();
            List<string> events = Record(attribute);
            // With the switch off, PropertyChanged still fires for BorderShape and
            // OnFitColumnWidth still raises its change, but the BorderShape change message is held
            // back.
            attribute.NeedSendChangedMessage = false;

            attribute.BorderShape = 3;
            attribute.OnFitColumnWidth();

            Assert.Equal(new[] { "property BorderShape", "change FitToColumnWidth" }, events);
        }

        [Fact]
        public void ColoursRefuseEmptyValuesButRepeatTheChangeMessage()
        {
            var attribute = new CustomAttribute();
            List<string> events = Record(attribute);

            // Setting an equal colour again repeats AttributeChanged without a second
            // PropertyChanged, unlike FontName; an empty or null colour is refused, keeping the
            // old value and raising nothing.
            attribute.ForegroundColor = "#FF112233";
            attribute.ForegroundColor = "#FF112233";
            attribute.ForegroundColor = "";
            attribute.BackgroundColor = "#FF445566";
            attribute.BackgroundColor = "#FF445566";
            attribute.BackgroundColor = null;

            Assert.Equal("#FF112233", attribute.ForegroundColor);
            Assert.Equal("#FF445566", attribute.BackgroundColor);
            Assert.Equal(new[] { "property ForegroundColor", "change ForegroundColor", "change ForegroundColor", "property BackgroundColor", "change BackgroundColor", "change BackgroundColor" }, events);
        }

        [Fact]
        public void CombineKeepsOnlyWhatEveryItemShares()
        {
            // Fields are chosen so some agree across all three items and some differ in just one.
            var first = new CustomAttribute("A", 12.0, true, true, false, false) { ContentColor = "c", BorderColor = "b", Alignment = 1, BorderShape = 2 };
            var second = new CustomAttribute("A", 14.0, true, false, false, false) { ContentColor = "c", BorderColor = "x", Alignment = 1, BorderShape = 3 };
            var third = new CustomAttribute("B", 12.0, true, true, false, false) { ContentColor = "c", BorderColor = "b", Alignment = 1, BorderShape = 2 };

            var merged = CustomAttribute.CombineAttributes(new List<CustomAttribute> { first, second, third });

            // Shared values survive, such as bold true, content colour "c" and alignment 1; a
            // mismatch clears the field to "" for strings, -1.0 for sizes, false for flags and -1
            // for integers. For example, sizes 12, 14 and 12 give -1.0.
            Assert.Equal(new object[] { "", -1.0, true, false, "c", "", 1, -1 }, new object[] { merged.FontName, merged.FontSize, merged.IsBold, merged.IsItalic, merged.ContentColor, merged.BorderColor, merged.Alignment, merged.BorderShape });
            // A null or empty list gives the same cleared values as items that share nothing.
            Assert.Equal(new object[] { "", -1.0, false, -1 }, new object[] { CustomAttribute.CombineAttributes(null).FontName, CustomAttribute.CombineAttributes(new List<CustomAttribute>()).FontSize, CustomAttribute.CombineAttributes(null).IsBold, CustomAttribute.CombineAttributes(null).Alignment });
        }

        [Fact]
        public void UpdateDataSubstitutesSelectionColours()
        {
            var attribute = new CustomAttribute();

            // Loading from a default attribute ends with the two colour strings shown here in
            // place of the source's own unset colours.
            attribute.UpdateData(new CustomAttribute());
            Assert.Equal(new[] { "#FFFF5353", "#FFFFF199" }, new[] { attribute.ForegroundColor, attribute.BackgroundColor });

            var black = new CustomAttribute { ForegroundColor = "#FF000000", BackgroundColor = "#FF000000" };
            var target = new CustomAttribute { NeedSendChangedMessage = false };
            // With both source colours "#FF000000", only the foreground is replaced; UpdateData
            // also turns NeedSendChangedMessage back on even though it was false.
            target.UpdateData(black);
            Assert.Equal(new[] { "#FFFF5353", "#FF000000" }, new[] { target.ForegroundColor, target.BackgroundColor });
            Assert.True(target.NeedSendChangedMessage);

            // A null source is tolerated and the foreground colour stays as it was.
            target.UpdateData(null);
            Assert.Equal("#FFFF5353", target.ForegroundColor);
        }
    }
}
