/*
 * Tests the Sdl verifier plug-in on the stubs: CreateDocument builds a four-unit bilingual
 * document, and Verify runs MSGrammarCheckerMain on it with a fresh settings bundle and collects
 * the messages. Describe turns each message into a string of unit, segment, texts and offsets for
 * comparison. Later tests give messages to the message plug-in, show its controls in real forms,
 * press their private buttons read through Field and check the edited segment; the last test
 * drives the settings page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sdl.Core.Settings;
using Sdl.DesktopEditor.EditorApi;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.FileTypeSupport.Framework.NativeApi;
using Sdl.MSGrammarChecker.Extended;
using Sdl.MSGrammarChecker.Extended.MessageUI;
using Sdl.Verification.Api;
using Xunit;

namespace Tests
{
    public class PlugInTests
    {
        /// <summary>
        /// With no tagged text, the segment is one text and after is unused; otherwise tagged sits
        /// in a &lt;b&gt; tag pair between before and after.
        /// </summary>
        private static Segment CreateSegment(string before, string tagged = null, string after = null)
        {
            var segment = new Segment();
            segment.Add(new Text(before));
            if (tagged != null)
            {
                var tagPair = new TagPair("<b>", "</b>");
                tagPair.Add(new Text(tagged));
                segment.Add(tagPair);
                segment.Add(new Text(after));
            }
            return segment;
        }

        /// <summary>
        /// Four paragraph units, one segment each: clean; one error; two errors, one crossing a tag; locked with an error
        /// </summary>
        private static BilingualDocument CreateDocument(string language = "en-US")
        {
            var document = new BilingualDocument(language);
            var targets = new[]
            {
                CreateSegment("He saw the cat."),
                CreateSegment("He saw ", "the the", " cat."),
                CreateSegment("He ate a apple and ", "saw the", " the pear."),
                CreateSegment("He saw the the cat.")
            };
            for (int i = 0; i < targets.Length; i++)
            {
                // Ids run from pu1/1 to pu4/4, so index 3 below is pu4.
                var unit = new ParagraphUnit(new ParagraphUnitId("pu" + (i + 1)));
                unit.SegmentPairs.Add(new SegmentPair(new SegmentId((i + 1).ToString()), targets[i]));
                document.ParagraphUnits.Add(unit);
            }
            document.ParagraphUnits[3].SegmentPairs[0].Properties.IsLocked = true;
            return document;
        }

        /// <summary>
        /// A new bundle starts each setting at its default; the stub bundle keeps one group per
        /// type, so a change made here is what later GetSettingsGroup calls return.
        /// </summary>
        private static List<MessageEventArgs> Verify(BilingualDocument document, Action<GrammarCheckerSettings> change = null)
        {
            var bundle = new SettingsBundle();
            change?.Invoke(bundle.GetSettingsGroup<GrammarCheckerSettings>());
            var messages = new List<MessageEventArgs>();
            new MSGrammarCheckerMain().Verify(document, bundle, messages.Add);
            return messages;
        }

        /// <summary>
        /// Gives "unit/segment text@offset-text@offset message", each text being the whole item at
        /// that end; the casts fail if an end lies on a tag.
        /// </summary>
        private static string Describe(MessageEventArgs message)
        {
            var from = message.FromLocation.ParagraphLocation;
            var upto = message.UptoLocation.ParagraphLocation;
            return string.Format("{0}/{1} {2}@{3}-{4}@{5} {6}", message.FromLocation.ParagrahUnitId, message.FromLocation.SegmentId,
                ((IText)from.Location.ItemAtLocation).Properties.Text, from.TextOffset,
                ((IText)upto.Location.ItemAtLocation).Properties.Text, upto.TextOffset, message.Message);
        }

        /// <summary>
        /// Reads a private field by name; if the field is renamed, GetField gives null and this
        /// throws.
        /// </summary>
        private static T Field<T>(object control, string name)
        {
            return (T)control.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(control);
        }

        [Fact]
        public void VerifyReportsEachErrorOfTheUnlockedSegments()
        {
            var messages = Verify(CreateDocument());
            // pu1 is clean, and locked pu4 is skipped. In pu3, "saw the" starts at 19, so "the
            // the" at 23-30 reads from offset 4 of the tag's text to offset 4 of " the pear.";
            // pu2's error ends with the tag's text, so its end shows as offset 0 of " cat.".
            Assert.Equal(new[]
            {
                "pu2/2 the the@0- cat.@0 Repeated Word",
                "pu3/3 He ate a apple and @7-He ate a apple and @14 Use \"an\" before a vowel",
                "pu3/3 saw the@4- the pear.@4 Repeated Word"
            }, messages.Select(Describe));
            Assert.All(messages, m => Assert.IsType<MSGrammarCheckerMessageData>(m.ExtendedData));
            // The checker's error comes along with the message; its Start counts in the joined
            // segment text, not in the text item.
            Assert.Equal(7, ((MSGrammarCheckerMessageData)messages[1].ExtendedData).ErrorDetails.Location.Start);
        }

        [Fact]
        public void VerifyFollowsTheSettings()
        {
            // Not skipping locked segments adds pu4's error to the three.
            Assert.Equal(4, Verify(CreateDocument(), s => s.skipLockedSegments = false).Count);

            // Without descriptions, a segment gives one message however many errors it has, so pu3
            // appears once, and no message carries extended data.
            var segmentMessages = Verify(CreateDocument(), s => s.ShowErrDesc = false);
            Assert.Equal(new[] { "pu2", "pu3" }, segmentMessages.Select(m => m.FromLocation.ParagrahUnitId.ToString()));
            Assert.All(segmentMessages, m => Assert.Null(m.ExtendedData));

            // Switched off during translation, no message is expected.
            Assert.Empty(Verify(CreateDocument(), s => s.ActivateDuringTranslation = false));

            // pu2 becomes a 100% match and pu3 a context match. By default all three errors stay;
            // skipping 100% matches leaves pu3's two, and skipping context matches leaves pu2's
            // one.
            var document = CreateDocument();
            document.ParagraphUnits[1].SegmentPairs[0].Properties.MatchPercent = 100;
            document.ParagraphUnits[2].SegmentPairs[0].Properties.IsContextMatch = true;
            Assert.Equal(3, Verify(document).Count);
            Assert.Equal(new[] { "pu3", "pu3" }, Verify(document, s => s.skipHundredPercentMatchSegments = true).Select(m => m.FromLocation.ParagrahUnitId.ToString()));
            Assert.Equal(new[] { "pu2" }, Verify(document, s => s.skipContextMatchSegments = true).Select(m => m.FromLocation.ParagrahUnitId.ToString()));
        }

        [Fact]
        public void VerifyTellsWhereWordHasNoGrammarForTheLanguage()
        {
            // Without grammar for the language, one initialization message with no location takes
            // the place of the segment errors.
            var message = Verify(CreateDocument("ru-RU")).Single();
            Assert.Equal("MS Word Grammar Checker initialization", message.Origin);
            Assert.Null(message.FromLocation);
        }

        [Fact]
        public void ThePlugInCreatesTheControlForEachMessage()
        {
            var document = CreateDocument();
            var plugIn = new MSGrammarCheckerMessagePlugIn();
            var errorMessage = Verify(document)[0];
            var segmentMessage = Verify(document, s => s.ShowErrDesc = false)[0];
            var initMessage = Verify(CreateDocument("ru-RU"))[0];
            Assert.True(plugIn.SupportsMessage(errorMessage) && plugIn.SupportsMessage(segmentMessage) && plugIn.SupportsMessage(initMessage));

            // An error message gets the one-error control, and a segment message gets the control
            // that walks the segment's errors.
            using (var control = plugIn.CreateMessageControl(null, errorMessage, document, null, null))
            {
                Assert.IsType<MSGrammarCheckerMessageUISingl>(control);
            }
            using (var control = plugIn.CreateMessageControl(null, segmentMessage, document, null, null))
            {
                Assert.IsType<MsGrammarCheckerMessageUi>(control);
            }
            // The initialization message gets an info control that shows its text.
            var info = Assert.IsType<MsgInfo>(plugIn.CreateMessageControl(null, initMessage, document, null, null));
            Assert.Equal(initMessage.Message, info.Controls[0].Text);
        }

        [Fact]
        public void TheOneErrorControlFixesTheErrorAcrossATag()
        {
            var document = CreateDocument();
            var view = SideBySideDocumentEditingView.Current;
            var control = (MSGrammarCheckerMessageUISingl)new MSGrammarCheckerMessagePlugIn().CreateMessageControl(null, Verify(document)[0], document, null, null);
            // Tag protection is expected to be off while the control lives and back on after it is
            // disposed.
            Assert.False(view.EnableTagProtection);
            using (var form = new Form())
            {
                form.Controls.Add(control);
                form.Show();
                int changes = 0;
                control.SegmentChanged += (s, e) => changes++;
                var list = Field<ListView>(control, "tb_ErrorDetails");
                var fix = Field<Button>(control, "btnApply");

                // Row 0 is the description, with no fix; row 1 is the suggestion. ListView allows
                // multiple selection by default, so row 0 is cleared first.
                list.Items[0].Selected = true;
                Assert.False(fix.Enabled);
                list.SelectedIndices.Clear();
                list.Items[1].Selected = true;
                Assert.True(fix.Enabled);
                fix.PerformClick();

                // One fix raises SegmentChanged once; the tag pair stays, now holding "the ", and
                // the segment reads "He saw the cat.".
                Assert.Equal(1, changes);
                Assert.True(control.HasSegmentChanged);
                var edited = control.EditedSegment;
                Assert.Equal("He saw the cat.", new Sdl.DesktopEditor.BasicControls.Extended.SegmentVisitor(edited).Text.ToString());
                Assert.Equal("the ", ((IText)((ITagPair)edited[1])[0]).Properties.Text);
                control.Dispose();
            }
            Assert.True(view.EnableTagProtection);
        }

        [Fact]
        public void TheSegmentControlWalksAndFixesTheErrors()
        {
            var document = CreateDocument();
            // Segment messages come as pu2 then pu3, so [1] is pu3 with its two errors.
            var message = Verify(document, s => s.ShowErrDesc = false)[1];
            using (var form = new Form())
            {
                var control = (MsGrammarCheckerMessageUi)new MSGrammarCheckerMessagePlugIn().CreateMessageControl(null, message, document, null, null);
                form.Controls.Add(control);
                form.Show();
                var count = Field<Label>(control, "lblCountError");
                var list = Field<ListView>(control, "tb_ErrorDetails");
                var fix = Field<Button>(control, "btnApply");
                // The label shows the current error out of all of them; Next and Prev move between
                // them.
                Assert.Equal("1 of 2", count.Text);
                Field<Button>(control, "btnNext").PerformClick();
                Assert.Equal("2 of 2", count.Text);
                Field<Button>(control, "btnPrev").PerformClick();
                Assert.Equal("1 of 2", count.Text);

                // Fixing "a apple" leaves one error, now the repeated word.
                list.Items[1].Selected = true;
                fix.PerformClick();
                Assert.Equal("1 of 1", count.Text);
                Assert.Equal("Repeated Word", list.Items[0].Text);
                // After the last fix, a single "No more errors" row shows, and the segment holds
                // both fixes.
                list.SelectedIndices.Clear();
                list.Items[1].Selected = true;
                fix.PerformClick();
                Assert.Equal("No more errors", list.Items[0].Text);
                Assert.Equal("He ate an apple and saw the pear.", new Sdl.DesktopEditor.BasicControls.Extended.SegmentVisitor(control.EditedSegment).Text.ToString());

                // ResetSegment drops the edits and brings back both errors.
                control.ResetSegment();
                Assert.Equal("1 of 2", count.Text);
            }
        }

        [Fact]
        public void TheSegmentControlFixesAcrossATag()
        {
            var document = CreateDocument();
            using (var form = new Form())
            {
                var control = (MsGrammarCheckerMessageUi)new MSGrammarCheckerMessagePlugIn().CreateMessageControl(null, Verify(document, s => s.ShowErrDesc = false)[0], document, null, null);
                form.Controls.Add(control);
                form.Show();
                Field<ListView>(control, "tb_ErrorDetails").Items[1].Selected = true;
                Field<Button>(control, "btnApply").PerformClick();
                // As with the one-error control, the tag pair keeps "the ", and the text after it
                // loses its space.
                Assert.Equal("the ", ((IText)((ITagPair)control.EditedSegment[1])[0]).Properties.Text);
                Assert.Equal("cat.", ((IText)control.EditedSegment[2]).Properties.Text);
            }
        }

        [Fact]
        public void BothControlsFixAtTheEndOfATextBeforeATag()
        {
            var document = CreateDocument();
            // pu1 becomes "He ate a" + <b> apple</b> + ".", so "a apple" at 7-14 starts on the
            // first text's last character and runs into the tag; "an" must land in that first
            // text.
            document.ParagraphUnits[0].SegmentPairs[0].Target = CreateSegment("He ate a", " apple", ".");
            // pu1 now holds the first error, so [0] is its message in each mode, one for each
            // control.
            foreach (var message in new[] { Verify(document)[0], Verify(document, s => s.ShowErrDesc = false)[0] })
            {
                using (var form = new Form())
                {
                    var control = new MSGrammarCheckerMessagePlugIn().CreateMessageControl(null, message, document, null, null);
                    form.Controls.Add(control);
                    form.Show();
                    var list = Field<ListView>(control, "tb_ErrorDetails");
                    list.SelectedIndices.Clear();
                    list.Items[1].Selected = true;
                    Field<Button>(control, "btnApply").PerformClick();
                    Assert.Equal("He ate an", ((IText)((ISegmentChangedAware)control).EditedSegment[0]).Properties.Text);
                }
            }
        }

        [Fact]
        public void TheSettingsPageShowsAndStoresTheSettings()
        {
            var bundle = new SettingsBundle();
            var group = bundle.GetSettingsGroup<GrammarCheckerSettings>();
            // Finds the page by its attribute; Single needs exactly one such type, and
            // CreateInstance with true allows a nonpublic constructor.
            var pageType = typeof(MSGrammarCheckerMain).Assembly.GetTypes().Single(t => t.GetCustomAttributes(typeof(Sdl.Verification.Api.GlobalVerifierSettingsPageAttribute), false).Any());
            var page = (AbstractSettingsPage)Activator.CreateInstance(pageType, true);
            page.DataSource = bundle;
            var ui = (MSGrammarCheckerUI)page.GetControl();
            // Values set before OnActivate are expected to give way to the group's values, which
            // are still the defaults in a new bundle.
            ui.ShowErrDesc = false;
            ui.skipLockedSegmentsCheckBox = false;
            page.OnActivate();
            Assert.True(ui.ShowErrDesc && ui.skipLockedSegmentsCheckBox && ui.ActivateDuringTranslation);
            Assert.False(ui.skipHundredPercentMatchSegmentsCheckBox || ui.skipContextMatchSegmentsCheckBox);

            // Save followed by AfterSave is expected to write the control's values into the group.
            ui.ShowErrDesc = false;
            page.Save();
            page.AfterSave();
            Assert.False(group.ShowErrDesc);

            // The stub's CancelEdit restores values only when BeginEdit was called, so this passes
            // only if the page begins an edit before Save and cancels it here.
            page.GetControl();
            ui.skipContextMatchSegmentsCheckBox = true;
            page.Save();
            page.Cancel();
            Assert.False(group.skipContextMatchSegments);

            // Resetting shows the defaults again, and the version label shows the plug-in
            // assembly's version.
            page.ResetToDefaults();
            Assert.True(ui.ShowErrDesc);
            Assert.Equal(typeof(MSGrammarCheckerMain).Assembly.GetName().Version.ToString(), ui.Controls.Find("lblVersion", true)[0].Text);
        }
    }
}
