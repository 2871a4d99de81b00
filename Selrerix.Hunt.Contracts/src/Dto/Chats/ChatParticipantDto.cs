/*
 * A chat participant with an unread count and last read and delivery times.
 */
using System;
using Selrerix.Hunt.Domain.Chats;
using Selrerix.Serialization;

namespace Selrerix.Hunt.Dto.Chats
{
    public class ChatParticipantDto
    {
        public int Id { get; set; }

        public bool IsInitiator { get; set; }

        /// <summary>
        /// Three user slots; nothing here limits how many of them are set.
        /// </summary>
        public UserDto Outfitter { get; set; }

        public UserDto Hunter { get; set; }

        public UserDto Support { get; set; }

        public int UnreadMessagesCount { get; set; }

        public DateTime? LastReadDate { get; set; }

        public DateTime? LastDeliveryDate { get; set; }
    }
}
