using System;
using System.Collections.Generic;
using Sdl.Core.Settings;
using Sdl.DesktopEditor.BasicControls.Extended;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.MSGrammarChecker.Extended.MessageUI;
using Sdl.Verification.Api;
using EvnoRo.GrammarChecking.Api;
using EvnoRo.GrammarChecking.MSWord;

namespace Sdl.MSGrammarChecker.Extended
{
    /// <summary>
    /// The verifier: checks the grammar of the document's target segments with MS Word
    /// </summary>
    [GlobalVerifier(
      Id = "MS Word Grammar Checker ID",
      Name = "MS Word Grammar Checker",
      Description = "Checks the grammar of the target segments with MS Word")]
    public class MSGrammarCheckerMain : IGlobalVerifier
    {
        /// <summary>
        /// The grammar checkers, over one MS Word, that the verifier and the message controls share
        /// </summary>
        public static readonly GrammarCheckerManager GrammarCheckerManager = new GrammarCheckerManager();

        public void Verify(IBilingualDocument document, ISettingsBundle settings, Action<MessageEventArgs> reportMessage)
        {
            GrammarCheckerSettings checkerSettings = settings.GetSettingsGroup<GrammarCheckerSettings>();
            if (!checkerSettings.ActivateDuringTranslation)
            {
                return;
            }

            string isoCode = document.DocumentProperties.TargetLanguage.IsoAbbreviation;
            IGrammarChecker checker;
            try
            {
                checker = GrammarCheckerManager.GetChecker(isoCode);
            }
            catch (SpellCheckerException exception)
            {
                reportMessage(new MessageEventArgs(PluginResources.Plugin_Init, exception.Message, null, null, null));
                return;
            }
            if (checker == null)
            {
                reportMessage(new MessageEventArgs(PluginResources.Plugin_Init, string.Format(PluginResources.No_grammar_for_language, isoCode), null, null, null));
                return;
            }

            foreach (ParagraphUnit paragraphUnit in document.ParagraphUnits)
            {
                foreach (SegmentPair segmentPair in paragraphUnit.SegmentPairs)
                {
                    if (IsSkipped(segmentPair.Properties, checkerSettings))
                    {
                        continue;
                    }

                    SegmentVisitor segmentVisitor = new SegmentVisitor(segmentPair.Target);
                    string segmentText = segmentVisitor.Text.ToString();
                    if (checkerSettings.ShowErrDesc)
                    {
                        List<clsGrammarError> errors = checker.CheckSentence(segmentText) ?? new List<clsGrammarError>();
                        foreach (clsGrammarError error in errors)
                        {
                            reportMessage(new MessageEventArgs(PluginResources.Plugin_Name, error.Description[0].Description,
                                CreateLocation(paragraphUnit, segmentPair, segmentVisitor.GetLocation(error.Location.Start)),
                                CreateLocation(paragraphUnit, segmentPair, segmentVisitor.GetLocation(error.Location.End)),
                                new MSGrammarCheckerMessageData(error, paragraphUnit.Id, segmentPair.Properties.Id)));
                        }
                    }
                    else if (!checker.IsValidSentence(segmentText))
                    {
                        reportMessage(new MessageEventArgs(PluginResources.Plugin_Name, PluginResources.Segment_has_grammar_errors,
                            CreateLocation(paragraphUnit, segmentPair, segmentVisitor.GetLocation(0)),
                            CreateLocation(paragraphUnit, segmentPair, segmentVisitor.GetLocation(segmentText.Length)), null));
                    }
                }
            }
        }

        private static bool IsSkipped(SegmentPairProperties pProperties, GrammarCheckerSettings pSettings)
        {
            return pProperties.IsLocked && pSettings.skipLockedSegments
                || pProperties.MatchPercent == 100 && pSettings.skipHundredPercentMatchSegments
                || pProperties.IsContextMatch && pSettings.skipContextMatchSegments;
        }

        private static TmpIMessageLocation CreateLocation(ParagraphUnit pParagraphUnit, SegmentPair pSegmentPair, TextLocation pTextLocation)
        {
            return new TmpIMessageLocation
            {
                ParagrahUnitId = pParagraphUnit.Id,
                SegmentId = pSegmentPair.Properties.Id,
                ParagraphLocation = pTextLocation
            };
        }
    }
}
