using _Microsoft.Android.Resource.Designer;

namespace Selrerix.Hunt.Shared.Droid
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Android.Resource.Designer", "16.0.0.0"), global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resource : _Microsoft.Android.Resource.Designer.Resource
    {
    }
}
