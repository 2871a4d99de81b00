/*
 * Sets up the Android side of the app for MvvmCross startup. MvvmCross calls these overrides while
 * the app starts. InitializePrimary configures logging, error reporting and night mode before the
 * base setup runs. First-chance initialization registers the platform service implementations in
 * the IoC container. The binding and converter overrides add the app's own binding targets and
 * named value converters to the base defaults. CreateViewPresenter supplies the presenter that
 * turns navigation requests into screens.
 */
using Android.Views;
using Android.Widget;
using Selrerix.Mobile.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Binders;
using Selrerix.Hunt.Droid.Converters;
using Selrerix.Hunt.Droid.Infrastructure;
using Selrerix.Hunt.Droid.Services;
using Selrerix.Hunt.Services;
using Selrerix.Hunt.Shared.Droid;
using Selrerix.Hunt.Shared.Droid.Services;
using Selrerix.Mobile.Services;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Binding.Target;
using MvvmCross.Platforms.Android.Presenters;
using Com.Lansalio;
using Xamarin.RangeSlider;
using Selrerix.Mobile.Droid.Services;

namespace Selrerix.Hunt.Droid
{
    /// <summary>
    /// Takes its generic startup flow from HuntSetup with HuntApp as the app type, and overrides
    /// only the steps that need platform-specific registrations.
    /// </summary>
    public class Setup : HuntSetup<HuntApp>
    {
        /// <summary>
        /// The three configuration calls come before base.InitializePrimary, so anything the base
        /// startup logs or reports already goes through the configured logging and Sentry setup.
        /// Moving them after the base call would leave that early output unconfigured.
        /// </summary>
        public override void InitializePrimary()
        {
            // Serilog and Sentry both take the current MobileAppEnvironment and the same string
            // argument, so both are set up for the same environment.
            SerilogConfiguration.Configure(MobileAppEnvironment.Current, "YOUR_SENTRY_DSN");
            SentryConfiguration.Configure(MobileAppEnvironment.Current, "YOUR_SENTRY_DSN");
            NightModeConfiguration.Configure();
            
            base.InitializePrimary();
        }

        /// <summary>
        /// Calls base first, so the shared registrations exist before the Android-specific ones are
        /// added. A later registration for the same interface replaces an earlier one.
        /// </summary>
        protected override void InitializeFirstChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeFirstChance(iocProvider);
            
            // Each RegisterSingleton takes a factory, so an instance is built on the first resolve
            // and then reused. IoCConstruct fills constructor parameters from the container at
            // that moment, so their dependencies only need to be registered before the first
            // resolve, not before this line.
            iocProvider.RegisterSingleton<IAppThemeService>(() => Mvx.IoCProvider.IoCConstruct<AppThemeService>());
            iocProvider.RegisterSingleton<INotificationService>(() => Mvx.IoCProvider.IoCConstruct<NotificationService>());
            iocProvider.RegisterSingleton<IConfigurationService>(() => Mvx.IoCProvider.IoCConstruct<ConfigurationService>());
            iocProvider.RegisterSingleton<ICurrencyService>(() => Mvx.IoCProvider.IoCConstruct<CurrencyService>());
            iocProvider.RegisterSingleton<IAnalyticsService>(() => Mvx.IoCProvider.IoCConstruct<AnalyticsService>());
            iocProvider.RegisterSingleton<IUserInteractionService>(() => Mvx.IoCProvider.IoCConstruct<UserInteractionService>());
            iocProvider.RegisterSingleton<ISocialAuthService>(() => Mvx.IoCProvider.IoCConstruct<SocialAuthService>());
            iocProvider.RegisterSingleton<IBiometricsService>(() => Mvx.IoCProvider.IoCConstruct<BiometricsService>());
            iocProvider.RegisterSingleton<IAppBadgesService>(() => Mvx.IoCProvider.IoCConstruct<AppBadgesService>());
            // ILoggerConfigService resolves to the Sentry-specific implementation, in line with
            // the Sentry configuration done in InitializePrimary.
            iocProvider.RegisterSingleton<ILoggerConfigService>(() => Mvx.IoCProvider.IoCConstruct<SentryLoggerConfigService>());
        }

        /// <summary>
        /// Each entry pairs a binding name used in layout binding expressions with the view type it
        /// applies to. A binding such as "ImageUrl SomeProperty" on an ImageView creates an
        /// ImageUrlBinding for that view. The base call runs first, so the framework's default
        /// targets stay in place and these are added alongside them.
        /// </summary>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);

            // Registered on the general View type rather than a search view type, so the "Query"
            // name can be matched on any view. The binding class it creates is built for the
            // AppCompat search view's query text.
            registry.RegisterCustomBindingFactory<View>("Query",
                search => new MvxAppCompatSearchViewQueryTextTargetBinding(search));
            
