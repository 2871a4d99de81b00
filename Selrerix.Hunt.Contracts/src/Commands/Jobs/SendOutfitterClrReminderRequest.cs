namespace Selrerix.Hunt.Commands.Jobs
{
    /// <summary>
    /// Job request that warns or blocks outfitters based on the count threshold and the two day
    /// timeouts below. Handlers read all three values from the request itself.
    /// </summary>
    public class SendOutfitterClrReminderRequest : ISelrerixRequest<VoidResponse>
    {
        /// <summary>
        /// Количество непрочитанных сообщений, после которого аккаунт блокируется
        /// </summary>
        public int MinUnreportedChatsCountToBlockAccount { get; set; }

        /// <summary>
        /// Number of days used for the blocking warning. It is kept separate from the
        /// blocked-account timeout.
        /// </summary>
        public int ClrBlockingWarningTimeoutInDays { get; set; }

        /// <summary>
        /// Number of days used once the account is blocked. Use the same day unit as the warning
        /// timeout.
        /// </summary>
        public int ClrAccountBlockedTimeoutInDays { get; set; }
    }
}
