/*
 * Hosts a payment checkout page in a WebView and hands control back to the view model when
 * navigation reaches the return address. OnCreate enables JavaScript, installs the client and
 * loads the view model's session URL. The client compares the host of each navigation with the
 * host of ReturnUrl. When they match and the completion command can run, it executes the command
 * and cancels the load.
 */
using Android.App;
using Android.Graphics;
using Android.Net;
using Android.Webkit;
using Selrerix.Hunt.ViewModels.SharedViewModels;
using Google.Android.Material.AppBar;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace Selrerix.Hunt.Droid.Views.SharedViews;

[Activity(
    Label = "@string/app_name",
    Theme = "@style/AppTheme",
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
public class StripePaymentActivity : Activity<StripePaymentViewModel>
{
    private WebView _webContent;
    private WebContentClient _webContentClient;
    
    protected override int LayoutResource => Resource.Layout.activity_stripe_payment;

    protected override void OnCreate(Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        _webContentClient = new WebContentClient(this);
        _webContent = FindViewById<WebView>(Resource.Id.web_content);
        _webContent.Settings.JavaScriptEnabled = true;
        // The client is installed before LoadUrl so that navigations made by the session page pass
        // through it.
        _webContent.SetWebViewClient(_webContentClient);
        _webContent.LoadUrl(ViewModel.SessionUrl);
    }
    
    private class WebContentClient : WebViewClient
    {
        private readonly StripePaymentActivity _owner;
        public WebContentClient(StripePaymentActivity owner)
        {
            _owner = owner;
        }
        
        public override bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request)
        {
            var viewModel = _owner.ViewModel;
            
            var uri = request!.Url;
            var returnUri = Android.Net.Uri.Parse(viewModel.ReturnUrl);
            // Only hosts are compared, so any path or query on the return host matches. If the
            // command cannot execute, the load is left to the base client.
            if (uri.Host == returnUri.Host && viewModel.CompletePaymentCommand.CanExecute())
            {
                viewModel.CompletePaymentCommand.Execute();
                return true;
            }
            
            return base.ShouldOverrideUrlLoading(view, request);
        }
    }
}
