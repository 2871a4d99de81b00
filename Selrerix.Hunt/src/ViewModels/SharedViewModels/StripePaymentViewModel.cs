/*
 * Holds the checkout session for a payment page and reports when payment is complete. Prepare
 * copies the transaction id and the two URLs from the navigation request. CompletePayment then
 * publishes a completion event carrying that transaction id through the messenger and closes this
 * page.
 */
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using System;
using System.Threading.Tasks;
using Selrerix.Hunt.DomainEvents;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.SharedViewModels;

public class StripePaymentViewModel : PageViewModel<StripePaymentViewRequest>
{
    private string? _transactionId;
    private string? _sessionUrl;
    private string? _returnUrl;

    public StripePaymentViewModel()
    {
        CompletePaymentCommand = CreateAsyncCommand(nameof(CompletePaymentCommand), CompletePayment);
    }

    public string? SessionUrl
    {
        get => _sessionUrl;
        private set => SetProperty(ref _sessionUrl, value);
    }

    public string? ReturnUrl
    {
        get => _returnUrl;
        private set => SetProperty(ref _returnUrl, value);
    }

    public override void Prepare(StripePaymentViewRequest parameter)
    {
        base.Prepare(parameter);
        // Backing fields are written directly, so SessionUrl and ReturnUrl raise no change
        // notification here.
        _transactionId = parameter.TransactionId;
        _sessionUrl = parameter.SessionUrl;
        _returnUrl = parameter.ReturnUrl;
    }

    public IMvxAsyncCommand CompletePaymentCommand { get; private set; }
    public async Task CompletePayment()
    {
        // Published before closing, while this instance is still open and is passed as the event's
        // first argument.
        Messenger.Publish(new StipePaymentCompletedEvent(this, _transactionId));
        await NavigationService.Close(this);
    }
}
