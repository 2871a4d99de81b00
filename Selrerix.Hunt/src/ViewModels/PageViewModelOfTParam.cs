/*
 * Gives PageViewModel a typed navigation parameter that survives state saving. It is stored as
 * JSON under TParam's full name, and on reload it is deserialized and passed back through Prepare,
 * so overrides run again.
 */
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Selrerix.Hunt.ViewModels
{
    public abstract class PageViewModel<TParam> : PageViewModel, IMvxViewModel<TParam>
    {
        TParam _parameter;

        public virtual void Prepare(TParam parameter)
        {
            _parameter = parameter;
        }

        protected override void SaveStateToBundle(IMvxBundle bundle)
        {
            base.SaveStateToBundle(bundle);

            // A null parameter writes no entry, and reload then skips Prepare.
            if (_parameter != null)
            {
                bundle.Data.Add(typeof(TParam).FullName,
                                JsonConvert.SerializeObject(_parameter));
            }
        }

        protected override void ReloadFromBundle(IMvxBundle state)
        {
            base.ReloadFromBundle(state);

            if (state.Data.TryGetValue(typeof(TParam).FullName, out var raw))
            {
                TParam data = JsonConvert.DeserializeObject<TParam>(raw);

                Prepare(data);
            }
        }
    }
}
