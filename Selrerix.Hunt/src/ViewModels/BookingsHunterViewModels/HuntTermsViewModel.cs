/*
 * Displays a hunt's terms as four lists of lines. Prepare stores the request, and Initialize then
 * splits each of the request's four text fields into non-blank lines and publishes them through
 * the matching properties. Prepare must therefore run first, with a non-null request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selrerix.Hunt.Models;

namespace Selrerix.Hunt.ViewModels.BookingsHunterViewModels
{
    public class HuntTermsViewModel : PageViewModel<HuntTermsViewRequest>
    {
        public HuntTermsViewModel()
        {
        }

        #region Lifetime

        /// <summary>
        /// Request saved by Prepare and read once by UpdateTerms during Initialize.
        /// </summary>
        private HuntTermsViewRequest _huntTerms;

        public override void Prepare(HuntTermsViewRequest parameter)
        {
            base.Prepare(parameter);
            _huntTerms = parameter;
        }

        public override System.Threading.Tasks.Task Initialize()
        {
            UpdateTerms();
            return base.Initialize();
        }

        #endregion

        #region Terms

        private IList<string> _servicesIncludedInPrice;
        private IList<string> _servicesNotIncludedInPrice;
        private IList<string> _wounding;
        private IList<string> _cancellation;

        public IList<string> ServicesIncludedInPrice
        {
            get => _servicesIncludedInPrice;
            private set => SetProperty(ref _servicesIncludedInPrice, value);
        }

        public IList<string> ServicesNotIncludedInPrice
        {
            get => _servicesNotIncludedInPrice;
            private set => SetProperty(ref _servicesNotIncludedInPrice, value);
        }

        public IList<string> Wounding
        {
            get => _wounding;
            private set => SetProperty(ref _wounding, value);
        }

        public IList<string> Cancellation
        {
            get => _cancellation;
            private set => SetProperty(ref _cancellation, value);
        }

        #endregion

        #region Private helpers

        private void UpdateTerms()
        {
            ServicesIncludedInPrice = GetLines(_huntTerms.ServicesIncludedInPrice);
            ServicesNotIncludedInPrice = GetLines(_huntTerms.ServicesNotIncludedInPrice);
            Wounding = GetLines(_huntTerms.Wounding);
            Cancellation = GetLines(_huntTerms.Cancellation);
        }

        private IList<string> GetLines(string source)
        {
            // The null-conditional skips the whole chain, so a null field yields a null list
            // rather than an empty one. Text is split on any line-break style, empty pieces are
            // dropped and whitespace-only lines are filtered out, but kept lines are not trimmed.
            // For example "Meals\r\n\r\n  \nGuide" gives ["Meals", "Guide"].
            return source?.Split(new [] {Environment.NewLine, "\r", "\n"},
                    StringSplitOptions.RemoveEmptyEntries)
                .Where(l => !string.IsNullOrWhiteSpace(l)).ToList();
        }

        #endregion
    }
}
