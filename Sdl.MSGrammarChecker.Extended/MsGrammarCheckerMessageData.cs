/*
 * Packs one grammar error, together with the optional paragraph unit and segment ids it belongs
 * to, into extended message data. Only the constructor sets these properties.
 */
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.FileTypeSupport.Framework.NativeApi;
using EvnoRo.GrammarChecking.Api;

namespace Sdl.MSGrammarChecker.Extended
{
    public class MSGrammarCheckerMessageData : ExtendedMessageEventData
    {
        /// <summary>
        /// Детальная информация по ошибке
        /// </summary>
        public clsGrammarError ErrorDetails { get; private set; }

        /// <summary>
        /// Номер переводимого сегмента, от которого пришло сообщение об ошибке
        /// </summary>
        public ParagraphUnitId? ParagrahUnitId { get;  private set; }

        /// <summary>
        /// Номер переводимого сегмента, от которого пришло сообщение об ошибке
        /// </summary>
        public SegmentId? SegmentId { get; private set; }

        public MSGrammarCheckerMessageData(clsGrammarError errorDetails, ParagraphUnitId? pParagrahUnitId, SegmentId? pSegmentId)
        {
            ErrorDetails = errorDetails;
            ParagrahUnitId = pParagrahUnitId;
            SegmentId = pSegmentId;
            // Every instance gets the same fixed message type string, whatever the error.
            MessageType = "Sdl.MSGrammarChecker.Extended.MessageUI, Error_SegmentIsGrammarError";
        }
    }
}