            registry.RegisterCustomBindingFactory<ImageView>("ImageUrl",
                view => new ImageUrlBinding(view));
            
            // "Background" is registered for every View, so any view in a layout can bind its
            // background through BackgroundViewBinding.
            registry.RegisterCustomBindingFactory<View>("Background",
                view => new BackgroundViewBinding(view));

            registry.RegisterCustomBindingFactory<ImageView>("SrcDrawable",
                view => new SrcDrawableBinding(view));
            
            registry.RegisterCustomBindingFactory<TextView>("TextColor",
                view => new TextColorBinding(view));
            
            registry.RegisterCustomBindingFactory<TextView>("TextPaintFlags",
                view => new TextPaintFlagsBinding(view));
            
            registry.RegisterCustomBindingFactory<TextView>("SpannableText",
                view => new SpannableTextBinding(view));
            
            // The two IMenuItem targets let menu item text and enabled state be bound, even though
            // menu items are not Android views.
            registry.RegisterCustomBindingFactory<IMenuItem>("MenuItemText",
                view => new MenuItemTextBinding(view));
            
            registry.RegisterCustomBindingFactory<IMenuItem>("MenuItemEnabled",
                view => new MenuItemEnabledBinding(view));
            
            // The view type is written with its full namespace because that namespace has no using
            // directive at the top of the file.
            registry.RegisterCustomBindingFactory<Com.Goodiebag.Pinview.Pinview>("PincodeText",
                view => new PincodeTextBinding(view));
            
            registry.RegisterCustomBindingFactory<EditText>("TextViewFocus",
                view => new TextViewFocusBinding(view));
            
            // A binding target is matched by both name and view type. "SelectedIndex" therefore
            // applies only to SegmentView, and "RangeSliderValue" below applies only to
            // RangeSliderControl.
            registry.RegisterCustomBindingFactory<SegmentView>("SelectedIndex",
                view => new SegmentViewSelectBinding(view));
            
