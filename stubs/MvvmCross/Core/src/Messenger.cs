// Stand-in for MvvmCross (not served by NuGet here): plugin manager and the Messenger plugin (publish/subscribe with in-thread, main-thread and thread-pool delivery).
using MvvmCross.Base;
using MvvmCross.Plugin;

namespace MvvmCross.Plugin
{
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin;
    }

    /// <summary>Loads each plugin type once (forceLoad loads it again).</summary>
    public class MvxPluginManager : IMvxPluginManager
    {
        private readonly HashSet<Type> _loaded = new();

        public void EnsurePluginLoaded<TPlugin>(bool forceLoad = false) where TPlugin : IMvxPlugin
        {
            lock (_loaded)
                if (!_loaded.Add(typeof(TPlugin)) && !forceLoad)
                    return;
            ((IMvxPlugin)Mvx.IoCProvider.IoCConstruct(typeof(TPlugin))).Load();
        }
    }
}

namespace MvvmCross.Plugin.Messenger
{
    /// <summary>The Messenger plugin: registers IMvxMessenger (one hub) unless one is registered already.</summary>
    public class Plugin : IMvxPlugin
    {
        public void Load()
        {
            if (!Mvx.IoCProvider.CanResolve<IMvxMessenger>())
                Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(new MvxMessengerHub());
        }
    }

    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
            Sender = sender ?? throw new ArgumentNullException(nameof(sender));
        }

        public object Sender { get; }
    }

    /// <summary>Weak: the hub keeps the delivery action only through the token, so it lives as long as the token. Strong: the hub keeps it.</summary>
    public enum MvxReference
    {
        Weak,
        Strong
    }

    public sealed class MvxSubscriptionToken : IDisposable
    {
        private Action _disposeMe;
        // Keeps a weak subscription's delivery action alive for as long as the token lives.
        private readonly object[] _dependentObjects;

        public MvxSubscriptionToken(Guid id, Action disposeMe, params object[] dependentObjects)
        {
            Id = id;
            _disposeMe = disposeMe;
            _dependentObjects = dependentObjects;
        }

        public Guid Id { get; }

        public void Dispose()
        {
            Interlocked.Exchange(ref _disposeMe, null)?.Invoke();
        }
    }

    /// <summary>
    /// The trailing bool parameters of Subscribe*/Publish are accepted as the callers pass them and change nothing here.
    /// </summary>
    public interface IMvxMessenger
    {
        MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null, bool flag = false) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null, bool flag = false) where TMessage : MvxMessage;
        MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null, bool flag = false) where TMessage : MvxMessage;
        void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message, bool flag = false) where TMessage : MvxMessage;
    }

    /// <summary>Delivers a message to the subscribers of its runtime type.</summary>
    public class MvxMessengerHub : IMvxMessenger
    {
        private enum Delivery { InThread, MainThread, ThreadPool }

        private sealed class Subscription
        {
            public Guid Id;
            public Delivery Delivery;
            public Action<object> Strong;
            public WeakReference<Action<object>> Weak;

            public Action<object> Action => Strong ?? (Weak.TryGetTarget(out var a) ? a : null);
        }

        private readonly Dictionary<Type, List<Subscription>> _subscriptions = new();

        /// <summary>
        /// The tag argument is dropped here and never stored, whereas the MvvmCross hub records it
        /// with each subscription.
        /// </summary>
        public MvxSubscriptionToken Subscribe<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null, bool flag = false) where TMessage : MvxMessage
            => Add(typeof(TMessage), m => deliveryAction((TMessage)m), reference, Delivery.InThread);

        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null, bool flag = false) where TMessage : MvxMessage
            => Add(typeof(TMessage), m => deliveryAction((TMessage)m), reference, Delivery.MainThread);

        public MvxSubscriptionToken SubscribeOnThreadPoolThread<TMessage>(Action<TMessage> deliveryAction, MvxReference reference = MvxReference.Weak, string tag = null, bool flag = false) where TMessage : MvxMessage
            => Add(typeof(TMessage), m => deliveryAction((TMessage)m), reference, Delivery.ThreadPool);

        public void Unsubscribe<TMessage>(MvxSubscriptionToken token) where TMessage : MvxMessage => Remove(typeof(TMessage), token.Id);

        public void Publish<TMessage>(TMessage message, bool flag = false) where TMessage : MvxMessage
        {
            if (message == null) throw new ArgumentNullException(nameof(message));
            List<Action<object>> actions;
            var deliveries = new List<Delivery>();
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(message.GetType(), out var list))
                    return;
                list.RemoveAll(s => s.Action == null);
                actions = list.Select(s => s.Action).ToList();
                deliveries.AddRange(list.Select(s => s.Delivery));
            }
            for (var i = 0; i < actions.Count; i++)
            {
                var action = actions[i];
                if (action == null) continue;
                switch (deliveries[i])
                {
                    case Delivery.InThread:
                        action(message);
                        break;
                    case Delivery.MainThread:
                        MvxMainThreadAsyncDispatcher.Current.ExecuteOnMainThreadAsync(() => action(message));
                        break;
                    default:
                        Task.Run(() => action(message));
                        break;
                }
            }
        }

        private MvxSubscriptionToken Add(Type messageType, Action<object> action, MvxReference reference, Delivery delivery)
        {
            var subscription = new Subscription { Id = Guid.NewGuid(), Delivery = delivery };
            if (reference == MvxReference.Strong) subscription.Strong = action;
            else subscription.Weak = new WeakReference<Action<object>>(action);
            lock (_subscriptions)
            {
                if (!_subscriptions.TryGetValue(messageType, out var list))
                    _subscriptions[messageType] = list = new List<Subscription>();
                list.Add(subscription);
            }
            return new MvxSubscriptionToken(subscription.Id, () => Remove(messageType, subscription.Id), action);
        }

        private void Remove(Type messageType, Guid id)
        {
            lock (_subscriptions)
                if (_subscriptions.TryGetValue(messageType, out var list))
                    list.RemoveAll(s => s.Id == id);
        }
    }
}
