/*
 * Decides which verification messages this plug-in can display and builds the WinForms control
 * that shows each one. CreateMessageControl calls SupportsMessage first, and for plugin-init
 * messages that call also fills in the message locations. Init messages get an info control. Any
 * other message gets a target segment, looked up from the document if the host passed none, and
 * then a control chosen by whether the message carries MSGrammarCheckerMessageData.
 */
using System;
using System.Windows.Forms;
using Sdl.DesktopEditor.EditorApi;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.IntegrationApi;
using Sdl.Verification.Api;

namespace Sdl.MSGrammarChecker.Extended.MessageUI
{
    [MessageControlPlugIn]
    public class MSGrammarCheckerMessagePlugIn : IMessageControlPlugIn
    {
        public UserControl CreateMessageControl(
            IMessageControlContainer messageControlContainer,
            MessageEventArgs messageEventArgs, IBilingualDocument bilingualDocument, 
            ISegment sourceSegment, ISegment targetSegment)
        {
            // Rejects unsupported messages before any lookup, and also applies the location
            // defaults that SupportsMessage sets for init messages.
            if (!SupportsMessage(messageEventArgs))
                throw new ArgumentException("messageEventArgs is not supported by " + "this message control plug-in", "messageEventArgs");

            UserControl mucReturn;
            if (messageEventArgs.Origin != PluginResources.Plugin_Init)
            {
                MSGrammarCheckerMessageData grmChkMssgData = messageEventArgs.ExtendedData as MSGrammarCheckerMessageData;
                // With no target segment from the host, the segment is located from the message's
                // start location, then its end location, then the ids stored in the extended data,
                // in that order.
                if (targetSegment == null)
                {
                    IMessageLocation source = null;
                    if (messageEventArgs.FromLocation.ParagrahUnitId.HasValue)
                        source = messageEventArgs.FromLocation;
                    else if (messageEventArgs.UptoLocation.ParagrahUnitId.HasValue)
                        source = messageEventArgs.UptoLocation;
                    if (source != null)
                        targetSegment = (ISegment)bilingualDocument.Target.GetSegment(source.ParagrahUnitId.Value, source.SegmentId.Value).Segment.Clone();
                    else if (grmChkMssgData != null)
                        targetSegment = (ISegment)bilingualDocument.Target.GetSegment(grmChkMssgData.ParagrahUnitId.Value, grmChkMssgData.SegmentId.Value).Segment.Clone();
                }
                // Messages without grammar-checker data get the general control; messages with it
                // get the single-error control.
                if (grmChkMssgData == null)
                    mucReturn = new MsGrammarCheckerMessageUi(messageEventArgs, targetSegment, bilingualDocument.Target.ParentDocument.DocumentProperties.TargetLanguage.IsoAbbreviation);
                else
                    mucReturn = new MSGrammarCheckerMessageUISingl(messageEventArgs, targetSegment, bilingualDocument.Target.ParentDocument.DocumentProperties.TargetLanguage.IsoAbbreviation);
            }
            else
                mucReturn = new MsgInfo(messageEventArgs);//Plugin information
            return mucReturn;
        }

        public bool SupportsMessage(MessageEventArgs messageEventArgs)
        {
            // Init messages can arrive without locations, so a blank location is supplied and both
            // ends point at the same object.
            if (messageEventArgs.Origin == PluginResources.Plugin_Init)
            {
                if (messageEventArgs.FromLocation == null)
                    messageEventArgs.FromLocation = new TmpIMessageLocation();
                messageEventArgs.UptoLocation = messageEventArgs.FromLocation;
            }
            // The extended data must be exactly MSGrammarCheckerMessageData; a subclass is not
            // accepted.
            return messageEventArgs.Origin == PluginResources.Plugin_Name || messageEventArgs.Origin == PluginResources.Plugin_Init || messageEventArgs.ExtendedData != null && messageEventArgs.ExtendedData.GetType() == typeof(MSGrammarCheckerMessageData);
        }
    }
}
