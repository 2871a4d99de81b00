/*
 * Core chat message fields: id, text, attached files, sender id, support-summon flag and creation
 * time; ChatMessageDto adds the sender object.
 */
using System;
using System.Collections.Generic;
using Selrerix.Hunt.Domain.Chats;

namespace Selrerix.Hunt.Dto.Chats
{
    public class ChatMessageItemDto
    {
        public int Id { get; set; }

        public string Text { get; set; }

        public IList<ChatMessageFileDto> Files { get; set; }

        public int SenderId { get; set; }

        public bool SummonSupport { get; set; }

        public DateTime CreationDate { get; set; }
    }
}
