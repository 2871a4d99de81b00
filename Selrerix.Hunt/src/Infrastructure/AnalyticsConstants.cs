/*
 * Groups fixed analytics strings into two nested static classes. Events holds event names, and
 * Param holds the parameter keys sent with them. Each entry is an expression-bodied property
 * returning a literal, so every access yields the same text and no value can be reassigned.
 */
namespace Selrerix.Hunt.Infrastructure
{
    public static class AnalyticsConstants
    {
        public static class Events
        {
            public static string ScreenView => "screen_view";

            public static string Login => "login";

            public static string Signup => "sign_up";

            public static string ViewItem => "view_item";
            public static string AddToCart => "add_to_cart";
            public static string BeginCheckout => "begin_checkout";
            public static string Purchase => "purchase";
            public static string ChatStart => "chat_start";
            public static string VideoOpen => "video_open";
            public static string VideoPlayback => "video_playback";
            public static string VideoTag => "video_tag";
        }

        /// <summary>
        /// ItemCategory through ItemCategory5 are five separate keys with distinct literals, not
        /// indexes into a single key.
        /// </summary>
        public static class Param
        {
            public static string ScreenClass => "screen_class";

            public static string ScreenName => "screen_name";

            public static string Method => "method";

            public static string ItemId => "item_id";
            public static string ItemName => "item_name";
            public static string ItemBrand => "item_brand";
            public static string ItemCategory => "item_category";
            public static string ItemCategory2 => "item_category2";
            public static string ItemCategory3 => "item_category3";
            public static string ItemCategory4 => "item_category4";
            public static string ItemCategory5 => "item_category5";
            public static string Price => "price";
            public static string Currency => "currency";
            public static string TransactionId => "transaction_id";

            public static string UserRole => "user_role";
            public static string SupportChat => "support_chat";
        }
    }
}
