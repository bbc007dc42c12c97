/*
 * Stand-in for the Sdl host's verification API, which can't be had here: the messages that a
 * verifier reports, the seam by which the host calls a verifier, and the plug-in interfaces for the
 * controls that show a message.
 */
using System;
using System.Windows.Forms;
using Sdl.Core.Settings;
using Sdl.FileTypeSupport.Framework.BilingualApi;
using Sdl.FileTypeSupport.Framework.NativeApi;

namespace Sdl.FileTypeSupport.Framework.IntegrationApi
{
    public interface IMessageLocation
    {
        ParagraphUnitId? ParagrahUnitId { get; }

        SegmentId? SegmentId { get; }

        TextLocation ParagraphLocation { get; }
    }

    public class ExtendedMessageEventData
    {
        public string MessageType { get; set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public MessageEventArgs(string origin, string message, IMessageLocation fromLocation, IMessageLocation uptoLocation, ExtendedMessageEventData extendedData)
        {
            Origin = origin;
            Message = message;
            FromLocation = fromLocation;
            UptoLocation = uptoLocation;
            ExtendedData = extendedData;
        }

        public string Origin { get; private set; }

        public string Message { get; private set; }

        public IMessageLocation FromLocation { get; set; }

        public IMessageLocation UptoLocation { get; set; }

        public ExtendedMessageEventData ExtendedData { get; private set; }
    }
}

namespace Sdl.Verification.Api
{
    using Sdl.FileTypeSupport.Framework.IntegrationApi;

    /// <summary>
    /// Marks the class that the host creates and calls as a verifier
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalVerifierAttribute : Attribute
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// The host calls a verifier with a document, its settings and a way to report each message
    /// </summary>
    public interface IGlobalVerifier
    {
        void Verify(IBilingualDocument document, ISettingsBundle settings, Action<MessageEventArgs> reportMessage);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class GlobalVerifierSettingsPageAttribute : Attribute
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string HelpTopic { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class MessageControlPlugInAttribute : Attribute
    {
    }

    public interface IMessageControlContainer
    {
    }

    public interface IMessageControlPlugIn
    {
        UserControl CreateMessageControl(IMessageControlContainer messageControlContainer, MessageEventArgs messageEventArgs,
            IBilingualDocument bilingualDocument, ISegment sourceSegment, ISegment targetSegment);

        bool SupportsMessage(MessageEventArgs messageEventArgs);
    }

    public class Suggestion
    {
    }

    public interface ISuggestionProvider
    {
        Suggestion GetSuggestion();

        bool HasSuggestion();

        event EventHandler SuggestionChanged;
    }

    /// <summary>
    /// A message control that lets the user change the segment; the host puts EditedSegment into the document
    /// </summary>
    public interface ISegmentChangedAware
    {
        ISegment EditedSegment { get; }

        bool HasSegmentChanged { get; }

        ParagraphUnitId? TargetParagraphId { get; }

        SegmentId? TargetSegmentId { get; }

        event EventHandler<EventArgs> SegmentChanged;

        void ResetSegment();
    }
}
