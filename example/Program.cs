/*
 * The start: the plug-in is loaded by the Sdl host, which can't be had here, so this small program
 * does the host's part and no more. It finds the plug-in's verifier, message control plug-in and
 * settings page by their attributes, reads a segments file into a bilingual document, runs the
 * verifier with the stored settings, opens a message's control or the settings page in a window,
 * and writes a changed segment back to the file.
 *
 * A segments file is UTF-8, one segment a line, each line its own paragraph unit. A line may start
 * with [locked], [100%] or [CM] (context match); <name>...</name> is a tag pair, <name/> a placeholder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sdl.Core.Settings;
using Sdl.DesktopEditor.BasicControls.Extended;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.FileTypeSupport.Framework.NativeApi;
using Sdl.Verification.Api;

namespace Example
{
    public static class Program
    {
        private const string SettingsFile = "MSGrammarChecker.settings";

        private static readonly Assembly m_PlugIn = Assembly.Load("Sdl.MSGrammarChecker.Extended");

        [STAThread]
        public static int Main(string[] args)
        {
            int languageIndex = args.Length > 0 && args[0] == "show" ? 3 : 2;
            string language = args.Length > languageIndex ? args[languageIndex] : "en-US";
            if (args.Length >= 2 && args[0] == "verify")
            {
                BilingualDocument document = ReadDocument(args[1], language);
                List<MessageEventArgs> messages = Verify(document);
                for (int i = 0; i < messages.Count; i++)
                {
                    MessageEventArgs message = messages[i];
                    Console.WriteLine("{0}. {1} | {2} | {3}", i + 1, message.Origin, Where(document, message), message.Message);
                }
                return 0;
            }
            if (args.Length >= 3 && args[0] == "show")
            {
                Show(args[1], int.Parse(args[2]), language);
                return 0;
            }
            if (args.Length == 1 && args[0] == "settings")
            {
                ShowSettings();
                return 0;
            }
            Console.Error.WriteLine("usage: Example verify FILE [LANG] | show FILE N [LANG] | settings");
            return 2;
        }

        private static T Create<T>(Type pAttribute)
        {
            return (T)Activator.CreateInstance(m_PlugIn.GetTypes().First(t => t.IsDefined(pAttribute, false)), true);
        }

        private static List<MessageEventArgs> Verify(BilingualDocument pDocument)
        {
            List<MessageEventArgs> messages = new List<MessageEventArgs>();
            Create<IGlobalVerifier>(typeof(GlobalVerifierAttribute)).Verify(pDocument, new SettingsBundle(SettingsFile), messages.Add);
            return messages;
        }

        private static void Show(string pFile, int pNumber, string pLanguage)
        {
            BilingualDocument document = ReadDocument(pFile, pLanguage);
            MessageEventArgs message = Verify(document)[pNumber - 1];
            IMessageControlPlugIn plugIn = Create<IMessageControlPlugIn>(typeof(MessageControlPlugInAttribute));
            if (!plugIn.SupportsMessage(message))
            {
                Console.Error.WriteLine("The plug-in has no control for message {0}", pNumber);
                return;
            }
            UserControl control = plugIn.CreateMessageControl(null, message, document, null, null);
            Form form = new Form { Text = message.Message, ClientSize = control.Size };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            if (control is ISegmentChangedAware segmentControl)
            {
                Action putBack = () =>
                {
                    SegmentPair segmentPair = FindSegmentPair(document, segmentControl.TargetParagraphId, segmentControl.TargetSegmentId);
                    segmentPair.Target = (ISegment)segmentControl.EditedSegment.Clone();
                    WriteDocument(pFile, document);
                    Console.WriteLine(WriteSegment(segmentPair.Target));
                };
                segmentControl.SegmentChanged += (sender, e) =>
                {
                    if (segmentControl.HasSegmentChanged)
                    {
                        putBack();
                    }
                };
                // The host's Reset: gives up the changes made in the control
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                Button reset = new Button { Text = "Reset" };
                reset.Click += (sender, e) =>
                {
                    segmentControl.ResetSegment();
                    putBack();
                };
                buttons.Controls.Add(reset);
                form.Controls.Add(buttons);
                form.ClientSize = new Size(control.Width, control.Height + 36);
            }
            Application.Run(form);
        }

        private static void ShowSettings()
        {
            SettingsBundle bundle = new SettingsBundle(SettingsFile);
            AbstractSettingsPage page = Create<AbstractSettingsPage>(typeof(GlobalVerifierSettingsPageAttribute));
            page.DataSource = bundle;
            Control control = (Control)page.GetControl();
            page.OnActivate();

            Form form = new Form { Text = "Verification Settings", ClientSize = new Size(control.Width, control.Height + 36) };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button ok = new Button { Text = "OK" }, cancel = new Button { Text = "Cancel" }, reset = new Button { Text = "Reset to defaults", AutoSize = true };
            ok.Click += (sender, e) =>
            {
                if (page.ValidateInput())
                {
                    page.Save();
                    page.AfterSave();
                    bundle.Save(SettingsFile);
                    Console.WriteLine("Saved the settings to {0}", SettingsFile);
                    form.Close();
                }
            };
            cancel.Click += (sender, e) =>
            {
                page.Cancel();
                form.Close();
            };
            reset.Click += (sender, e) => page.ResetToDefaults();
            buttons.Controls.AddRange(new Control[] { cancel, ok, reset });
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Controls.Add(buttons);
            Application.Run(form);
            page.Dispose();
        }

        private static SegmentPair FindSegmentPair(BilingualDocument pDocument, ParagraphUnitId? pParagraphUnitId, SegmentId? pSegmentId)
        {
            return pDocument.ParagraphUnits.First(u => u.Id.Id == pParagraphUnitId.Value.Id).SegmentPairs.First(p => p.Properties.Id.Id == pSegmentId.Value.Id);
        }

        /// <summary>
        /// Paragraph unit and segment, and the span as offsets in the segment's text
        /// </summary>
        private static string Where(BilingualDocument pDocument, MessageEventArgs pMessage)
        {
            if (pMessage.FromLocation?.ParagrahUnitId == null)
            {
                return "-";
            }
            ISegment target = FindSegmentPair(pDocument, pMessage.FromLocation.ParagrahUnitId, pMessage.FromLocation.SegmentId).Target;
            return string.Format("{0}/{1} {2}-{3}", pMessage.FromLocation.ParagrahUnitId, pMessage.FromLocation.SegmentId,
                GetOffset(target, pMessage.FromLocation.ParagraphLocation), GetOffset(target, pMessage.UptoLocation.ParagraphLocation));
        }

        private static int GetOffset(ISegment pSegment, TextLocation pLocation)
        {
            int offset = 0;
            foreach (IText range in new SegmentVisitor(pSegment).TextRanges)
            {
                if (range == pLocation?.Location.ItemAtLocation)
                {
                    return offset + pLocation.TextOffset;
                }
                offset += range.Properties.Text.Length;
            }
            return -1;
        }

        public static BilingualDocument ReadDocument(string pFile, string pLanguage)
        {
            BilingualDocument document = new BilingualDocument(pLanguage);
            string[] lines = File.ReadAllLines(pFile, Encoding.UTF8);
            for (int i = 0; i < lines.Length; i++)
            {
                Match flags = Regex.Match(lines[i], @"^(\[(locked|100%|CM)\])*");
                ParagraphUnit paragraphUnit = new ParagraphUnit(new ParagraphUnitId("pu" + (i + 1)));
                SegmentPair segmentPair = new SegmentPair(new SegmentId((i + 1).ToString()), ReadSegment(lines[i].Substring(flags.Length)));
                segmentPair.Properties.IsLocked = flags.Value.Contains("[locked]");
                segmentPair.Properties.MatchPercent = flags.Value.Contains("[100%]") ? 100 : 0;
                segmentPair.Properties.IsContextMatch = flags.Value.Contains("[CM]");
                paragraphUnit.SegmentPairs.Add(segmentPair);
                document.ParagraphUnits.Add(paragraphUnit);
            }
            return document;
        }

        private static Segment ReadSegment(string pText)
        {
            Segment segment = new Segment();
            Stack<MarkupDataContainer> containers = new Stack<MarkupDataContainer>();
            containers.Push(segment);
            int position = 0;
            foreach (Match tag in Regex.Matches(pText, @"<(/?)([\w-]+)(/?)>"))
            {
                if (tag.Index > position)
                {
                    containers.Peek().Add(new Text(pText.Substring(position, tag.Index - position)));
                }
                position = tag.Index + tag.Length;
                if (tag.Groups[3].Value == "/")
                {
                    containers.Peek().Add(new PlaceholderTag(tag.Value));
                }
                else if (tag.Groups[1].Value == "/")
                {
                    if (containers.Count > 1)
                    {
                        containers.Pop();
                    }
                }
                else
                {
                    TagPair tagPair = new TagPair(tag.Value, "</" + tag.Groups[2].Value + ">");
                    containers.Peek().Add(tagPair);
                    containers.Push(tagPair);
                }
            }
            if (position < pText.Length)
            {
                containers.Peek().Add(new Text(pText.Substring(position)));
            }
            return segment;
        }

        private static void WriteDocument(string pFile, BilingualDocument pDocument)
        {
            File.WriteAllLines(pFile, pDocument.ParagraphUnits.SelectMany(u => u.SegmentPairs).Select(p =>
                (p.Properties.IsLocked ? "[locked]" : "") + (p.Properties.MatchPercent == 100 ? "[100%]" : "")
                + (p.Properties.IsContextMatch ? "[CM]" : "") + WriteSegment(p.Target)), new UTF8Encoding(false));
        }

        private static string WriteSegment(IAbstractMarkupDataContainer pContainer)
        {
            StringBuilder result = new StringBuilder();
            foreach (IAbstractMarkupData item in pContainer)
            {
                if (item is IText text)
                {
                    result.Append(text.Properties.Text);
                }
                else if (item is ITagPair tagPair)
                {
                    result.Append(tagPair.StartTagProperties.TagContent).Append(WriteSegment(tagPair)).Append(tagPair.EndTagProperties.TagContent);
                }
                else if (item is IPlaceholderTag placeholder)
                {
                    result.Append(placeholder.Properties.TagContent);
                }
            }
            return result.ToString();
        }
    }
}
