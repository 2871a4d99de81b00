/*
 * Holds an async command supplied by its creator as a list item, so a list can bind a
 * combine-payments entry to it.
 */
using MvvmCross.Commands;

namespace Selrerix.Hunt.ViewModels.OutstandingBalances;

public class CombineItemViewModel : ItemViewModel
{
    public CombineItemViewModel(IMvxAsyncCommand combinePaymentsCommand)
    {
        CombinePaymentsCommand = combinePaymentsCommand;
    }
    
    public IMvxAsyncCommand CombinePaymentsCommand { get; private set; }
}
