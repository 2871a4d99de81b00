/*
 * Runs the chat conversation screen. OnCreate builds a bottom-anchored message list with a custom
 * adapter, finds the input field and binds the title, the messages and two view-model
 * interactions. When the view model raises those interactions, the activity smooth-scrolls the
 * list to a position or shows or hides the keyboard after a 100 ms delay. The adapter's nested
 * selector maps each message to one of six layouts by its kind (text, image, file) and direction.
 * The fields must be assigned before the bindings apply, because binding an interaction subscribes
 * handlers that use the recycler and the input field.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Selrerix.Hunt.ViewModels.ChatViewModels;
using Selrerix.Mobile.Droid.Extensions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.DroidX.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.ViewModels;
using Microsoft.Extensions.Logging;
using MvvmCross.Logging;

namespace Selrerix.Hunt.Droid.Views.ChatViews
{
    [Activity(Label = "@string/app_name", Theme = "@style/AppTheme", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ChatDetailsActivity : Activity<ChatDetailsViewModel>
    {
        private MvxRecyclerView? _messagesRecyclerView;
        private LinearLayoutManager? _messagesLayoutManager;
        private MessagesAdapter? _messagesAdapter;
        private EditText? _messageText;

        private IMvxInteraction<int>? _scrollInteraction;
        private IMvxInteraction<bool>? _keyboardInteraction;

        protected override int LayoutResource => Resource.Layout.activity_chat_details;

        protected override void OnCreate(Bundle? savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Logger.LogDebug("OnCreate started");

            // AdjustResize shrinks the window when the soft keyboard opens, so the list and input
            // stay visible above it. StateAlwaysHidden keeps the keyboard closed when the activity
            // gains focus.
            Window!.SetSoftInputMode(SoftInput.AdjustResize | SoftInput.StateAlwaysHidden);
            
            // Setup messages recycler

            _messagesRecyclerView = FindViewById<MvxRecyclerView>(Resource.Id.messagesRecyclerView);
            _messagesLayoutManager = new LinearLayoutManager(_messagesRecyclerView.Context);
            // StackFromEnd anchors content to the bottom, so the last messages show first and a
            // short conversation sits next to the input field.
            _messagesLayoutManager.StackFromEnd = true;
            _messagesRecyclerView.SetLayoutManager(_messagesLayoutManager);
            // The adapter gets the activity's binding context, which it uses to inflate and bind
            // each message item view.
            _messagesAdapter = new MessagesAdapter((IMvxAndroidBindingContext)this.BindingContext);
            _messagesRecyclerView.Adapter = _messagesAdapter;

            // Other setup

            _messageText = FindViewById<EditText>(Resource.Id.messageText);

            // Bindings

            this.CreateBinding(SupportActionBar).For(v => v.Title).To((ChatDetailsViewModel vm) => vm.Title).Apply();
            // The adapter's items follow vm.Messages, and GetItemViewType below classifies each
            // entry.
            this.CreateBinding(_messagesAdapter).For(v => v.ItemsSource).To((ChatDetailsViewModel vm) => vm.Messages).Apply();

            // Binding these properties to the activity itself makes their setters run when the
            // view model supplies an interaction, which is where the event subscriptions happen.
            this.CreateBinding(this).For(v => v.ScrollInteraction).To((ChatDetailsViewModel vm) => vm.ScrollInteraction).Apply();
            this.CreateBinding(this).For(v => v.KeyboardInteraction).To((ChatDetailsViewModel vm) => vm.KeyboardInteraction).Apply();

            Logger.LogDebug("OnCreate finished");
        }

        public IMvxInteraction<int>? ScrollInteraction
        {
            get => _scrollInteraction;
            // The setter detaches the handler from the previous interaction before storing the new
            // one, so rebinding doesn't leave the old interaction still driving this screen.
            set
            {
                Logger.LogDebug("Set scroll interaction to value {0}", value?.ToString());
                if (_scrollInteraction != null)
                {
                    _scrollInteraction.Requested -= OnScrollRequested;
                }
                _scrollInteraction = value;
                _scrollInteraction!.Requested += OnScrollRequested;
            }
        }

        public IMvxInteraction<bool>? KeyboardInteraction
        {
            get => _keyboardInteraction;
            set
            {
                if (_keyboardInteraction != null)
                {
                    _keyboardInteraction.Requested -= OnKeyboardRequested;
                }
                _keyboardInteraction = value;
                _keyboardInteraction!.Requested += OnKeyboardRequested;
            }
        }

        /// <summary>
        /// The event value is the adapter position to scroll to, passed through unchanged.
        /// </summary>
        private void OnScrollRequested(object? sender, MvxValueEventArgs<int>? e)
        {
            ScrollMessagesToPosition(e!.Value);
        }

        private void OnKeyboardRequested(object? sender, MvxValueEventArgs<bool>? e)
        {
            var value = e!.Value;

            // True shows the keyboard for the message field and false hides it. Both paths post
            // with a 100 ms delay on the field's handler, so the change runs on the UI thread
            // after the current work, in the order the requests were posted.
            if (value)
            {
                _messageText!.PostDelayed(() =>
                {
                    this.ShowKeyboard(_messageText!);
                }, 100);
            }
            else
            {
                _messageText!.PostDelayed(() =>
                {
                    this.HideKeyboard();
                }, 100);
            }
        }

        /// <summary>
        /// Posting defers the smooth scroll to a later pass of the UI loop, so a request raised
        /// together with a change to Messages scrolls after this call returns instead of inside it.
        /// </summary>
        private void ScrollMessagesToPosition(int position)
        {
            _messagesRecyclerView!.Post(() =>
            {
                _messagesRecyclerView!.SmoothScrollToPosition(position);
            });
        }
    }

    /// <summary>
    /// A recycler adapter that always uses its own message template selector.
    /// </summary>
    public class MessagesAdapter : MvxRecyclerAdapter
    {
        private readonly MessagesTemplateSelector _templateSelector;

        public MessagesAdapter(IMvxAndroidBindingContext bindingContext) : base(bindingContext)
        {
            _templateSelector = new MessagesTemplateSelector(this);
        }

        /// <summary>
        /// The setter ignores the value it is given and reinstalls the private selector, so a
        /// selector assigned from a layout or a binding never replaces it.
        /// </summary>
        public override IMvxTemplateSelector? ItemTemplateSelector
        {
            get => _templateSelector;
            set => base.ItemTemplateSelector = _templateSelector;
        }

        /// <summary>
        /// Turns a message view model into a view-type code, then the code into a layout id. The
        /// six codes pair each message kind with outgoing and incoming.
        /// </summary>
        private class MessagesTemplateSelector : IMvxTemplateSelector
        {
            private readonly MessagesAdapter _adapter;
            private const int _textOutcomingType = 1;
            private const int _textIncomingType = 2;
            private const int _imageOutcomingType = 3;
            private const int _imageIncomingType = 4;
            private const int _fileOutcomingType = 5;
            private const int _fileIncomingType = 6;

            public MessagesTemplateSelector(MessagesAdapter adapter)
            {
                _adapter = adapter;
            }

            public int ItemTemplateId { get; set; }

            /// <summary>
            /// An unknown code yields -1, which is not a layout id.
            /// </summary>
            public int GetItemLayoutId(int fromViewType)
            {
                return fromViewType switch
                {
                    _textOutcomingType => Resource.Layout.item_message_text_outcoming,
                    _textIncomingType => Resource.Layout.item_message_text_incoming,
                    _imageOutcomingType => Resource.Layout.item_message_image_outcoming,
                    _imageIncomingType => Resource.Layout.item_message_image_incoming,
                    _fileOutcomingType => Resource.Layout.item_message_file_outcoming,
                    _fileIncomingType => Resource.Layout.item_message_file_incoming,
                    _ => -1
                };
            }

            public int GetItemViewType(object? forItemObject)
            {
                // An object that is not a ChatMessageItemViewModel throws InvalidCastException
                // here. A null item casts to null and falls to the default branch, which returns
                // -1.
                var item = (ChatMessageItemViewModel)forItemObject!;
                switch (item)
                {
                    case ChatMessageTextItemViewModel textItem:
                        // Every direction other than Income counts as outgoing. For example, a
                        // text message with a non-Income direction returns 1, which maps to
                        // item_message_text_outcoming.
                        if (item.Direction != Models.ChatMessageDirection.Income)
                        {
                            return _textOutcomingType;
                        }
                        else
                        {
                            return _textIncomingType;
                        }
                    case ChatMessageImageItemViewModel imageItem:
                        if (item.Direction != Models.ChatMessageDirection.Income)
                        {
                            return _imageOutcomingType;
                        }
                        else
                        {
                            return _imageIncomingType;
                        }
                    case ChatMessageFileItemViewModel fileItem:
                        if (item.Direction != Models.ChatMessageDirection.Income)
                        {
                            return _fileOutcomingType;
                        }
                        else
                        {
                            return _fileIncomingType;
                        }
                    default:
                        return -1;
                }
            }
        }
    }
}
