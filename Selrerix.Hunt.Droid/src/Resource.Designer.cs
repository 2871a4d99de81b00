#pragma warning disable 1591

namespace Selrerix.Hunt.Droid
{
	public partial class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant
	{
		public Resource() : base()
		{
		}
	}
}
#pragma warning restore 1591
