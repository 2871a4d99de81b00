/*
 * Stored chat row. The title, page URL and optional hunt id are plain columns, while both
 * participants and the message list are JSON strings filled by DataUnitsConverter.
 */
using Selrerix.Hunt.Api.Models.Chats;
using Selrerix.Hunt.Models;

using SQLite;

namespace Selrerix.Hunt.Infrastructure.DataUnits
{
    public class ChatUnit : DataUnit
    {
        public string Title { get; set; }

        public string QuestionPageUrl { get; set; }

        public int? HuntId { get; set; }
        public string CurrentParticipant { get; set; }
        public string Interlocutor { get; set; }
        public string Messages { get; set; }
    }
}