            registry.RegisterCustomBindingFactory<RangeSliderControl>("RangeSliderValue",
                view => new RangeSliderValueBinding(view));
        }

        /// <summary>
        /// Registers converters under the names that binding expressions use, for example "Text
        /// Price(Amount)" runs PriceConverter. The base call runs first, and AddOrOverwrite
        /// replaces any entry with the same name, so any base converter with one of these names is
        /// replaced. Each converter is created once here and that single instance serves every
        /// binding that uses its name.
        /// </summary>
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);
            // Names are set explicitly, so a binding must use exactly the key string given here,
            // not the class name.
            registry.AddOrOverwrite("Date", new DateConverter());
            registry.AddOrOverwrite("CurrencyName", new CurrencyNameConverter());
            registry.AddOrOverwrite("CurrencySymbol", new CurrencySymbolConverter());
            registry.AddOrOverwrite("Quantity", new QuantityConverter());
            registry.AddOrOverwrite("QuantityWithoutNumber", new QuantityWithoutNumberConverter());
            registry.AddOrOverwrite("AttributedText", new AttributedTextConverter());
            registry.AddOrOverwrite("Price", new PriceConverter());
            registry.AddOrOverwrite("PriceEdit", new PriceEditConverter());
            registry.AddOrOverwrite("BoolText", new BoolTextConverter());
            registry.AddOrOverwrite("TextPlaceholder", new TextPlaceholderConverter());
            registry.AddOrOverwrite("StringJoin", new StringJoinConverter());
            registry.AddOrOverwrite("BulletListText", new BulletListTextConverter());
            registry.AddOrOverwrite("MenuIcon", new MenuIconConverter());
            registry.AddOrOverwrite("MenuBadgeBackground", new MenuBadgeBackgroundConverter());
            registry.AddOrOverwrite("MenuBadgeTextColor", new MenuBadgeTextColorConverter());
            registry.AddOrOverwrite("DataVisibility", new DataVisibilityConverter());
            registry.AddOrOverwrite("ProfilePhoto", new ProfilePhotoConverter());
            registry.AddOrOverwrite("ProfilePhotoToolbar", new ProfilePhotoToolbarConverter());
            registry.AddOrOverwrite("UserNameToolbar", new UserNameToolbarConverter());
            registry.AddOrOverwrite("CounterVisibility", new CounterVisibilityConverter());
            registry.AddOrOverwrite("HuntsOrder", new HuntsOrderConverter());
            registry.AddOrOverwrite("HuntFeatureIcon", new HuntFeatureIconConverter());
            registry.AddOrOverwrite("HuntPriceColor", new HuntPriceColorConverter());
            registry.AddOrOverwrite("HuntPriceSingleLine", new HuntPriceSingleLineConverter());
            // Pairs with the "TextPaintFlags" binding target registered above, which applies the
            // converted value to a TextView.
            registry.AddOrOverwrite("HuntOldPricePaintFlags", new HuntOldPricePaintFlagsConverter());
            registry.AddOrOverwrite("HuntRatingNumber", new HuntRatingNumberConverter());
            registry.AddOrOverwrite("HuntRatingText", new HuntRatingTextConverter());
            registry.AddOrOverwrite("HuntLocation", new HuntLocationConverter());
            registry.AddOrOverwrite("HuntPriceDetails", new HuntPriceDetailsConverter());
            registry.AddOrOverwrite("CompanyDetails", new CompanyDetailsConverter());
            registry.AddOrOverwrite("HuntTerritoryAttributes", new HuntTerritoryAttributesConverter());
            registry.AddOrOverwrite("HuntAccommodationName", new HuntAccommodationNameConverter());
            registry.AddOrOverwrite("HuntAccommodationDescription", new HuntAccommodationDescriptionConverter());
            registry.AddOrOverwrite("HuntNavigationAttributes", new HuntNavigationAttributesConverter());
            registry.AddOrOverwrite("HuntOtherInfo", new HuntOtherInfoConverter());
            registry.AddOrOverwrite("TermsOfPayment", new TermsOfPaymentConverter());
            registry.AddOrOverwrite("HuntDepositInfo", new HuntDepositInfoConverter());
            registry.AddOrOverwrite("HuntFinalPaymentInfo", new HuntFinalPaymentInfoConverter());
            registry.AddOrOverwrite("OptionalCount", new OptionalCountConverter());
            registry.AddOrOverwrite("VisitorRateDetails", new VisitorRateDetailsConverter());
            registry.AddOrOverwrite("TrophyDetails", new TrophyDetailsConverter());
            registry.AddOrOverwrite("CheckmarkText", new CheckmarkTextConverter());
            registry.AddOrOverwrite("LastMessageDate", new LastMessageDateConverter());
            registry.AddOrOverwrite("MessageTitleDate", new MessageTitleDateConverter());
            registry.AddOrOverwrite("MessageSendTime", new MessageSendTimeConverter());
            registry.AddOrOverwrite("UserRoleIcon", new UserRoleIconConverter());
            registry.AddOrOverwrite("UserRoleTitleText", new UserRoleTitleTextConverter());
            registry.AddOrOverwrite("UserRoleSubmitText", new UserRoleSubmitTextConverter());
            registry.AddOrOverwrite("RegistrationInputType", new RegistrationInputTypeConverter());
            registry.AddOrOverwrite("HomeBackground", new HomeBackgroundConverter());
            registry.AddOrOverwrite("HuntTitle", new HuntTitleConverter());
            registry.AddOrOverwrite("HighlightedText", new HighlightedTextConverter());
            registry.AddOrOverwrite("SearchIcon", new SearchIconConverter());
            registry.AddOrOverwrite("Photo", new PhotoConverter());
            registry.AddOrOverwrite("SuccessIcon", new SuccessIconConverter());
            registry.AddOrOverwrite("HuntPriceCollection", new HuntPriceCollectionConverter());
            registry.AddOrOverwrite("DepositInfoText", new DepositInfoTextConverter());
            registry.AddOrOverwrite("PaymentInfoText", new PaymentInfoTextConverter());
            registry.AddOrOverwrite("TextInputType", new TextInputTypeConverter());
            registry.AddOrOverwrite("BookingsFilter", new BookingsFilterConverter());
            registry.AddOrOverwrite("VoucherIcon", new VoucherIconConverter());
            registry.AddOrOverwrite("EmailLoginIcon", new EmailLoginIconConverter());
            registry.AddOrOverwrite("VideoTypeIcon", new VideoTypeIconConverter());
            registry.AddOrOverwrite("CheckIcon", new CheckIconConverter());
            registry.AddOrOverwrite("FavoriteIcon", new FavoriteIconConverter());
            // Converters with an "Edit" suffix, such as PriceEdit and DurationEdit, have separate
            // names from their display versions, so a binding picks one or the other.
            registry.AddOrOverwrite("DurationEdit", new DurationEditConverter());
            registry.AddOrOverwrite("PaymentOptionIcon", new PaymentOptionIconConverter());
            registry.AddOrOverwrite("PaymentDetailsText", new PaymentDetailsTextConverter());
            registry.AddOrOverwrite("FinanceCategoryIcon", new FinanceCategoryIconConverter());
            registry.AddOrOverwrite("UnderlineText", new UnderlineTextConverter());
            registry.AddOrOverwrite("DebtBadgeBackground", new DebtBadgeBackgroundConverter());
            registry.AddOrOverwrite("ExtraPaidServicesText", new ExtraPaidServicesTextConverter());
        }

        /// <summary>
        /// MvvmCross sends view model navigation through the presenter returned here, so
        /// HuntPresenter determines how each view model is shown on Android.
        /// </summary>
        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new HuntPresenter();
        }
    }
}
