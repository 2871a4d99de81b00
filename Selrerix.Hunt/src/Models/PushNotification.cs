/*
 * Holds a received push notification and pulls typed payloads out of its string Data map. Each
 * Get…Payload method finds its data key by reading the DisplayName attribute on the matching
 * payload property, looks that key up in Data and parses the value. A missing key or an unparsable
 * value gives null rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using Selrerix;
using Selrerix.ExternalTypeExtensions;
using Selrerix.Hunt.Domain.PushNotifications;

namespace Selrerix.Hunt.Models
{
	public class PushNotification
	{
		public string Title { get; set; }

		public string Message { get; set; }

		public Dictionary<string, string> Data { get; set; }

		public PushNotificationGroup Group { get; set; }

		public PushNotificationType Type { get; set; }

		public ChatPayload GetChatPayload()
		{
			if (!GetDataValue(this.GetPayloadPropertyName<ChatPayload>(nameof(ChatPayload.ChatId)), out string chatId))
			{
				return null;
			}

			// A non-numeric value such as "abc" fails int.TryParse and gives null.
			if (!int.TryParse(chatId, out int id))
			{
				return null;
			}

			return new ChatPayload(id);
		}

		public BookingPayload GetBookingPayload()
		{
			if (!GetDataValue(this.GetPayloadPropertyName<BookingPayload>(nameof(BookingPayload.BookingId)), out string bookingId))
			{
				return null;
			}

			// The booking id is passed on as a string with no parsing, so any present value
			// succeeds.
			return new BookingPayload(bookingId);
		}

		public SubscriptionPayload GetSubscriptionPayload()
		{
			if (!GetDataValue(this.GetPayloadPropertyName<SubscriptionPayload>(nameof(SubscriptionPayload.SubscriptionId)),
				out string subscriptionId))
			{
				return null;
			}

			if (!int.TryParse(subscriptionId, out int id))
			{
				return null;
			}

			return new SubscriptionPayload(id);
		}

		public ChatLeadsPayload GetChatLeadsPayload()
		{
			if (!GetDataValue(this.GetPayloadPropertyName<ChatLeadsPayload>(nameof(ChatLeadsPayload.ChatLeadsNotificationId)), out string chatNotificationId))
			{
				return null;
			}

			// The id must be a Guid string; anything else gives null.
			if (!Guid.TryParse(chatNotificationId, out Guid id))
			{
				return null;
			}

			return new ChatLeadsPayload(id);
		}

		private bool GetDataValue(string key, out string value)
		{
			// An empty Data map yields false without a lookup.
			if (Data.IsEmpty())
			{
				value = null;
				return false;
			}

			return Data.TryGetValue(key, out value);
		}

		/// <summary>
		/// Reads the DisplayName attribute of T's property, so the data key follows that attribute
		/// and not the property name; the property must exist and carry the attribute.
		/// </summary>
		private string GetPayloadPropertyName<T>(string propertyName)
		{
			var displayNameAttribute = typeof(T).GetProperty(propertyName)
				.GetCustomAttribute<DisplayNameAttribute>();

			return displayNameAttribute.DisplayName;
		}
	}
}
