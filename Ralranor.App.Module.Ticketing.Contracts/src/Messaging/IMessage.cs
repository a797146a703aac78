/*
 * A message to the user with its creation, receipt and read times, title, text and ContentType;
 * only ReadTime can be set, marking when it was read.
 */
using System;
using Ralranor.App.Module.Ticketing.Contracts.Common;

namespace Ralranor.App.Module.Ticketing.Contracts.Messaging
{
    public interface IMessage
    {

        //Identifier (e.g. "1" or "a2") of the message.
        string Id { get; }

        DateTime CreationTime { get; }

        DateTime ReceiptTime { get; }

        DateTime ReadTime { get; set; }

        ContentType ContentType { get; }

        string Title { get; }

        string MessageText { get; }
    }
}
